/*
 * Lists the buildings the island level allows for one floor box. Each row shows how many are built
 * against the limit, and the box shows the chosen one's cost against what the player owns. Show
 * builds the rows and picks a selection. Buy spends the cost, places the building on the floor box
 * and saves. buildingIDs and rowObjs are parallel lists that CreateRowList fills in the same
 * order, and UpdateUIValue reads them by a shared index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyBuildingBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranContent;
    public GameObject rowObj;

    [Header("Selected")]
    public MainFont txtName;
    public ResTypeAndValueRowObj resCost;
    public Button btnBuy;
    public Transform tranNewIcon;

    [Header("State")]
    private FloorBox floorBox;
    public int selectedBuildingID = -1;
    public List<int> buildingIDs;
    public List<ResTypeAndValueRowObj> rowObjs;

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnBuy)
        {
            SoundController.Instance().PlayButtonSound();
            // Only the buy button acts, and a successful purchase hides the main building box.
            if (Buy())
            {
                MainGame2DUI.Instance().HoldMainBuildingBox();
            }
        }
    }

    public void Show(bool _show, FloorBox _floorBox)
    {
        tranSelf.gameObject.SetActive(_show);
        floorBox = _floorBox;
        if (_show)
        {
            CreateRowList();
            // Keeps the earlier selection if it is still listed, otherwise takes the first row, or
            // -1 when the list is empty.
            SelectBuilding(buildingIDs.Contains(selectedBuildingID) ? selectedBuildingID : (buildingIDs.Count > 0 ? buildingIDs[0] : -1));
        }
        else
        {
            CleanRowList();
        }
    }

    public void SelectBuilding(int _buildingID)
    {
        selectedBuildingID = _buildingID;
        // Remove is true only when the building was marked new, so the icon is refreshed only
        // then.
        if (MainGame2DUI.Instance().GetMainBuildingBox().newBuildings.Remove(_buildingID))
        {
            MainGame2DUI.Instance().UpdateNewBuildingIcon();
        }
        UpdateUIValue();
    }

    public void UpdateUIValue()
    {
        if (!tranSelf.gameObject.activeSelf)
        {
            return;
        }

        // Depends on both lists having the same order and length.
        for (int i = 0; i < rowObjs.Count; i++)
        {
            int id = buildingIDs[i];
            // Each row shows built/limit for that building. With 2 built and a limit of 3, it
            // shows 2/3, and it grays and locks once the limit is reached.
            rowObjs[i].Init((int)ResourceType.Building + id, GetMaxCount(id), StaticHelper.GetCountOfBuilding(id));
            rowObjs[i].LockIcon(!CanBuild(id));
        }

        btnBuy.gameObject.SetActive(selectedBuildingID != -1);
        if (selectedBuildingID == -1)
        {
            txtName.SetText(string.Empty);
            return;
        }

        int resType = GameData_Building.GetBuildingValue(selectedBuildingID, GameData_Building.BuildingDataEnum.BuildResType);
        int resCount = GameData_Building.GetBuildingValue(selectedBuildingID, GameData_Building.BuildingDataEnum.BuildResCount);
        double ownCount = StaticHelper.GetResourceTypeCount(resType);
        txtName.SetText(GameText.getInstance().GetStringNewLineFormat_NULL(GameText.getInstance().GetBuilding(selectedBuildingID)));
        // The owned amount is a double, cut to long for the display and compared as is for the
        // lock.
        resCost.Init(resType, resCount, (long)ownCount);
        resCost.LockIcon(ownCount < resCount);
    }

    public void UpdateNewBuildingIcon()
    {
        List<int> newBuildings = MainGame2DUI.Instance().GetMainBuildingBox().newBuildings;
        bool hadNew = false;
        for (int i = 0; i < newBuildings.Count; i++)
        {
            // True when any building marked new is in this box's list.
            hadNew |= buildingIDs != null && buildingIDs.Contains(newBuildings[i]);
        }
        tranNewIcon.gameObject.SetActive(hadNew);
    }

    private bool Buy()
    {
        // Nothing happens without a floor box or a selection.
        if (floorBox == null || selectedBuildingID == -1)
        {
            return false;
        }
        if (!CanBuild(selectedBuildingID))
        {
            MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
            return false;
        }

        int resType = GameData_Building.GetBuildingValue(selectedBuildingID, GameData_Building.BuildingDataEnum.BuildResType);
        int resCount = GameData_Building.GetBuildingValue(selectedBuildingID, GameData_Building.BuildingDataEnum.BuildResCount);
        // A type of -1 or a zero cost skips spending. A false from UseResourceType means nothing
        // was bought, and the message depends on the resource.
        if (resType != -1 && resCount > 0 && !StaticHelper.UseResourceType(resType, resCount))
        {
            switch ((ResourceType)resType)
            {
                case ResourceType.Coins:
                    MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                    break;
                case ResourceType.Gems:
                    MainGame2DUI.Instance().ShowErrorMsgBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                    break;
                default:
                    MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
                    break;
            }
            return false;
        }

        // After the building is placed, the floor box is redrawn, the profile is saved, the
        // purchase is logged and the store counts are refreshed.
        StaticHelper.NewBuilding(floorBox.GetID(), (Building.BuildingType)selectedBuildingID, true);
        floorBox.UpdateFloorBox();
        StaticHelper.SaveUserProfile_Locally();
        UnityAnalyticsManager.UserBuyDataEvent(string.Format("Building_{0}", selectedBuildingID));
        MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
        return true;
    }

    private int GetMaxCount(int _buildingID)
    {
        int islandLevel = StaticHelper.GetIslandLevel();
        int count = 0;
        // The level-count data is read as three pairs: (0,1), (2,3) and (4,5). Pairs with level 0
        // or a level above the island's are ignored. With pairs (1,2), (3,1) and (0,0), island
        // level 3 and a maximum of 5, the result is min(2+1, 5) = 3.
        for (int m = 0; m <= 4; m += 2)
        {
            int level = GameData_Building.GetBuildingResLevelCountValue(_buildingID, (GameData_Building.BuildingResLevelCountDataEnum)m);
            int resCount = GameData_Building.GetBuildingResLevelCountValue(_buildingID, (GameData_Building.BuildingResLevelCountDataEnum)(m + 1));
            if (level > 0 && level <= islandLevel && resCount > 0)
            {
                count += resCount;
            }
        }
        return Mathf.Min(count, GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.BuildMaxCount));
    }

    private bool CanBuild(int _buildingID)
    {
        return StaticHelper.GetCountOfBuilding(_buildingID) < GetMaxCount(_buildingID);
    }

    private void CreateRowList()
    {
        // Clears old rows first, so showing the box again does not duplicate them.
        CleanRowList();

        int islandLevel = StaticHelper.GetIslandLevel();
        // Lists every building id that has a maximum above 0 and an unlock level no higher than
        // the island's.
        for (int i = 0; i < GameData_Building.BuildingData.GetLength(0); i++)
        {
            if (GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount) > 0 &&
                GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel) <= islandLevel)
            {
                buildingIDs.Add(i);
            }
        }
        // Sorted by the game's sort order, with ties broken by id.
        buildingIDs.Sort((a, b) =>
        {
            int order = GameData_Building.GetSortOrder(a) - GameData_Building.GetSortOrder(b);
            return order != 0 ? order : a - b;
        });

        for (int i = 0; i < buildingIDs.Count; i++)
        {
            int id = buildingIDs[i];
            // Each row is named by its id, and the copied id lets each button select its own
            // building.
            ResTypeAndValueRowObj.AddRow(rowObj, tranContent, rowObjs, id).GetComponent<Button>().onClick.AddListener(() => SelectBuilding(id));
        }
        UpdateNewBuildingIcon();
    }

    private void CleanRowList()
    {
        rowObjs = ResTypeAndValueRowObj.CleanRows(rowObjs);
        buildingIDs = new List<int>();
    }
}
