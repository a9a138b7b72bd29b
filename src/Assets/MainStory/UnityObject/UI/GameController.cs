/*
 * Scene-wide singleton that loads the game and switches between world areas. Start gathers the
 * other controllers through their Instance() accessors and calls Init. Init shows the loading mask
 * and launches the IEnumInit coroutine, which builds the floor and polls until creation ends or
 * about a minute passes. It then creates actors, reveals the main UI, saves the profile and may
 * start the tutorial or the gift box. SetWorldArea toggles which floors, UI panels and camera
 * setup are active. The stored worldArea also decides how floors, actors and layer values are
 * handled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
    /// <summary>
    /// These references are reassigned in Start from each controller's own Instance(), so values
    /// set in the Inspector are replaced.
    /// </summary>
    [Header("Controller")]
    public FloorController floorController;             //Main World Floor
    public AdventureFloorController advFloorController; //Adventure Floor
    public AdventureBattleController advBattleController; //Adventure BattleRoom
    public ActorController actorController;
    public WorkerController workController;
    public MainGame2DUI mainGame2DUI;
    //
    public MissionListController missionListController;
    public TutorialController tutorialController;
    //

    //
    [Header("Setting")]
    public WorldArea worldArea;
    /// <summary>
    /// When false, IEnumInit skips the tutorial, the first gift box and the version check entirely.
    /// </summary>
    public bool PlayTutorial = true;
    //

    public static GameController gameController = null;     //Static instance of GameControl which allows it to be accessed by any other script.
    /// <summary>
    /// The first instance becomes the shared one and persists across scene loads. Any later copy
    /// destroys its whole GameObject, not just this component.
    /// </summary>
    void Awake(){
        if (gameController == null){ //Check if instance already exists
            gameController = this;                          //if not, set gameController to this.
            DontDestroyOnLoad(this); //這個函式告知 Unity引擎在轉場景時不要銷毀 gameObject
        }else { //If gameController already exists and it's not this:
            Destroy(gameObject); //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameController.
        }
    }
    /// <summary>
    /// Returns the shared instance, or null until an Awake has registered one.
    /// </summary>
    public static GameController Instance(){
        if (gameController != null){
            return gameController;
        }
        return null;
    }

    // Use this for initialization
    void Start () {
        // Unity runs Awake for objects in the loaded scene before their Start, so this relies on
        // the other controllers having registered their singletons already.
        floorController = FloorController.Instance();
        advFloorController = AdventureFloorController.Instance();
        advBattleController = AdventureBattleController.Instance();
        actorController = ActorController.Instance();
        workController = WorkerController.Instance();
        mainGame2DUI = MainGame2DUI.Instance();
        missionListController = MissionListController.Instance();
        tutorialController = TutorialController.Instance();
        Init(false);
    }

    /// <summary>
    /// Clears existing actors before rerunning Init with the re-init flag. That flag adds a refresh
    /// of the main UI, the new-building icon and the resource listeners, and skips the gift box and
    /// version check.
    /// </summary>
    [ContextMenu("ReInit") ]
    public void ReInit(){
        actorController.ClearActor();
        Init(true);
    }
    /// <summary>
    /// Shows the loading message and mask and hides the main page before the coroutine starts. The
    /// mask stays up until IEnumInit has created the actors.
    /// </summary>
    [ContextMenu("Init") ]
    public void Init(bool _reInit = false){
        mainGame2DUI.SetLoadingBarMessage(GameText.getInstance().GetMessage(20));
        mainGame2DUI.ShowMainPageUI(false);
        mainGame2DUI.ShowMask(true);
        //如果是第一次載入遊戲會先設定建立帳號時間 , 每次登入天數切換成1
        if (StaticHelper.GetUserProfile().getUserCreateAccountTime() == 0)
        {
            // A creation time of 0 marks a profile that has never loaded. Both the creation time
            // and the last-login time are then stamped with the current time before loading
            // continues.
            StaticHelper.GetUserProfile().setUserCreateAccountTime(MonkeyTimer.GetTimeYMDHMSLong());
            StaticHelper.GetUserProfile().setUserLastLoginDays(MonkeyTimer.GetTimeYMDHMSLong());
        }
        // Loading continues as a coroutine, so Init returns at once and callers must not expect
        // actors or UI to be ready.
        StartCoroutine(IEnumInit(_reInit));
    }
    IEnumerator IEnumInit(bool _reInit){
        SoundController.Instance().PlayBGMusicWithClip(SoundController.BGClipIndex.Music_Tower_CoreBGM);
        //Wait init floor ~~~~
            InitFloorBox();
        //
        int iLoop = 0;
        // Checks once per second whether the floor is still being created. On a timeout the
        // checked values run from 0 to 60, and the break leaves iLoop at 61. The later iLoop < 60
        // test then sends the run to the error branch with no actors and the mask still shown.
        for (;;) {
            yield return new WaitForSeconds(1);
            if(floorController.IsCreating() == false ){ break; }
            if(iLoop++>=60){ Debug.Log("<color=red>Init FloorBox TimeOut!!!</color>"); break; }
        }
        //
        yield return new WaitForSeconds(0.25f);
        // Between two short pauses, the loading text moves to the next message and the mask's
        // cloud speed changes.
        mainGame2DUI.SetLoadingBarMessage(GameText.getInstance().GetMessage(21));
        mainGame2DUI.GetGameMask().SetCloudSpeed(8);
        yield return new WaitForSeconds(0.25f);
        //
            if (iLoop < 60)
            {
                //Init Actor
                InitActor();
                //
                yield return new WaitForSeconds(1f);
                mainGame2DUI.ShowMainPageUI(true);
                mainGame2DUI.ShowMask(false);
                //
                StaticHelper.SaveUserProfile_Locally(true);
                StaticHelper.SaveUserProfile_Locally_For_BackUp();
                //
                if (_reInit == true)
                {
                    mainGame2DUI.Init();
                    mainGame2DUI.UpdateNewBuildingIcon();
                    StaticHelper.CallUpdateResourceListeners();
                }
                //
                //----------------------------------------------------------------------------------
                //
                if (this.PlayTutorial)
                {
                    //Tutorial
                    if (tutorialController.StartTutorial(true) == false && _reInit == false)
                    {
                        // StartTutorial(true) is evaluated first, so it also runs on re-init. The
                        // gift box and version check follow only when it returns false on a normal
                        // start.
                        mainGame2DUI.GetGiftPackageBox().CallShowFirstGiftPackageBox();
                        
                        //20151119檢查版本號
                        if (SettingMapper.GetInstance() != null)
                        {
                            SettingMapper.GetInstance().VersionCheck();
                        }
                    }
                }
                //----------------------------------------------------------------------------------
                //
            }
            else
            {
                Debug.Log("ERROR START GAME!!!");
            }
        //
        yield return null;
    }



    //
    public void InitFloorBox(){
        // Only MainWorld and WarWorld start building floors. For other areas nothing is started,
        // and IEnumInit's poll depends only on IsCreating.
        switch(worldArea){
        case WorldArea.MainWorld:       floorController.InitFloorBox();     break;
        case WorldArea.WarWorld:        floorController.Test_InitWarFloorBox_IEnum();  break;
        default:break;
        }
    }
    public void InitActor()
    {
        // Mirrors InitFloorBox: the main and war areas get their own actor setup, and other areas
        // get none.
        switch (worldArea)
        {
        case WorldArea.MainWorld:
            actorController.InitActor();
            break;
        case WorldArea.WarWorld:
            actorController.InitWarActor();
                break;
        default:break;
        }
    }
	//
    public void SetWorldArea(WorldArea _world){
        // The area is stored first so that GetLayerValue, InitFloorBox and InitActor see it.
        // MainWorld shows the main floor and hides the adventure views. AdventureWorld does the
        // reverse and uses the camera's maximum size. BattleRoom hides the adventure floor, shows
        // the battle controller and locks the camera. These three cases each move the camera to
        // the origin and set a background colour index.
        worldArea = _world;
        switch(_world){
            case WorldArea.MainWorld:
                    //UI
                    Adventure2DUI.Instance().HoldALL();
                    MainGame2DUI.Instance().ShowMainPageDefaultButtonUI(true);
                    Adventure2DUI.Instance().ShowAdventureUI(false);
                    //
                    AdventureFloorController.Instance().Show(false , true);
                    FloorController.Instance().Show(true);
                    AdventureBattleController.Instance().Show(false);
                    //
                    CameraMove.Instance().SetLockCameraMove(false);
                    CameraMove.Instance().SetCameraPosition(Vector3.zero);
                    CameraMove.Instance().SetCameraSizeWithDefineOrthographicSize();
                    //
                    AdventureBattleController.Instance().SetBGColor(1);
                break;
            //
            case WorldArea.WarWorld:
                // WarWorld only records the area; apart from the range check below, no UI, floor
                // or camera change is made.
                break;
            //
            case WorldArea.AdventureWorld:
                    //UI
                    MainGame2DUI.Instance().HoldALL(false);
                    MainGame2DUI.Instance().ShowMainPageDefaultButtonUI(false);
                    Adventure2DUI.Instance().ShowAdventureUI(true);
                    Adventure2DUI.Instance().ShowBattleRoomUI(false);
                    //
                    FloorController.Instance().Show(false);
                    AdventureFloorController.Instance().Show(true , true);
                    AdventureBattleController.Instance().Show(false);
                    //
                    CameraMove.Instance().SetLockCameraMove(false);
                    CameraMove.Instance().SetCameraPosition(Vector3.zero);
                    CameraMove.Instance().SetCameraSizeWithMaxSize();
                    //
                    AdventureBattleController.Instance().SetBGColor(2);
                break;
            case WorldArea.BattleRoom:
                    //UI
                    AdventureFloorController.Instance().Show(false , false);
                    AdventureBattleController.Instance().Show(true);
                    //
                    CameraMove.Instance().SetLockCameraMove(true);
                    CameraMove.Instance().SetCameraPosition(Vector3.zero);
                    CameraMove.Instance().SetCameraSizeWithDefineOrthographicSize();
                    //
                    AdventureBattleController.Instance().SetBGColor(3);
                break;
            default:break;
        }
        //
        CameraMove.Instance().CheckPositionInRange();
        //
    }
    /// <summary>
    /// Turns the active floor controller's layer value into a zero-based one by subtracting one,
    /// clamped at 0, e.g. 3 gives 2 and 0 gives 0. WarWorld and BattleRoom always yield 0.
    /// </summary>
    public int GetLayerValue(){
        switch(worldArea){
            case WorldArea.MainWorld:   return Mathf.Max(0, FloorController.Instance().GetLayerValue() - 1);
            case WorldArea.WarWorld:                                                    break;
            case WorldArea.AdventureWorld:  return Mathf.Max(0, AdventureFloorController.Instance().GetLayerValue() - 1);
            default:break;
        }
        return 0;
    }
    //
    public enum WorldArea{
        /// <summary>
        /// Unity serializes worldArea by its underlying value, so reordering these members changes
        /// what existing scenes load.
        /// </summary>
        MainWorld,WarWorld,AdventureWorld,BattleRoom
    }
}
