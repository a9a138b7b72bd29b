using UnityEngine;
using UnityEngine.UI;

public class TilpObj : MonoBehaviour
{
    public Transform tranChild;
    public MainFont txtMsg;
    public Image imgIcon;

    [Header("Setting")]
    public float moveDistance = 60f;
    public float lifeTime = 1.5f;

    public void Init(Transform _point, string _msg)
    {
        // A resource type of -1 means no icon.
        Init(_point, _msg, -1);
    }

    public void Init(Transform _point, string _msg, int _resType)
    {
        txtMsg.SetText(_msg);

        imgIcon.gameObject.SetActive(_resType != -1);
        if (_resType != -1)
        {
            imgIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);
            imgIcon.SetNativeSize();
        }

        // Without a point, the tip appears at the mouse.
        Vector3 pos = Input.mousePosition;
        if (_point != null)
        {
            // RectTransform positions are already on screen; world points are projected through
            // the main camera, or used as they are when there is none.
            pos = (_point is RectTransform || Camera.main == null) ? _point.position : Camera.main.WorldToScreenPoint(_point.position);
        }
        pos.z = 0;
        transform.position = pos;

        // The child floats up by moveDistance over lifeTime, then the whole tip destroys itself.
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, moveDistance, 0), lifeTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
