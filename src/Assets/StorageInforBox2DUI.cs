/*
 * Shows the stored item count against the storage size as text and as a fill bar, colouring the
 * text colFull when StaticHelper reports storage full; UpdateStorageBox(true) also plays
 * ActorSubInforBar2DUI's animation on the box.
 */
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
        // A size of 0 or less shows a full bar; 30 items out of 120 fill a quarter.
        imgStorageBar.fillAmount = maxCount > 0 ? Mathf.Clamp01(nowCount * 1f / maxCount) : 1f;

        if (_anim)
        {
            ActorSubInforBar2DUI.PlayAnim(tranBox);
        }
    }

    public Transform GetCenterPoint()
    {
        return tranCenterPoint;
    }
}
