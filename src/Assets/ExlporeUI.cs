using System.Collections;
using UnityEngine;

// The explore (adventure) entrance: goes into the adventure map, opens a field's information and its fight; the tutorial drives it.
public class ExlporeUI : MonoBehaviour
{
    private static ExlporeUI instance;

    public static ExlporeUI GetInstance()
    {
        return ExlporeUI.instance;
    }

    private void Awake()
    {
        ExlporeUI.instance = this;
    }

    public void LangChange()
    {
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
        TutorNext(() => Adventure2DUI.Instance().adventureUIAnim.canvasTopBar.alpha >= 1f);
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
        TutorNext(() => Adventure2DUI.Instance().GetAdventureGamePlay().tranBattleRoom.gameObject.activeSelf);
    }

    // While the tutorial runs, it goes on to its next step once the action has finished.
    public void TutorNext(System.Func<bool> _done)
    {
        if (MelsatixTutorScript.GetInstance().gameObject.activeSelf)
        {
            StartCoroutine(IEnumTutorNext(_done));
        }
    }

    IEnumerator IEnumTutorNext(System.Func<bool> _done)
    {
        do
        {
            yield return null;
        } while (!_done());
        MelsatixTutorScript.GetInstance().PressNext();
    }
}
