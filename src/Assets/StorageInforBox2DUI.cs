using UnityEngine;
using UnityEngine.UI;

public class StorageInforBox2DUI : MonoBehaviour
{
    public Transform tranBox;
    public Transform tranCenterPoint;
    public MainFont txtCount;
    public Image imgStorageBar;
    public Color colFull = Color.red;
    public Color colNormal = Color.white;

    public void Init()
    {
        UpdateStorageBox(false);
    }

    public void UpdateStorageBox(bool _anim)
    {
        long nowCount = StaticHelper.GetALLItemCount();
        long maxCount = StaticHelper.GetStorageSize();

        txtCount.SetText(string.Format("{0}/{1}", nowCount, maxCount));
        txtCount.SetColor(StaticHelper.StorageIsFull() ? colFull : colNormal);
        imgStorageBar.fillAmount = maxCount > 0 ? Mathf.Clamp01(nowCount * 1f / maxCount) : 1f;

        if (_anim)
        {
            LeanTween.cancel(tranBox.gameObject);
            tranBox.localScale = Vector3.one;
            LeanTween.scale(tranBox.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.05f).setOnComplete(() =>
            {
                LeanTween.scale(tranBox.gameObject, Vector3.one, 0.05f);
            });
        }
    }

    public Transform GetCenterPoint()
    {
        return tranCenterPoint;
    }
}
