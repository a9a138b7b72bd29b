/*
 * Drives a tabbed information panel with five pages: island info, buildings, actors, store and
 * technology. Start initializes each page's list component once. ClickButton closes the panel or
 * switches pages, and Show opens the panel on a requested or remembered page with a bounce.
 * Switching goes through OpenPageBox, which hides the current page's box and list and shows the
 * new one, while Hold deactivates the root and every page box. The Update... methods refresh a
 * page only while it is visible.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class MainInforBox2DUI : MonoBehaviour {
    #region PARAMETER
    /// <summary>
    /// Kept across closes, so Show(bool) reopens the last page viewed.
    /// </summary>
    public MainInforBox2DUI.PageState pageState = MainInforBox2DUI.PageState.INFOR;
    public enum PageState {INFOR, BUILDING, ACTOR, STORE, TECHNOLOGY}

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranButtonBar;

    [Header("UI")]
    public Image imgBG;
    public Image imgBGBox;
    public Button btnBG;
    public Button btnClose;

    [Space(10)]
    public Button btnInfor;
    public Button btnTech;
    public Button btnBuilding;
    public Button btnActor;
    public Button btnStore;

    [Space(5)]
    public Color colBtnInfor;
    public Color colBtnTech;
    public Color colBtnBuilding;
    public Color colBtnActor;
    public Color colBtnStore;

    [Space(5)]
    public MainFont txtBtnInfor;
    public MainFont txtBtnTech;
    public MainFont txtBtnBuilding;
    public MainFont txtBtnActor;
    public MainFont txtBtnStore;

    [Header("Boxs")]
    public List<Transform> pageBoxs;

    [Header("ActorInforPage")]
    public ShowActorInfor2DUI actorInforList;
    [Header("Technology")]
    public ShowTechnology2DUI technologyTable;

    [Header("StoreList")]
    public ShowStorageBox2DUI storeList;

    [Header("BuildingList")]
    public ShowBuildingBox2DUI buildingList;

    [Header("ActorList")]
    public ShowActorBox2DUI actorList;

    #endregion

    #region FRAMEWORK
    /// <summary>
    /// Each missing list is logged in red instead of throwing, so the remaining lists are still
    /// initialized.
    /// </summary>
    void Start ()
    {
        if(actorInforList == null)
        {
            Debug.Log("<color=red>Miss Init ShowActorInfor2DUI!!!</color>");
        }
        else
        {
            actorInforList.Init();
        }
        
        if(technologyTable == null)
        {
            Debug.Log("<color=red>Miss Init ShowTechnology2DUI!!!</color>");
        }
        else
        {
            technologyTable.Init();
        }

        if(storeList == null)
        {
            Debug.Log("<color=red>Miss Init ShowStorageBox2DUI!!!</color>");
        }
        else
        {
            storeList.Init();
        }

        if(buildingList == null)
        {
            Debug.Log("<color=red>Miss Init ShowBuildingBox2DUI!!!</color>");
        }
        else
        {
            buildingList.Init();
        }

        if(actorList == null)
        {
            Debug.Log("<color=red>Miss Init ShowActorBox2DUI!!!</color>");
        }
        else
        {
            actorList.Init();
        }
    }
    #endregion

    #region RENDERER
    public void ClickButton (Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        // Background and close share the close path and PlayButtonSound3. Tab buttons play
        // PlayButtonSound2 even when that tab is already open.
        if(_btn == btnBG || _btn == btnClose)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
        }
        else
        {
            SoundController.Instance().PlayButtonSound2();
            if(_btn == btnInfor)
            {
                OpenPageBox(MainInforBox2DUI.PageState.INFOR);
            }
            else if(_btn == btnTech)
            {
                OpenPageBox(MainInforBox2DUI.PageState.TECHNOLOGY);
            }
            else if(_btn == btnBuilding)
            {
                OpenPageBox(MainInforBox2DUI.PageState.BUILDING);
            }
            else if(_btn == btnActor)
            {
                OpenPageBox(MainInforBox2DUI.PageState.ACTOR);
            }
            else if(_btn == btnStore)
            {
                OpenPageBox(MainInforBox2DUI.PageState.STORE);
            }
        }
    }

    /// <summary>
    /// Tab labels come from GameText by button index.
    /// </summary>
    public void Init()
    {
        txtBtnInfor.SetText(GameText.getInstance().GetButton(0));
        txtBtnBuilding.SetText(GameText.getInstance().GetButton(1));
        txtBtnActor.SetText(GameText.getInstance().GetButton(2));
        txtBtnStore.SetText(GameText.getInstance().GetButton(7));
        txtBtnTech.SetText(GameText.getInstance().GetButton(8));
    }

    public void Show(bool _show)
    {
        Show(_show, pageState);
    }

    /// <summary>
    /// The root is activated before the page, so the page box is active in the hierarchy when its
    /// list is shown. Closing here calls Hold directly, without the hold animation.
    /// </summary>
    public void Show(bool _show, MainInforBox2DUI.PageState _state)
    {
        if(_show)
        {
            tranSelf.gameObject.SetActive(true);
            // Goes straight to ShowPageBox and skips OpenPageBox's same-page check, because
            // pageState usually already equals _state when the panel reopens.
            FirstOpenPageBox(_state);
            PlayShowAnimation();
        }
        else
        {
            Hold();
        }
    }

    /// <summary>
    /// Every page box is turned off so the next Show starts with only the chosen page active.
    /// buildingList and actorList are also held with true, the value HoldPageBox defaults to for
    /// cleaning.
    /// </summary>
    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);

        for(int i = 0 ; i < pageBoxs.Count ; i++)
        {
            pageBoxs[i].gameObject.SetActive(false);
        }

        buildingList.Hold(true);
        actorList.Hold(true);
    }

    /// <summary>
    /// Does nothing when the panel is already closed.
    /// </summary>
    public void CallHoldMainInforBox()
    {
        if(IsShow())
        {
            Show(false);
        }
    }

    public void PlayShowAnimation()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        // Scale goes 0.9 to 1.1 to 1.0 at 0.1 s per step; unlike the popup, there is no fade.
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(delegate() { 
            LeanTween.scale(tranChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        });
    }

    public void PlayHoldAnimation()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        tranChild.transform.localScale = new Vector3(1f, 1f, 1f);

        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(delegate() { 
            // Hold runs only after both 0.1 s steps finish.
            LeanTween.scale(tranChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(delegate(){
                Hold();
            });
        });
    }
    #endregion

    #region EDIOT
    /// <summary>
    /// Editor helper that copies each tab button's current image colour into the col fields.
    /// </summary>
    [ContextMenu("LoadButtonColor")]
    public void LoadButtonColor()
    {
        colBtnInfor = btnInfor.image.color;
        colBtnTech = btnTech.image.color;
        colBtnBuilding = btnBuilding.image.color;
        colBtnActor = btnActor.image.color;
        colBtnStore = btnStore.image.color;
    }
    #endregion

    #region PLUS
    public void FirstOpenPageBox(MainInforBox2DUI.PageState _page)
    {
        ShowPageBox(_page, true);
    }

    /// <summary>
    /// Reselecting the open tab does nothing. Otherwise the old page is hidden without cleaning and
    /// the new one shown: from BUILDING, clicking Actor runs buildingList.Hold(false), then
    /// actorList.Show(true, false).
    /// </summary>
    public void OpenPageBox(MainInforBox2DUI.PageState _page, bool _firstTime = false)
    {
        if(pageState == _page)
        {
            return;
        }
        
        HoldPageBox(pageState, false);
        ShowPageBox(_page, _firstTime);
    }

    public void ShowPageBox(MainInforBox2DUI.PageState _page, bool _firstTime = false)
    {
        // pageState is updated first because the switch below selects the list from it.
        pageState = _page;
        pageBoxs[(int)_page].gameObject.SetActive(true);

        switch(pageState)
        {
            case MainInforBox2DUI.PageState.INFOR:
                InitInforBox();
                break;

            case MainInforBox2DUI.PageState.BUILDING:
                buildingList.Show(true, _firstTime);
                break;

            case MainInforBox2DUI.PageState.ACTOR:
                actorList.Show(true, _firstTime);
                break;

            case MainInforBox2DUI.PageState.STORE:
                storeList.Show(true);
                break;

            case MainInforBox2DUI.PageState.TECHNOLOGY:
                technologyTable.Show(true);
                break;
        }
    }

    public void HoldPageBox(MainInforBox2DUI.PageState _page, bool _clean = true)
    {
        // INFOR has no list to hide, and store and technology hide through Show(false); only the
        // building and actor lists take _clean.
        pageBoxs[(int)_page].gameObject.SetActive(false);

        switch(pageState)
        {
            case MainInforBox2DUI.PageState.INFOR:
                break;

            case MainInforBox2DUI.PageState.BUILDING:
                buildingList.Hold(_clean);
                break;

            case MainInforBox2DUI.PageState.ACTOR:
                actorList.Hold(_clean);
                break;

            case MainInforBox2DUI.PageState.STORE:
                storeList.Show(false);
                break;

            case MainInforBox2DUI.PageState.TECHNOLOGY:
                technologyTable.Show(false);
                break;
        } 
    }

    public void InitInforBox()
    {
        actorInforList.InitInfor(true);
    }

    public void InitBuildingBox()
    {
        buildingList.Init();
    }

    public void InitActorBox()
    {
        actorList.Init();
    }

    public void InitStoreBox()
    {
        storeList.Init();
    }

    public void InitTechBox()
    {
        technologyTable.Init();
    }
    
    public void UpdateIslandInforValue()
    {
        // activeSelf reads the page box's own flag. Hold turns the boxes off, so a closed panel
        // reports false.
        if(IsShow_IslandInforPage())
        {
            actorInforList.UpdateIslandInforValue();
        }
    }

    public void UpdateStoreCountValue(bool needSlot)
    {
        // Whether the store page is visible is decided by storeList itself, not by its page box.
        if(IsShow_StoreBoxPage())
        {
            storeList.UpdateStoreCountValue(needSlot);
        }
    }

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public bool IsShow_IslandInforPage()
    {
        return pageBoxs[(int)MainInforBox2DUI.PageState.INFOR].gameObject.activeSelf;
    }

    public bool IsShow_StoreBoxPage()
    {
        return storeList.IsShow();
    }

    public MainInforBox2DUI.PageState GetPageState()
    {
        return pageState;
    }
    #endregion
}
