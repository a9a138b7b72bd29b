/*
 * Runs a popup that shows a multi-line message with an optional icon and Yes/Close callbacks. Show
 * replaces the stored callbacks, rebuilds one animated row per message line from the msgObj
 * template, sets the icon and plays a scale-and-fade entrance. ClickButton starts the hold
 * animation, which deactivates the root when it ends, and calls the matching callback. The
 * ShowNo... helpers fill Show from GameText messages and IconLoader resource icons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

public class ErrorMsgBox : MonoBehaviour {
    #region PARAMETER
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public CanvasGroup canvasGroup;

    [Header("UI")]
    public MainFont txtMsg;
    public MainFont txtBtnYes;
    public Button btnYes;
    public Button btnClose;
    public Image imgIcon;
    public MainFont txtTap;

    [Space(5)]
    public Transform tranMsgList;
    public GameObject msgObj;
    /// <summary>
    /// Rows created by the last Show; they are destroyed and replaced on each call.
    /// </summary>
    private List<Transform> msgs;

    public delegate void OnActionEvent();
    private ErrorMsgBox.OnActionEvent CallYesFuncation;
    private ErrorMsgBox.OnActionEvent CallNoFuncation;
    private ErrorMsgBox.OnActionEvent CallExitFuncation;
    #endregion

    #region FRAMEWORK
    // Use this for initialization
	void Start () {
        
    }
    #endregion

    #region RENDERER
    /// <summary>
    /// Only btnYes and btnClose are handled. The hold animation starts before the callback runs, so
    /// a callback that calls Show again cancels those tweens and the pending Hold never fires.
    /// </summary>
    public void ClickButton(Button _btn)
    {
        if(_btn == btnYes)
        {
            PlayHoldAnimation();
            if(CallYesFuncation != null)
            {
                CallYesFuncation();
            }

            SoundController.Instance().PlayButtonSound3();
        }
        else if(_btn == btnClose)
        {
            PlayHoldAnimation();
            if(CallExitFuncation != null)
            {
                CallExitFuncation();
            }

            SoundController.Instance().PlayButtonSound3();
        }
    }

    public void Init()
    {
        txtTap.SetText(GameText.getInstance().GetMessage(41));
    }

    [ContextMenu("ShowNoDiamond")]
    public void ShowNoDiamond()
    {
        Show(true, GameText.getInstance().GetMessage(43),  IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
    }

    [ContextMenu("ShowNoCoin")]
    public void ShowNoCoin()
    {
        Show(true, GameText.getInstance().GetMessage(44),  IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
    }

    [ContextMenu("ShowNoFreePlayer")]
    public void ShowNoFreePlayer()
    {
        Show(true, string.Format("{0} : <color=red>{1}</color>/{2}", GameText.getInstance().GetOther(6), 999, 999),  IconLoader.GetResourceTypeIcon_Big(ResourceType.MaxPeople));
    }

    [ContextMenu("ShowTestMessage")]
    public void ShowTestMessage()
    {
        Show(true, "TEST MESSAGE!!!");
    }

    /// <summary>
    /// Callbacks are overwritten even when _show is false, so hiding through Show also drops them.
    /// </summary>
    public void Show(bool _show, string _msg, Sprite _sprite = null, ErrorMsgBox.OnActionEvent _yes = null, ErrorMsgBox.OnActionEvent _no = null, ErrorMsgBox.OnActionEvent _exit = null)
    {
        CallYesFuncation = _yes;
        CallNoFuncation = _no;
        CallExitFuncation = _exit;

        if(msgs != null)
        {
            for(int i = 0 ; i < msgs.Count ; i++)
            {
                Destroy(msgs[i].gameObject);
            }
        }
        msgs = new List<Transform>();

        if(_show)
        {
            // Splits on [NEWLINE] markers and on both line endings. StringSplitOptions.None keeps
            // empty pieces, so a blank line still becomes an empty row.
            string[] words = _msg.Split(new string[]{"[NEWLINE]", "\n", "\r\n"}, StringSplitOptions.None );
            for(int i = 0; i < words.Length; i++)
            {
                GameObject msgRowObj = GameObject.Instantiate(msgObj, Vector3.zero, Quaternion.identity);
                msgRowObj.transform.SetParent(tranMsgList);
                msgRowObj.transform.localPosition = Vector3.zero;
                msgRowObj.transform.localEulerAngles = Vector3.zero;
                msgRowObj.transform.localScale = Vector3.one;
                msgRowObj.SetActive(true);

                MsgRowObj msgRow = msgRowObj.GetComponent<MsgRowObj>();
                msgRow.Init(words[i]);
                // Rows start moving up 0.3 seconds apart: row 0 starts at once and row 2 after 0.6
                // seconds.
                msgRow.StartMoveUp( (i * 0.3f) );

                msgs.Add(msgRowObj.transform);
            }

            if(_sprite != null)
            {
                imgIcon.enabled = true;
                imgIcon.sprite = _sprite;
                imgIcon.SetNativeSize();
            }
            else
            {
                imgIcon.enabled = false;
            }

            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Note, true);
        }

        // Activation comes last, so the rows and icon are already set up when the popup becomes
        // visible; with _show false only the cleanup above runs before hiding.
        tranSelf.gameObject.SetActive(_show);
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pause and cancel stop any running tweens on tranChild, so a new animation does not fight an
    /// old one. Scale goes 0.9 to 1.1 to 1.0 in two 0.1 s steps while alpha rises from 0.8 to 1
    /// over 0.5 s.
    /// </summary>
    public void PlayShowAnimation()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(delegate() { 
            LeanTween.scale(tranChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(delegate(){
                tranChild.transform.localScale = new Vector3(1f, 1f, 1f);
            });
        });
        canvasGroup.alpha = 0.8f;
        LeanTween.value(tranChild.gameObject, SetAlpha, canvasGroup.alpha, 1, 0.5f).setOnComplete(delegate() { 
            canvasGroup.alpha = 1;
        }); 
    }

    /// <summary>
    /// Mirror of the entrance: a 1.0 to 1.1 to 1.0 bounce lasting 0.2 s ends in Hold, while alpha
    /// drops to 0.8 over the same 0.2 s and is then set to 0. PlayShowAnimation sets it back to 0.8
    /// on the next Show.
    /// </summary>
    public void PlayHoldAnimation()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(1f, 1f, 1f);

        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(delegate() { 
            LeanTween.scale(tranChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(delegate(){
                Hold();
            });
        });
        canvasGroup.alpha = 1f;
        LeanTween.value(tranChild.gameObject, SetAlpha, canvasGroup.alpha, 0.8f, 0.2f).setOnComplete(delegate() { 
            canvasGroup.alpha = 0f;
        }); 
    }

    /// <summary>
    /// Callback for LeanTween.value, which passes in each interpolated alpha.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        canvasGroup.alpha = alpha;
    }
    #endregion
}
