/*
 * Asks the player to rate the game: yes opens the store through SettingMapper and closes the box,
 * no only closes it. Showing and hiding go through the static PopIn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;

    [Header("UI")]
    public Button btnYes;
    public Button btnNo;

    public void Init()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnYes)
        {
            SoundController.Instance().PlayButtonSound();
            SettingMapper.GetInstance().OpenStore();
            Show(false);
        }
        else if (_btn == btnNo)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
        }
    }

    public void Show(bool _show)
    {
        PopIn(tranSelf, tranChild, _show);
    }

    // Holds the screen and pops the box in, or hides it (the gift package and sound boxes too).
    public static void PopIn(Transform _box, Transform _child, bool _show)
    {
        if (_show)
        {
            // Showing first puts away the other main screens through HoldALL; hiding touches
            // nothing else.
            MainGame2DUI.Instance().HoldALL();
            _box.gameObject.SetActive(true);

            // Pausing and cancelling before resetting to 0.9 means every reopen plays the same 0.1
            // second grow from that size.
            LeanTween.pause(_child.gameObject);
            LeanTween.cancel(_child.gameObject);
            _child.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            LeanTween.scale(_child.gameObject, Vector3.one, 0.1f);
        }
        else
        {
            _box.gameObject.SetActive(false);
        }
    }
}
