// The main scene, as the Unity editor would open it: one GameObject per root controller and UI panel,
// the camera, and the lists that the scene filled by hand.
using System;
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Open builds the scene in a fixed order. It sets the data path and server and registers the
/// inspector hook, then arranges the prefabs, creates every root inactive, turns them all on, and
/// finally wires panels, lists and buttons in FillLists.
/// </summary>
public static class MainScene
{
    // Root objects in the scene's order; the panels of MainGame2DUI come as its filled fields.
    private static readonly Type[][] Roots =
    {
        new[] { typeof(Camera), typeof(CameraMove) },
        new[] { typeof(GameStartUpManager) },
        new[] { typeof(GameManager) },
        new[] { typeof(SoundController) },
        new[] { typeof(SoundFXManager) },
        new[] { typeof(AdsManager) },
        new[] { typeof(PaymentScript) },
        new[] { typeof(SettingMapper) },
        new[] { typeof(FloorController) },
        new[] { typeof(ActorController) },
        new[] { typeof(WorkerController) },
        new[] { typeof(MissionListController) },
        new[] { typeof(TutorialController) },
        new[] { typeof(GameItemController) },
        new[] { typeof(AdventureFloorController) },
        new[] { typeof(AdventureBattleController) },
        new[] { typeof(StarEmitterManager2D) },
        new[] { typeof(BigUIScript) },
        new[] { typeof(MainGame2DUI) },
        new[] { typeof(MainCoinManager) },
        new[] { typeof(MainDiamondManager) },
        new[] { typeof(IconEmitter) },
        new[] { typeof(Adventure2DUI) },
        new[] { typeof(ExlporeUI) },
        new[] { typeof(BattleUiScript) },
        new[] { typeof(MelsatixTutorScript) },
        new[] { typeof(ArmyBG) },
        new[] { typeof(LangSwManager) },
        new[] { typeof(GameController) },
    };

    /// <summary>
    /// Called with the --data path and the server from Program; a null or empty server uses a
    /// built-in default.
    /// </summary>
    public static void Open(string dataPath, string server)
    {
        // A relative path is resolved against the current working directory, so the default
        // "./gamedata" becomes an absolute path.
        Engine.DataPath = System.IO.Path.GetFullPath(dataPath);
        // The "/islandkingdom" suffix is added whichever server is chosen, so "host:9000" becomes
        // "host:9000/islandkingdom".
        GameConfig.SERVER_IP = (string.IsNullOrEmpty(server) ? "127.0.0.1:8080" : server) + "/islandkingdom";
        // These types are registered before any prefab is loaded or any root is created.
        Engine.SceneLeavesEmpty.Add(typeof(FloorBox));
        Engine.SceneLeavesEmpty.Add(typeof(ActorObject));
        Engine.SceneLeavesEmpty.Add(typeof(MissionRequireBoxObj));
        // Removing the handler before adding it keeps a second call to Open from running Inspector
        // twice per component; removing a handler that is not subscribed does nothing.
        Engine.Filled -= Inspector;
        Engine.Filled += Inspector;
        // The prefab hierarchy is arranged before any root exists, so controllers that load these
        // prefabs find their parts in place.
        FillPrefabs();
        GameObject[] objects = new GameObject[Roots.Length];
        for (int i = 0; i < Roots.Length; i++)
        {
            objects[i] = new GameObject(Roots[i][Roots[i].Length - 1].Name);
            // The object stays inactive until all of its components are attached, so none of them
            // starts with half its siblings missing.
            objects[i].SetActive(false);
            foreach (Type type in Roots[i]) objects[i].AddComponent(type);
        }
        // Every root is switched on only after all roots exist, in the order of Roots.
        foreach (GameObject gameObject in objects) gameObject.SetActive(true);
        // FillLists reaches panels through Instance/GetInstance accessors and FindObjectOfType, so
        // it runs after every root is active.
        FillLists();
    }

    // The values that the scene's inspector set on a new component.
    private static void Inspector(Component component)
    {
        // Only MainFont components are changed; Engine passes each new component here through
        // Filled.
        MainFont font = component as MainFont;
        if (font != null) font.textType = MainFont.TextType.UnityText;
    }

    // What the prefabs held: the chicken farm's pet with its front and back sprites, the villager's speech icon in its box, its sprite on its bobbing point.
    private static void FillPrefabs()
    {
        // The enum value's name is appended to the building path, giving PATH_BUILDING followed by
        // "_7_FARM_1_CHICKENFARM_0_0".
        string farm = FloorObjectLoader.PATH_BUILDING + Building.BuildingType._7_FARM_1_CHICKENFARM_0_0;
        FarmPet pet = Resources.Load<FarmPet>(farm + "/Pet");
        pet.transform.SetParent(Resources.Load<GameObject>(farm).transform, false);
        // Index 0 is the front sprite and index 1 the back sprite.
        pet.sprites = new[] { Resources.Load<SpriteRenderer>(farm + "/Pet/Front"), Resources.Load<SpriteRenderer>(farm + "/Pet/Back") };
        pet.tranModel.SetParent(pet.tranChild, false);
        Under(pet.tranModel, pet.sprites);
        SpeechBoxScript speech = Resources.Load<SpeechBoxScript>("MelsatixPrefabs/IconBox");
        Under(speech.tranBox, speech.sprIcon);
        string villager = ActorController.PATH_ACTOR + GameData_Actor.ActorType.AlphaActor;
        // The villager prefab's sprite goes under the pointer's tranPointY, so it moves with that
        // point.
        Under(Resources.Load<ActorMovePointer>(villager).tranPointY, Resources.Load<ActorSpriteAnimation>(villager).sprActor);
    }

    // The lists that the scene's inspector held.
    private static void FillLists()
    {
        MainInforBox2DUI infor = UnityEngine.Object.FindObjectOfType<MainInforBox2DUI>();
        LuckDropBox2DUI luck = MainGame2DUI.Instance().luckDropBox;
        // One row per '|'-separated entry of the drop list, named tableObj0 upward: "a|b|c" gives
        // three rows, and an empty list still gives one.
        for (int i = 0; i < GameData_LuckDrop.GetDropList().Split('|').Length; i++) luck.tableObjs.Add(Child<ResTypeAndValueRowObj>(luck.tranRotate, "tableObj" + i));
        // The table is initialised only after all its rows exist.
        luck.InitLockDropTable();
        MainGame2DUI main = MainGame2DUI.Instance();
        main.levelUpBox.LevelUpGemBox.SetActive(false);
        // The close button is a new child named btnClose, wired to ClosenLevelUpGemBox.
        Child<UnityEngine.UI.Button>(main.levelUpBox.LevelUpGemBox.transform, "btnClose").onClick.AddListener(main.levelUpBox.ClosenLevelUpGemBox);
        // Each of these panel roots takes in its siblings and is hidden, as Panel does.
        foreach (Transform root in new Transform[] { main.openGiftBox.tranSelf, main.openAdvGiftBox.tranSelf, main.levelUpBox.tranSelf, luck.tranSelf, main.giftPackageBox.tranSelf, main.reviewBox.tranSelf, main.settingBar.tranSoundBox, main.mainBuildingBox.buyBuildingBox.tranSelf, main.mainInforBox.tranSelf, main.missionRequireBox.tranSelf, main.expandBox.tranSelf, main.errorMsgBox.tranSelf, main.popupFuncationBox.tranSelf }) Panel(root);
        // The pop-up's boxes keep their scripts live beside its tranSelf (their Init starts a timer before the pop-up shows), their parts under their own tranSelf inside the pop-up's.
        foreach (Transform root in new Transform[] { main.popupFuncationBox.workingTimeBox.tranSelf, main.popupFuncationBox.missionUpGradeBox.tranSelf, main.popupFuncationBox.buildBox.tranSelf })
        {
            Panel(root);
            // The parent is moved before root leaves it, because the next line changes
            // root.parent. This keeps the box's script object directly under the pop-up's own
            // transform, outside the tranSelf that is hidden.
            root.parent.SetParent(main.popupFuncationBox.transform, false);
            root.SetParent(main.popupFuncationBox.tranSelf, false);
        }
        // Each group's parts under the group that the code shows and hides.
        PopupFuncationBox popup = main.popupFuncationBox;
        MissionUpGradeBox upgrade = popup.missionUpGradeBox;
        Under(upgrade.tranTimer, upgrade.txtTime);
        Under(upgrade.btnSkipTime, upgrade.imgSkip, upgrade.txtSkipTime, upgrade.txtSkipTimeVal, upgrade.animBtnSkipTime);
        Under(upgrade.btnChange, upgrade.imgChange, upgrade.txtChangel, upgrade.txtChangeVal, upgrade.animBtnChange);
        Under(upgrade.btnSubmit, upgrade.txtSubmit, upgrade.animBtnSubmit);
        Under(upgrade.tranInforBox, upgrade.txtInfor);
        upgrade.btnInfor.onClick.AddListener(upgrade.ShowInforBox);
        Under(popup.tranNextLevel, popup.txtNextLevel);
        Under(popup.tranUpgradeBox, popup.txtUpGrade, popup.btnUpGrade);
        Under(popup.tranEditBox, popup.txtEdit, popup.btnEdit);
        Under(popup.tranWorkingBox, popup.txtWorking, popup.btnWorking);
        // The three pop-up boxes start hidden once their parts are inside them.
        foreach (Transform box in new[] { popup.tranUpgradeBox, popup.tranEditBox, popup.tranWorkingBox }) box.gameObject.SetActive(false);
        Under(popup.workingTimeBox.btnSpeedUp, popup.workingTimeBox.txtSpeedUp, popup.workingTimeBox.resVal, popup.workingTimeBox.animBtnSpeedUp);
        Under(main.openGiftBox.btnGet, main.openGiftBox.txtGet);
        Under(main.shopBar.tranRequireIcon, main.shopBar.txtRequireCount);
        Under(main.shopBar.tranNewBuildingIcon, main.shopBar.txtNewBuildingCount);
        Under(main.missionBar.tranFinishIcon, main.missionBar.txtFinishCount);
        Under(main.mainPageUIAnim.canvasTopBar, main.actorInforBar, main.happyBar);
        Under(main.mainPageUIAnim.canvasBottomBar, main.shopBar, main.storeBar, main.missionBar);
        Under(main.mainPageUIAnim.tranDefaultButton, main.settingBar, SettingMapper.GetInstance().GoInBattleBtn);
        main.settingBar.btnSetting.transform.SetParent(main.settingBar.transform, false);
        Under(main.mainBuildingBox.tranEditPage, main.mainBuildingBox.btnMove, main.mainBuildingBox.btnFlip, main.mainBuildingBox.btnBack);
        Under(main.mainBuildingBox.tranHadBuildingPage, main.mainBuildingBox.btnMission, main.mainBuildingBox.btnWorking, main.mainBuildingBox.btnEdit);
        main.levelUpBox.LevelUpGemBox.transform.SetParent(main.levelUpBox.transform, false);
        Ranking2DUI ranking = UnityEngine.Object.FindObjectOfType<Ranking2DUI>();
        ranking.showSelfRank = true;
        Under(ranking.tranMain, ranking.tranChild, ranking.btnExit, ranking.btnBG, ranking.imgLoading, ranking.txtTitle, ranking.scrollRect, ranking.tranSelfScoreBox);
        ranking.tranList.SetParent(ranking.scrollRect.transform, false);
        ranking.selfRankBox.transform.SetParent(ranking.tranSelfScoreBox, false);
        ranking.tranMain.gameObject.SetActive(false);
        SettingMapper mapper = SettingMapper.GetInstance();
        mapper.VersionBox_Whole.SetParent(mapper.VersionBox, false);
        mapper.Version_txt = new[] { Child<UnityEngine.UI.Text>(mapper.VersionBox_Whole, "txtTitle"), Child<UnityEngine.UI.Text>(mapper.VersionBox_Whole, "txtContent1"), Child<UnityEngine.UI.Text>(mapper.VersionBox_Whole, "txtContent2") };
        Child<UnityEngine.UI.Button>(mapper.VersionBox_Whole, "btnClose").onClick.AddListener(mapper.PlayHoldVersionBox);
        Child<UnityEngine.UI.Button>(mapper.VersionBox_Whole, "btnStore").onClick.AddListener(mapper.OpenStore);
        mapper.VersionBox.gameObject.SetActive(false);
        Under(mapper.CR_GO.transform, mapper.CR_Content, mapper.CR_Coin, mapper.CR_Confirm1, mapper.CR_Confirm2);
        mapper.CR_GO.SetActive(false);
        mapper.CR_Confirm1.onClick.AddListener(mapper.ConfirmGetBonus_CR);
        mapper.CR_Confirm2.onClick.AddListener(mapper.CloseMultiReward);
        MelsatixTutorScript tutor = MelsatixTutorScript.GetInstance();
        tutor.TheBtn.onClick.AddListener(tutor.PressNext);
        tutor.GoInBtn.onClick.AddListener(tutor.PressNext);
        Under(tutor.TutorMessageBox_Bottm, tutor.theWord);
        ActorInforBar2DUI bar = UnityEngine.Object.FindObjectOfType<ActorInforBar2DUI>();
        // ResourcLabel defaults to Coins, so without this the diamond label would show coins.
        bar.resLabDiamond.resourceType = ResourceType.Gems;
        Under(bar.tranCoinList, bar.btnFreeCoin, bar.btnTestGooglePlay, bar.tranCoinListTail);
        Under(bar.btnFreeCoin, bar.txtFreeCoin, bar.btnFreeCoin_Mask);
        Under(bar.btnFreeCoin_Mask, bar.btnFreeCoin_txt);
        Under(bar.tranDiamondList, bar.btnFreeGem, bar.tranDiamondListTail);
        Under(bar.btnFreeGem, bar.btnFreeGem_Mask);
        Under(bar.btnFreeGem_Mask, bar.btnFreeGem_txt);
        // The coin and gem lists start closed.
        foreach (UnityEngine.UI.Button free in new[] { bar.btnFreeCoin, bar.btnTestGooglePlay, bar.btnFreeGem }) free.gameObject.SetActive(false);
        // The targets are, in order, the exp tail point, the coin label, the diamond label and the
        // bar's centre point.
        IconEmitter.GetInstance().Target = new[] { bar.GetExpTailPoint().gameObject, bar.resLabCoin.gameObject, bar.resLabDiamond.gameObject, bar.GetCenterPoint().gameObject };
        GameMask2DUI mask = UnityEngine.Object.FindObjectOfType<GameMask2DUI>();
        Under(mask.tranSelf, mask.canvasMask, mask.tranCloud, mask.tranLoadingBar);
        Under(mask.tranLoadingBar, mask.imgLoadingBar, mask.txtLoadingMsg);
        Under(mapper.GoInBattleBtn, mapper.GoInBattleBtn_btn, mapper.GoInBattleBtn_txt, mapper.GoInBattleBtn_img, mapper.GoInBattleBtn_Icon_img);
        // The battle button enters the adventure world through ExlporeUI.PressInMode, which during
        // the tutorial waits until the adventure top bar is fully shown.
        mapper.GoInBattleBtn_btn.onClick.AddListener(ExlporeUI.GetInstance().PressInMode);
        // The page order is actor info, buildings, actors, store, technology; every page then
        // starts hidden.
        infor.pageBoxs.AddRange(new[] { infor.actorInforList.transform, infor.buildingList.transform, infor.actorList.transform, infor.storeList.transform, infor.technologyTable.transform });
        foreach (Transform page in infor.pageBoxs) page.gameObject.SetActive(false);
        Scroll(infor.actorList.scrollRect, infor.actorList.tranContent, infor.actorList.OnValueChange);
        Scroll(infor.buildingList.scrollRect, infor.buildingList.tranContent, infor.buildingList.OnValueChange);
        AdventureBattleController battle = UnityEngine.Object.FindObjectOfType<AdventureBattleController>();
        // Index 0 is white, followed by three darker blues.
        battle.colorBGs.AddRange(new[] { Color.white, new Color(0.4f, 0.75f, 0.95f), new Color(0.3f, 0.55f, 0.75f), new Color(0.25f, 0.2f, 0.3f) });
        for (int i = 0; i < 9; i++)
        {
            battle.floorBoxs.Add(Child<AdventureFloorBox>(battle.tranFloorLayer, "AdventureFloorBox" + i));
            // The nine boxes form a 3×3 grid with row i/3 and column i%3. The order is
            // (row+col+1)*10, so box 0 gets 10, box 8 gets 50, and boxes 2, 4 and 6 all get 30.
            battle.floorBoxs[i].orderLayer = (i / 3 + i % 3 + 1) * 10;
        }
        // The placeholder boxes are destroyed and replaced by grid boxes 2, 4 and 6, which share
        // order 30.
        foreach (AdventureFloorBox placeholder in new[] { battle.enemyFloorBox, battle.centerFloorBox, battle.selfFloorBox }) UnityEngine.Object.Destroy(placeholder.gameObject);
        battle.enemyFloorBox = battle.floorBoxs[2];
        battle.centerFloorBox = battle.floorBoxs[4];
        battle.selfFloorBox = battle.floorBoxs[6];
        AdventureInforBox2DUI advInfor = UnityEngine.Object.FindObjectOfType<AdventureInforBox2DUI>();
        AdventureEndGame2DUI advEnd = UnityEngine.Object.FindObjectOfType<AdventureEndGame2DUI>();
        for (int i = 0; i < 3; i++)
        {
            advInfor.inforList.Add(Child<AdventureInforRowObj>(advInfor.scrollRect.transform, "inforRow" + i));
            // Each of the three info rows gets three stars named imgStar0 to imgStar2; the top
            // info and the end screen get three stars each.
            for (int j = 0; j < 3; j++) advInfor.inforList[i].imgStars.Add(Child<UnityEngine.UI.Image>(advInfor.inforList[i].transform, "imgStar" + j));
            advInfor.imgStars.Add(Child<UnityEngine.UI.Image>(advInfor.rectTranTopInfor, "imgStar" + i));
            advEnd.imgStars.Add(Child<UnityEngine.UI.Image>(advEnd.tranChild, "imgStar" + i));
        }
        Adventure2DUI adventure = Adventure2DUI.Instance();
        AdventureGamePlay2DUI play = adventure.advGamePlay;
        Under(play.tranBattleRoom, play.txtRoundTitle, play.txtRound, play.txtScore, play.imgSelfItem, play.imgEnemyItem);
        play.tranBattleRoom.gameObject.SetActive(false);
        foreach (Transform root in new Transform[] { advInfor.rectTranSelf, adventure.adventureGetedItemBox.tranSelf, advEnd.tranSelf, play.tranSelf }) Panel(root);
        adventure.advTopButtonList.transform.SetParent(adventure.adventureUIAnim.canvasTopBar.transform, false);
        adventure.adventureUIAnim.canvasTopBar.gameObject.SetActive(false);
        MissionRequireListBox2DUI require = UnityEngine.Object.FindObjectOfType<MissionRequireListBox2DUI>();
        for (int i = 0; i < 9; i++)
        {
            // Nine new tiles with boxID 0 to 8, in list order.
            MissionRequireBoxObj tile = Child<MissionRequireBoxObj>(require.tranRequireTable, "MissionRequireBoxObj" + i);
            tile.boxID = i;
            // For both the success and fail sprites, index 0 is the box and index 1 the bar.
            tile.sprSuccess = new[] { new Sprite { name = "RequireBox_Success" }, new Sprite { name = "RequireBar_Success" } };
            tile.sprFail = new[] { new Sprite { name = "RequireBox_Fail" }, new Sprite { name = "RequireBar_Fail" } };
            // j moves on only past tranChild and tranNull, because moving a child out shifts the
            // rest down. For children [tranChild, a, tranNull, txtEmpty], a goes under tranChild,
            // tranNull stays, and txtEmpty goes under tranNull; each pass moves a child or
            // advances j, so the loop ends.
            for (int j = 0; j < tile.transform.childCount;)
            {
                Transform part = tile.transform.GetChild(j);
                if (part == tile.tranChild || part == tile.tranNull) j++;
                else part.SetParent(part == tile.txtEmpty.transform ? tile.tranNull : tile.tranChild, false);
            }
            require.missionRequireBoxObjs.Add(tile);
        }
        Under(require.tranRightArea, require.inHouseBox, require.txtName, require.btnSearch, require.btnLockMask, require.btnSubmit, require.btnChange);
        Under(require.btnSubmit, require.txtSubmit, require.animBtnSubmit);
        Under(require.btnChange, require.imgChange, require.txtChangel, require.txtChangeVal, require.animBtnChange);
        Under(require.tranCompletedALL, require.txtCompletedALL);
    }

    // Puts the other parts of a panel under its root, hidden as the scene was saved.
    private static void Panel(Transform root)
    {
        // The index moves on only past root, since each moved part leaves the parent's children
        // and shifts the rest down. Every other child of root's parent ends up under root, so root
        // needs a parent.
        for (int i = 0; i < root.parent.childCount;)
        {
            Transform part = root.parent.GetChild(i);
            if (part == root) i++;
            else part.SetParent(root, false);
        }
        // Hidden only after all parts are inside it.
        root.gameObject.SetActive(false);
    }

    // Puts a group's parts under it, as the scene held them.
    private static void Under(Component group, params Component[] parts)
    {
        // With false, each part keeps its local position, rotation and scale under the group;
        // parts are moved in argument order.
        foreach (Component part in parts) part.transform.SetParent(group.transform, false);
    }

    // A scroll view's content under it, and the handler that the scene gave its value change.
    private static void Scroll(UnityEngine.UI.ScrollRect scrollRect, RectTransform content, UnityEngine.Events.UnityAction onValueChange)
    {
        content.SetParent(scrollRect.transform, false);
        scrollRect.content = content;
        // The scroll position passed by onValueChanged is dropped, because the handler takes no
        // arguments.
        scrollRect.onValueChanged.AddListener(value => onValueChange());
    }

    /// <summary>
    /// Every call creates a new GameObject with this name under parent, even when a child of that
    /// name already exists, and returns the added component.
    /// </summary>
    private static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        return gameObject.AddComponent<T>();
    }
}
