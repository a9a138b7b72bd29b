using UnityEngine;
using UnityEngine.UI;

public class ReviewBox2DUI : MonoBehaviour
{
    private const string KEY_REVIEWED = "ReviewBox_Reviewed";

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
            PlayerPrefs.SetString(KEY_REVIEWED, "1");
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
        if (_show && !PlayerPrefs.HasKey(KEY_REVIEWED))
        {
            MainGame2DUI.Instance().HoldALL();
            tranSelf.gameObject.SetActive(true);

            LeanTween.pause(tranChild.gameObject);
            LeanTween.cancel(tranChild.gameObject);
            tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
        }
        else
        {
            tranSelf.gameObject.SetActive(false);
        }
    }
}
