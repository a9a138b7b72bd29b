/*
 * Runs the tutorial as a chain of message boxes: step n shows message 50 + n, and closing it
 * stores flag n + 1 and shows the next step, until flag 3 saves the profile locally and opens the
 * first gift package box. StartTutorial(true) resumes from the stored flag, or returns false when
 * StaticHelper.HadTutorial is false; StartTutorial(false) restarts from step 0.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public const int LAST_TUTORIAL_FLAG = 3;
    public static int TUTORIAL_MESSAGE_ID = 50;

    private static TutorialController instance;

    void Awake()
    {
        instance = this;
    }

    public static TutorialController Instance()
    {
        return instance;
    }

    public bool StartTutorial(bool _check)
    {
        if (_check && !StaticHelper.HadTutorial())
        {
            return false;
        }
        ShowStep(_check ? StaticHelper.GetTutorialFlag() : 0);
        return true;
    }

    private void ShowStep(int _flag)
    {
        if (_flag >= LAST_TUTORIAL_FLAG)
        {
            FinishTutorial();
            return;
        }
        MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(TUTORIAL_MESSAGE_ID + _flag), null, delegate ()
        {
            StaticHelper.SetTutorialFlag(_flag + 1);
            ShowStep(_flag + 1);
        });
    }

    private void FinishTutorial()
    {
        StaticHelper.SetTutorialFlag(LAST_TUTORIAL_FLAG);
        StaticHelper.SaveUserProfile_Locally();
        MainGame2DUI.Instance().GetGiftPackageBox().CallShowFirstGiftPackageBox();
    }
}
