using UnityEngine;
using UnityEngine.UI;

public class ShopBar2DUI : MonoBehaviour
{
    [Header("MissionRequireList")]
    public Button btnRequireList;
    public Transform tranRequireIcon;
    public MainFont txtRequireCount;

    [Header("BuildingShop")]
    public Button btnShop;
    public Transform tranNewBuildingIcon;
    public MainFont txtNewBuildingCount;

    public void Init()
    {
        // Starting with zero requirements hides the require icon.
        UpdateRequireListIcon(0);
        UpdateNewBuildingIcon();
    }

    public void ButtonClick(Button _btn)
    {
        if (GameManager.Instance().HadState()) { return; }

        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnRequireList)
        {
            MainGame2DUI.Instance().ShowMissionRequireListBox(true);
        }
        else if (_btn == btnShop)
        {
            FloorBox floorBox = GetFreeFloorBox();
            MainGame2DUI.Instance().HoldALL(true);
            // The hold above stays in place on both paths; with no free floor the info box opens
            // on its building page instead.
            if (floorBox == null)
            {
                MainGame2DUI.Instance().ShowMainInforBox(MainInforBox2DUI.PageState.BUILDING);
                return;
            }
            CameraMove.Instance().SetMoveToBuilding(floorBox, 0.2f);
            MainGame2DUI.Instance().ShowMainBuildingBox_NullBuidlingFloor(floorBox);
        }
    }

    public void UpdateRequireListIcon(int _requireCount)
    {
        // The count text is still written when the icon is hidden.
        tranRequireIcon.gameObject.SetActive(_requireCount > 0);
        txtRequireCount.SetText(string.Format("{0}", _requireCount));
    }

    public void UpdateNewBuildingIcon()
    {
        int newCount = MainGame2DUI.Instance().GetMainBuildingBox().newBuildings.Count;
        tranNewBuildingIcon.gameObject.SetActive(newCount > 0);
        txtNewBuildingCount.SetText(string.Format("{0}", newCount));
    }

    /// <summary>
    /// Returns the first floor in index order that is displayed, unlocked and empty, or null if
    /// there is none.
    /// </summary>
    private FloorBox GetFreeFloorBox()
    {
        FloorController floorController = FloorController.Instance();
        for (int i = 0; i < floorController.GetFloorBoxCount(); i++)
        {
            FloorBox fb = floorController.GetFloorBox(i);
            if (fb != null && fb.GetData().getDisplay() && !fb.IsLocked() && fb.IsNullBuilding())
            {
                return fb;
            }
        }
        return null;
    }
}
