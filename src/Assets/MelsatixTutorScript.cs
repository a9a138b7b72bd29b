/*
 * Runs a scripted tutorial overlay as a state machine keyed by id. Awake registers the instance
 * and hides it. Setup shows it, has ExlporeUI build the tutorial land, and dataInput resets the
 * overlay to step 10. Each PressNext call runs the current step and sets id to the next one (10,
 * 20, 30, 35 … 160). Steps swap the message to langMap key 204000 + n, move the finger and message
 * box, drive ExlporeUI, BattleUiScript and the camera, and turn TheBtn off while those actions
 * run. Step 160 closes the overlay.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;

public class MelsatixTutorScript : MonoBehaviour
{

    private static MelsatixTutorScript instance;

    public RectTransform TutorMessageBox_Bottm;
    public Text theWord;
    public Transform ActorParent;
    public RectTransform Rome;
    public TutorialFinger TutorFinger;
    public RectTransform OverBtn;
    public RectTransform Tutorial;
    public Button TheBtn;
    public Button GoInBtn;

    /// <summary>
    /// Current tutorial step. The values are multiples of ten plus 35, 65 and 95, and any other
    /// value makes PressNext do nothing.
    /// </summary>
    private int id;

    public MelsatixTutorScript()
    {
    }

    public static MelsatixTutorScript GetInstance()
    {
        return MelsatixTutorScript.instance;
    }

    /// <summary>
    /// Registers the instance before hiding the object. OverBtn and Rome must be assigned in the
    /// inspector, or this throws.
    /// </summary>
    private void Awake()
    {
        MelsatixTutorScript.instance = this;
        base.gameObject.SetActive(false);
        this.OverBtn.gameObject.SetActive(false);
        this.Rome.gameObject.SetActive(false);
    }

    /// <summary>
    /// The tutorial land is built before dataInput so the overlay starts on top of it.
    /// </summary>
    public void Setup()
    {
        base.gameObject.SetActive(true);
        GoInBtn.gameObject.SetActive(true);
        ExlporeUI.GetInstance().BuildTutorLand();
        this.dataInput();
    }

    public void Opening()
    {
    }

    public void Closing()
    {
    }

    public void Exit()
    {
    }

    /// <summary>
    /// Hides every child of ActorParent. Each SetAsLastSibling moves that element to the end of its
    /// parent's children, so it draws above its siblings in the UI. They run in this order:
    /// Tutorial, then the message box, then this object.
    /// </summary>
    private void dataInput()
    {
        foreach (Transform state in ActorParent)
        {
            state.gameObject.SetActive(false);
        }
        Rome.gameObject.SetActive(true);
        TutorMessageBox_Bottm.gameObject.SetActive(true);
        TutorFinger.ShowFinger(false);
        OverBtn.gameObject.SetActive(true);
        changeText(0);
        Tutorial.transform.SetAsLastSibling();
        TutorMessageBox_Bottm.transform.SetAsLastSibling();
        base.gameObject.transform.SetAsLastSibling();
        // Set last so the first PressNext runs step 10.
        id = 10;
    }

    /// <summary>
    /// The message key is 204000 + id; for example, changeText(16) reads 204016. A missing key
    /// throws.
    /// </summary>
    void changeText(int id)
    {
        theWord.text = GameText.getInstance().langMap[204000 + id];
    }

    public void PressNext()
    {
        switch (this.id)
        {
            case 10:
                changeText(1);
                id = 20;
                break;
            case 20:
                changeText(2);
                TutorFinger.ShowFinger(true);
                TutorFinger.SetFinger_LocalPoint(new Vector3(314f, -312f, 0f));
                TutorFinger.SetFingerState_LeftDown();
                // Integer math evaluated left to right, so each division truncates. On a 1334x750
                // screen this gives 304, while on 1920x1080 it gives 437 * 1334 / 1920 = 303.
                LeanTween.moveY(TutorMessageBox_Bottm, (float)(304 * Screen.height / 750 * 1334 / Screen.width), 0.6f).setEase(LeanTweenType.easeOutBack);
                id = 30;
                break;
            case 30:
                TutorFinger.ShowFinger(false);
                LeanTween.moveY(TutorMessageBox_Bottm, (float)0, 0.6f).setEase(LeanTweenType.easeOutBack);
                ExlporeUI.GetInstance().PressInMode();
                // Presses are blocked while ExlporeUI enters its mode and are allowed again at
                // step 35.
                TheBtn.interactable = false;
                CameraMove.Instance().transform.localPosition = new Vector3(0f, -1.4f, 0f);
                CameraMove.Instance().GetComponent<Camera>().orthographicSize = 5f;
                changeText(16);
                id = 35;
                break;
            case 35:
                TheBtn.interactable = true;
                changeText(3);
                id = 40;
                break;
            case 40:
                changeText(4);
                id = 50;
                break;
            case 50:
                // Tweens the camera back to the y of -1.4 set in step 30, and resets its zoom to
                // 5.
                LeanTween.moveLocalY(CameraMove.Instance().gameObject, -1.4f, 0.4f).setEase(LeanTweenType.easeOutBack);

                CameraMove.Instance().GetComponent<Camera>().orthographicSize = 5f;
                TutorFinger.ShowFinger(true);
                TutorFinger.SetFingerState_RightTop();
                TutorFinger.SetFinger_LocalPoint(new Vector3(24f, 139f, 0f));
                changeText(5);

                id = 60;
                break;
            case 60:
                TutorFinger.ShowFinger(true);
                TutorFinger.SetFinger_LocalPoint(new Vector3(-157f, -218f, 0f));
                ExlporeUI.GetInstance().OpenFieldInfo(3);

                // Same screen-scaled integer formula as step 20, with 509 in place of 304.
                LeanTween.moveY(TutorMessageBox_Bottm, (float)(509 * Screen.height / 750 * 1334 / Screen.width), 0.6f).setEase(LeanTweenType.easeOutBack);

                changeText(6);
                id = 65;
                break;
            case 65:
                TutorFinger.ShowFinger(true);
                TheBtn.interactable = false;
                // Blocked again while the fight starts. Step 70 only re-enables the button and
                // advances.
                ExlporeUI.GetInstance().PressFight();
                changeText(7);
                id = 70;
                break;
            case 70:
                TheBtn.interactable = true;
                id = 80;
                break;
            case 80:
                TutorFinger.ShowFinger(false);
                TheBtn.interactable = false;
                BattleUiScript.GetInstance().StartGame();
                changeText(8);
                id = 90;
                break;
            case 90:
                TheBtn.interactable = true;
                changeText(9);
                id = 95;
                break;
            case 95:
                TheBtn.interactable = false;
                BattleUiScript.GetInstance().StartGameII();
                changeText(9);
                // The message box stays hidden during StartGameII and reappears at step 100.
                TutorMessageBox_Bottm.gameObject.SetActive(false);
                id = 100;

                break;
            case 100:
                TheBtn.interactable = true;
                TutorMessageBox_Bottm.gameObject.SetActive(true);
                TutorFinger.ShowFinger(true);
                TutorFinger.SetFinger_LocalPoint(new Vector3(-190f, -157f, 0f));
                changeText(10);
                id = 110;
                break;
            case 110:
                TutorFinger.ShowFinger(false);
                BattleUiScript.GetInstance().PressFinishBattle();
                LeanTween.moveY(TutorMessageBox_Bottm, (float)0, 0.6f).setEase(LeanTweenType.easeOutBack);
                changeText(11);
                id = 120;
                break;
            case 120:
                TutorFinger.ShowFinger(false);
                changeText(12);
                id = 130;
                break;
            case 130:
                changeText(13);
                id = 140;
                break;
            case 140:
                changeText(14);
                id = 150;
                break;
            case 150:
                changeText(15);
                id = 160;
                break;
            case 160:
                // id is not advanced here, so any later PressNext calls Close again.
                Close();
                break;
        }
    }

    public void PressExit()
    {
    }

    /// <summary>
    /// Hides the overlay, OverBtn, Rome and the message box. id is left at 160 and is reset only by
    /// the next Setup.
    /// </summary>
    void Close()
    {



        base.gameObject.SetActive(false);
        OverBtn.gameObject.SetActive(false);
        Rome.gameObject.SetActive(false);
        TutorMessageBox_Bottm.gameObject.SetActive(false);

    }
}
