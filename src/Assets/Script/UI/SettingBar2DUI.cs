using UnityEngine;
using UnityEngine.UI;

public class SettingBar2DUI : MonoBehaviour
{
    [Header("SettingBar")]
    public Button btnSetting;

    [Header("SoundBox")]
    public Transform tranSoundBox;
    public Transform tranChild;
    public Button btnClose;
    public Button btnRanking;
    public MainFont txtRanking;

    public void Init()
    {
        txtRanking.SetText(GameText.getInstance().GetOther(30));
        tranSoundBox.gameObject.SetActive(false);
    }

    public void ButtonClick(Button _btn)
    {
        // While the game manager reports a state, clicks are ignored before any selection or
        // sound.
        if (GameManager.Instance().HadState()) { return; }

        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnSetting)
        {
            // The settings button toggles the box based on whether its root is active.
            ShowSoundBox(!IsShowSoundBox());
        }
        else if (_btn == btnClose)
        {
            ShowSoundBox(false);
        }
        else if (_btn == btnRanking)
        {
            ShowSoundBox(false);
            // The sound box closes first, then the screen is held before the ranking box opens.
            MainGame2DUI.Instance().HoldALL(true);
            MainGame2DUI.Instance().ShowRankingBox();
        }
    }

    public void ShowSoundBox(bool _show)
    {
        ReviewBox2DUI.PopIn(tranSoundBox, tranChild, _show);
    }

    private bool IsShowSoundBox()
    {
        return tranSoundBox.gameObject.activeSelf;
    }
}
