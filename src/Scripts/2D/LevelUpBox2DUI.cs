/*
 * Runs the level-up panel. Opening it hides two other main-UI boxes and fills a scroll list with
 * every building that gains new copies at exactly the current island level. Each of those
 * buildings is also registered with the main building box, and the panel plays a bounce and a
 * sound. Closing it clears the list, moves the camera to the first floor box and queues a review
 * prompt. It then either starts a tutorial or offers a rewarded ad for gems, depending on the
 * user's floor level. rowObjs is the only record of spawned rows, so ClearTable must run before
 * each rebuild.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpBox2DUI : MonoBehaviour {

    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranTitle;

    [Header("UI")]
    public MainFont txtLevel;
    public MainFont txtTitle;
    public MainFont txtButton;

    public Button btnClose;
    public Button btnBG;

    public Transform        tranScrollView;
    public ScrollRect       scrollRect;
    /// <summary>
    /// Holds every row instantiated by CreateLevelTitle, CreateTechGroup and CreateBuilding, group
    /// rows and building rows alike, so that ClearTable can destroy all of them.
    /// </summary>
    public List<Transform>  rowObjs;

    [Header("RowObj")]
    public GameObject rowItemLevel;
    public GameObject rowItemGroup;
    public GameObject rowItemObj;

    [Header("MelsatixUI")]
    public GameObject LevelUpGemBox;

    #region ==================== System ====================
    void Start() {

    }

    #endregion


    #region ==================== Button ====================
    /// <summary>
    /// The background and close buttons both dismiss the panel with one sound. Any other button
    /// only plays a different click sound and does nothing else here.
    /// </summary>
    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnBG || _btn == btnClose) {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
        } else {
            SoundController.Instance().PlayButtonSound2();
        }
    }
    #endregion

    #region ==================== Init ====================
    public void Init() {

    }

    /// <summary>
    /// Opening hides the other boxes before the table is built, so the panel appears alone. Closing
    /// resets camera focus, the list and follow-up prompts in a fixed order.
    /// </summary>
    public void Show(bool _show) {
        if (_show) {
            MainGame2DUI.Instance().HoldMainInforBox();
            MainGame2DUI.Instance().HoldMissionRequireListBox();

            tranSelf.gameObject.SetActive(true);
            InitTechTable();

            PlayShowAnim();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.LevelUp);

        } else {
            // The first floor box shows the level-up marker for the new island level, and the
            // camera moves to it over 0.2 seconds.
            FloorBox rFloor = FloorController.Instance().GetFirstFloorBox();
            rFloor.ShowLevelUpBox(StaticHelper.GetIslandLevel());
            CameraMove.Instance().SetMoveToBuilding(rFloor, .2f, false);

            tranSelf.gameObject.SetActive(false);
            ClearTable();

            MainGame2DUI.Instance().ShowReviewBox_LevelUp(1.0f);
            SettingMapper.GetInstance().CheckBattleBtn();
            // A floor level of exactly 10 starts the tutorial instead of the ad offer. Levels 4 to
            // 9 and 11 and up go to UplevelAdvGem, and levels below 4 get neither.
            if (StaticHelper.GetUserProfile().getUserFloorLevel() == 10) {
                MelsatixTutorScript.GetInstance().Setup();
            } else if (StaticHelper.GetUserProfile().getUserFloorLevel() >= 4) {
                UplevelAdvGem();
            }


        }
    }

    [ContextMenu("Test_Show")]
    public void Test_Show() {
        Show(true);
    }
    #endregion

    #region ==================== Table ====================
    /// <summary>
    /// Rebuilds the list from scratch each time it is called, so a second call never duplicates
    /// rows.
    /// </summary>
    public void InitTechTable() {
        ClearTable();

        // Resets the vertical scroll to normalized position 0, which is the bottom of the scroll
        // range.
        scrollRect.verticalNormalizedPosition   = 0.0f;
        int islandLevel                         = StaticHelper.GetIslandLevel();

        txtTitle.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetOther(22)));
        txtLevel.SetText(String.Format("{0} {1}", GameText.getInstance().GetOther(3), islandLevel));
        txtButton.SetText(GameText.getInstance().GetButton(11));

        // All building rows go under this single group row, which is created before any building
        // is examined.
        Transform           rGroup                  = CreateTechGroup();
        List<ItemTempData>  rBuildingList           = new List<ItemTempData>();

        // A building qualifies only when its unlock level is at most the island level and its max
        // count is above 0.
        for (int i = 0; i < GameData_Building.BuildingData.GetLength(0); i++){
            if (islandLevel >= GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel  )) {
                int maxCount = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount);
                if (maxCount > 0) {
                    int startIndex      = 0;
                    int endIndex        = 4;
                    int count           = 0;

                    // j takes the values 0, 2 and 4, reading three (level, count) pairs from enum
                    // indices j and j+1. Counts are summed for pairs whose level equals the island
                    // level. For example, pairs (3,1), (5,2) and (5,1) at island level 5 give a
                    // count of 3.
                    for (int j = startIndex; j <= endIndex; j = j + 2) {
                        int sLevel      = GameData_Building.GetBuildingResLevelCountValue(i, (GameData_Building.BuildingResLevelCountDataEnum)j  );
                        int sCount      = GameData_Building.GetBuildingResLevelCountValue(i, (GameData_Building.BuildingResLevelCountDataEnum)(j+1));

                        if (sLevel == islandLevel) {
                            count       += sCount;
                        }

                    }

                    // Buildings that unlock nothing new at this exact level are left out of the
                    // list.
                    if (count > 0) {
                        ItemTempData data   = new ItemTempData();
                        data._id            = i;
                        data._count         = count;

                        rBuildingList.Add(data);
                    }
                }
            }
        }

        // Orders by ascending sort order, and ties fall back to ascending count. The comparator
        // returns the difference of the two values, so its sign gives the order.
        rBuildingList.Sort((a, b)=>{
                int sortA       = GameData_Building.GetSortOrder(a._id);
                int sortB       = GameData_Building.GetSortOrder(b._id);
                if (sortA - sortB == 0) {
                    return a._count - b._count;
                }
                return sortA - sortB;
            });
        MainBuildingBox2DUI rMainBuildingBox    = MainGame2DUI.Instance().GetMainBuildingBox();
        for (int i = 0; i < rBuildingList.Count; i++ ) {
            CreateBuilding(rGroup, rBuildingList[i]._id, true, rBuildingList[i]._count);
            // Every listed building is also announced to the main building box, and the
            // new-building icon is then refreshed once.
            rMainBuildingBox.AddNewBuilding(rBuildingList[i]._id);
        }

        MainGame2DUI.Instance().UpdateNewBuildingIcon();
        // The analytics events fire on every Show(true), because this method runs each time the
        // panel opens.
        UnityAnalyticsManager.UserOtherDataEvent(UnityAnalyticsOtherDataType.UserLevelUp);
        UnityAnalyticsManager.UserLevelUpIslandDataEvent(String.Format("LEVEL_{0}", islandLevel));
    }

    public void CreateLevelTitle(int _level) {
        GameObject  go  = Instantiate(rowItemLevel, Vector3.zero, Quaternion.identity);
        // SetParent keeps the world transform by default, so local position, rotation and scale
        // are reset afterwards to sit the row cleanly under its parent.
        go.transform.SetParent(tranScrollView);

        go.transform.localPosition      = Vector3.zero;
        go.transform.localEulerAngles   = Vector3.zero;
        go.transform.localScale         = Vector3.one;

        go.GetComponent<TechnologyLevelRowObj>().Init(_level);

        rowObjs.Add(go.transform);
    }

    public Transform CreateTechGroup() {
        GameObject  go  = Instantiate(rowItemGroup, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(tranScrollView);

        go.transform.localPosition      = Vector3.zero;
        go.transform.localEulerAngles   = Vector3.zero;
        go.transform.localScale         = Vector3.one;

        rowObjs.Add(go.transform);
        return go.transform;
    }

    /// <summary>
    /// Places a building row under the given layer rather than directly under the scroll view,
    /// passing false as the row's last Init flag.
    /// </summary>
    public void CreateBuilding(Transform _layer, int _buildingID, bool _overLevel, int _count) {
        GameObject  go  = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(_layer);

        go.transform.localPosition      = Vector3.zero;
        go.transform.localEulerAngles   = Vector3.zero;
        go.transform.localScale         = Vector3.one;

        go.GetComponent<TechnologyBuildingRowObj>().Init(_buildingID, _overLevel, _count, false);

        rowObjs.Add(go.transform);
    }

    /// <summary>
    /// Destroys the GameObject of every tracked row and always leaves rowObjs as an empty list,
    /// even when it started out null.
    /// </summary>
    public void ClearTable() {
        if (rowObjs != null) {
            for (int i = 0; i < rowObjs.Count; i++) {
                Destroy(rowObjs[i].gameObject);
            }
            rowObjs = null;
        }
        rowObjs = new List<Transform>();
    }
    #endregion

    #region ==================== Tween ====================
    /// <summary>
    /// Pauses and cancels running tweens first, so that repeated opens restart the bounce instead
    /// of stacking it. The body pops to 1.1 over 0.1 seconds and the title over 0.5 seconds, and
    /// each settles back to 1.0 in 0.1 seconds.
    /// </summary>
    [ContextMenu("PlayShowAnim")]
    public void PlayShowAnim() {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        LeanTween.pause(tranTitle.gameObject);
        LeanTween.cancel(tranTitle.gameObject);

        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(tranChild.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
        });

        LeanTween.scale(tranTitle.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(() => {
            LeanTween.scale(tranTitle.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
        });      
    }

    #endregion

    #region ==================== Adv LevelUp Gem ====================

    /// <summary>
    /// Returns quietly when no ad is ready. Only the reward callback grants FREE_GEM_COUNT gems,
    /// saves the profile locally and opens the gem box.
    /// </summary>
    public void UplevelAdvGem() {
        if (!AdsManager.GetInstance().isAdsReady())
            return;

        AdsManager.GetInstance().ShowAds_Reward_Video(() => {
            StaticHelper.addUserProfileValue_Gem((ObscuredDouble)GameData_Default.FREE_GEM_COUNT);
            StaticHelper.SaveUserProfile_Locally();

            OpenLevelUpGemBox();
        });

    }

    public void OpenLevelUpGemBox() {
        LevelUpGemBox.gameObject.SetActive(true);
            
    }

    /// <summary>
    /// Closing the gem box pushes the current diamond total to the Gems resource listeners, so
    /// on-screen counters show the reward.
    /// </summary>
    public void ClosenLevelUpGemBox() {
        LevelUpGemBox.gameObject.SetActive(false);
        GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Gems, StaticHelper.GetUserProfile().getUserDiamond());
    }

    #endregion

}
