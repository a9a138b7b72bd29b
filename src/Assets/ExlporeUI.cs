using UnityEngine;
using UnityEngine.UI;

// The explore (adventure) entrance: goes into the adventure map, opens a field's information and its fight; the tutorial drives it.
public class ExlporeUI : MonoBehaviour
{
    private static ExlporeUI instance;

    public Button btnInMode;
    public MainFont txtInMode;

    public static ExlporeUI GetInstance()
    {
        return ExlporeUI.instance;
    }

    private void Awake()
    {
        ExlporeUI.instance = this;
    }

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnInMode)
        {
            SoundController.Instance().PlayButtonSound();
            PressInMode();
        }
    }

    public void LangChange()
    {
        txtInMode.SetText(GameText.getInstance().GetButton(52));
    }

    // Lays out the adventure land (kept in the profile) before the tutorial enters it.
    public void BuildTutorLand()
    {
        AdventureFloorController.Instance().Show(false, true);
        StaticHelper.SaveUserProfile_Locally();
    }

    public void PressInMode()
    {
        GameController.Instance().SetWorldArea(GameController.WorldArea.AdventureWorld);
    }

    public void OpenFieldInfo(int _fieldID)
    {
        FloorBox floorBox = AdventureFloorController.Instance().GetFloorBox(_fieldID);
        GameManager.Instance().SetSelectionActiveFloorBox(floorBox);
        Adventure2DUI.Instance().ShowAdventureInforBox(floorBox);
    }

    // The fight of the open field, without the arms check of the play button.
    public void PressFight()
    {
        AdventureInforBox2DUI inforBox = Adventure2DUI.Instance().GetAdventureInforBox();
        inforBox.GoToBattle();
        inforBox.Hold();
    }
}
