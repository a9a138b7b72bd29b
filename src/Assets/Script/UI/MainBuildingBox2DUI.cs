/*
 * Runs the panel for a selected floor box in three modes: for an empty floor, a floor tab and a
 * building tab backed by an embedded buy box; for a floor with a building, a page with mission,
 * working and edit buttons; and an edit page to move or flip that building. Show is the single
 * place that stores the current floor box and page state and switches every sub-page from them,
 * and most buttons just call Show again with a new state. The panel can also slide off screen, and
 * a badge shows while newBuildings is non-empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBuildingBox2DUI : MonoBehaviour
{
    /// <summary>
    /// PageType only matters for the empty-floor case; the had-building and edit pages are chosen
    /// by PageState alone.
    /// </summary>
    public enum PageType { NULL, NULL_BUILDING_BOX, HAD_BUILDING_BOX }
    public enum PageState { FLOOR, BUILDING, BUILDING_HAD, BUILDING_UP_DOWN }

    [Header("Layer")]
    public Transform tranSelf;
    public RectTransform tranChild;
    public Transform tranFloorPage;
    public Transform tranHadBuildingPage;
    public Transform tranEditPage;

    [Header("NullBuildingBox")]
    public Button btnFloorTab;
    public Button btnBuildingTab;
    public Transform tranNewIcon;
    public BuyBuildingBox2DUI buyBuildingBox;

    [Header("HadBuildingBox")]
    public Button btnMission;
    public Button btnWorking;
    public Button btnEdit;

    [Header("EditBox")]
    public Button btnMove;
    public Button btnFlip;
    public Button btnBack;

    [Header("Setting")]
    public float outOffScreenY = -400f;

    [Header("State")]
    public PageState pageState = PageState.FLOOR;
    private FloorBox floorBox;
    public List<int> newBuildings = new List<int>();

    public void Init()
    {
        Show(false, PageType.NULL, PageState.FLOOR, null);
        UpdateNewBuildingIcon();
    }

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnFloorTab)
        {
            Show(true, PageType.NULL_BUILDING_BOX, PageState.FLOOR, floorBox);
        }
        else if (_btn == btnBuildingTab)
        {
            Show(true, PageType.NULL_BUILDING_BOX, PageState.BUILDING, floorBox);
        }
        else if (_btn == btnMission)
        {
            // Mission and working hand over to other boxes after this panel is put away through
            // MainGame2DUI.
            MainGame2DUI.Instance().HoldMainBuildingBox();
            MainGame2DUI.Instance().ShowFuncationBox_MissionBox(false);
        }
        else if (_btn == btnWorking)
        {
            MainGame2DUI.Instance().HoldMainBuildingBox();
            MainGame2DUI.Instance().ShowFuncationBox_WorkingBox(false);
        }
        else if (_btn == btnEdit)
        {
            Show(true, PageType.HAD_BUILDING_BOX, PageState.BUILDING_UP_DOWN, floorBox);
        }
        else if (_btn == btnMove)
        {
            FloorController.Instance().SetMoveFloorBox(floorBox);
        }
        else if (_btn == btnFlip)
        {
            floorBox.Clicked(RayCastCall.Caller.STATE_FLIP);
        }
        else if (_btn == btnBack)
        {
            // The box is kept in a local before the move is committed, so the had-building page
            // reopens for that same box whatever MoveBuildingTo does to this component.
            FloorBox fb = floorBox;
            if (FloorController.Instance().GetMoveFloorBox() != null)
            {
                FloorController.Instance().MoveBuildingTo(FloorController.Instance().GetMoveFloorBox());
            }
            Show(true, PageType.HAD_BUILDING_BOX, PageState.BUILDING_HAD, fb);
        }
    }

    public void Show(bool _show, PageType _pageType, PageState _pageState, FloorBox _floorBox)
    {
        pageState = _pageState;
        floorBox = _floorBox;

        // Every visibility flag includes _show, so Show(false, ...) hides all pages, tabs and the
        // buy box. For example NULL_BUILDING_BOX with BUILDING shows the two tabs and the buy box
        // and nothing else.
        bool nullBuildingBox = _show && _pageType == PageType.NULL_BUILDING_BOX;
        tranSelf.gameObject.SetActive(_show);
        tranFloorPage.gameObject.SetActive(nullBuildingBox && _pageState == PageState.FLOOR);
        tranHadBuildingPage.gameObject.SetActive(_show && _pageState == PageState.BUILDING_HAD);
        tranEditPage.gameObject.SetActive(_show && _pageState == PageState.BUILDING_UP_DOWN);
        btnFloorTab.gameObject.SetActive(nullBuildingBox);
        btnBuildingTab.gameObject.SetActive(nullBuildingBox);
        buyBuildingBox.Show(nullBuildingBox && _pageState == PageState.BUILDING, _floorBox);

        if (_show)
        {
            // Opening always slides the panel back to y 0 in case it had been pushed off screen.
            OutOffScreen(false);
            UpdateNewBuildingIcon();
        }
    }

    public void ShowBuildingPageWithBuildingID(int _buildingID)
    {
        FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();
        // The stored floor box is used unless the current selection is a floor without a building.
        if (fb == null || !fb.IsNullBuilding())
        {
            fb = floorBox;
        }
        Show(true, PageType.NULL_BUILDING_BOX, PageState.BUILDING, fb);
        buyBuildingBox.SelectBuilding(_buildingID);
    }

    public void UpdateBuildingUIValue(int _resType)
    {
        buyBuildingBox.UpdateUIValue();
    }

    public void AddNewBuilding(int _buildingID)
    {
        // Each id is stored once; the badge shows while at least one is listed.
        if (!newBuildings.Contains(_buildingID))
        {
            newBuildings.Add(_buildingID);
        }
    }

    public void UpdateNewBuildingIcon()
    {
        tranNewIcon.gameObject.SetActive(newBuildings.Count > 0);
    }

    public void OutOffScreen(bool _outOff)
    {
        // The tween runs the anchored y from its current value to outOffScreenY (-400 by default)
        // or to 0 over 0.2 seconds, keeping x as it was when the call started.
        LeanTween.cancel(tranChild.gameObject);
        Vector2 pos = tranChild.anchoredPosition;
        LeanTween.value(tranChild.gameObject, (float _y) => { tranChild.anchoredPosition = new Vector2(pos.x, _y); }, pos.y, _outOff ? outOffScreenY : 0f, 0.2f);
    }

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public bool IsShowPage(PageState _pageState)
    {
        // True only when the panel is open on that exact state.
        return IsShow() && pageState == _pageState;
    }

    public BuyBuildingBox2DUI GetBuyBuildingBox()
    {
        return buyBuildingBox;
    }
}
