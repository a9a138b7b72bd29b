/*
 * Shows a short message box at the pointer, with an optional icon, and spawns tip popups from two
 * prefabs under a shared layer, each announced by the error sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchMessageBox : MonoBehaviour
{
    //====================================  ItemNameBox

    [Header("ItemNameBox")]
    public Transform tranSelf;
    public Transform tranChild;
    public MainFont txtMsg;
    public Transform tranImg;
    public Image imgIcon;


    //====================================  TilpBox

    [Header("TilpBox")]
    public Transform tranTilpLayer;

    public GameObject tilpObj;
    public GameObject tilpItemObj;

    // Use this for initialization
    void Start()
    {
    }

    //=========================================== MainBase

    public void Init()
    {
    }


    public void Show(bool _show, string _msg = "", Sprite _sprite = null)
    {
        if (_show)
        {
            txtMsg.SetText(_msg);

            Vector3 mouse = Input.mousePosition;
            // The pointer's screen position, with z cleared, is assigned straight to the child's
            // world position.
            mouse.z = 0;

            tranChild.position = mouse;

            // Without a sprite the icon holder is hidden, so an earlier icon does not stay
            // visible.
            if (_sprite != null)
            {
                tranImg.gameObject.SetActive(true);

                imgIcon.sprite = _sprite;
                imgIcon.SetNativeSize();
            }
            else
            {
                tranImg.gameObject.SetActive(false);
            }
        }

        // Hiding skips the text and position updates and only deactivates the box.
        tranSelf.gameObject.SetActive(_show);
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void CallHold()
    {
        if (IsShow())
        {
            Show(false);
        }
    }

    public void AddTilpBox(Transform _point, string _msg)
    {
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Error);

        // A new instance is made on each call and reset to the layer's origin with unit scale,
        // whatever the prefab's own transform, before TilpObj.Init gets the point and message.
        GameObject newTilpBox = Instantiate(tilpObj, Vector3.zero, Quaternion.identity);
        newTilpBox.transform.name = string.Format("{0}", "_Tilp");
        
        newTilpBox.transform.SetParent(tranTilpLayer);
        newTilpBox.transform.localPosition = Vector3.zero;
        newTilpBox.transform.localEulerAngles = Vector3.zero;
        newTilpBox.transform.localScale = Vector3.one;
        newTilpBox.SetActive(true);

        newTilpBox.GetComponent<TilpObj>().Init(_point, _msg);
    }

    public void AddTilpItemBox(Transform _point, string _msg, int _resType)
    {
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Error);

        // Same setup as AddTilpBox, but from the item prefab, and Init also receives the resource
        // type.
        GameObject newTilpBox = Instantiate(tilpItemObj, Vector3.zero, Quaternion.identity);
        newTilpBox.transform.name = string.Format("{0}", "_TilpItem");

        newTilpBox.transform.SetParent(tranTilpLayer);
        newTilpBox.transform.localPosition = Vector3.zero;
        newTilpBox.transform.localEulerAngles = Vector3.zero;
        newTilpBox.transform.localScale = Vector3.one;
        newTilpBox.SetActive(true);

        newTilpBox.GetComponent<TilpObj>().Init(_point, _msg, _resType);
    }


    //=========================================== Other

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

}
