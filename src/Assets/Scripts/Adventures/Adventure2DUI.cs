/*
 * Keeps one persistent UI root for the adventure screens and routes show, hide and refresh calls
 * to its six panel components. Other code reaches it through the static field or Instance() and
 * calls Init once to initialise every assigned panel. After that it uses the Show and Hold
 * wrappers, which forward straight to the panel fields through their getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Adventure2DUI : MonoBehaviour {

    [Header("TopLeftButtonList")]
    public AdventureTopLeftButtonList advTopButtonList;

    [Header("FloorBoxInforBox")]
    public AdventureInforBox2DUI advInforBox;

    [Header("GamePlay")]
    public AdventureGamePlay2DUI advGamePlay;

    [Header("AdventureUIAnimation")]
    public AdventureUIAnimation adventureUIAnim;

    [Header("GetedItemBox")]
    public AdventureGetedItemBox2DUI adventureGetedItemBox;

    [Header("EndGameBox")]
    public AdventureEndGame2DUI adventureEndGameBox;

    public static Adventure2DUI adventure2DUI = null;

    /// <summary>
    /// The first instance claims the static field and survives scene loads. Any later copy destroys
    /// its whole GameObject, so the earlier instance is the one that stays.
    /// </summary>
    private void Awake() {
        if (adventure2DUI != null) {
            Destroy(transform.gameObject);
        }
        else {
            adventure2DUI = this;
            DontDestroyOnLoad(this);
        }
    }

    public static Adventure2DUI Instance() {
        return adventure2DUI;
    }

    // Use this for initialization
    void Start() {

    }

    #region Init

    /// <summary>
    /// Each panel is checked on its own. An unassigned field only logs a red console line, and the
    /// remaining panels still get their Init call.
    /// </summary>
    public void Init() {
        if (advTopButtonList == null) {
            Debug.Log("<color=red>Miss Init TopLeftButtonList!!!</color>");
        }
        else {
            advTopButtonList.Init();
        }

        if (advInforBox == null) {
            Debug.Log("<color=red>Miss Init AdvInforBox!!!</color>");
        }
        else {
            advInforBox.Init();
        }

        if (advGamePlay == null) {
            Debug.Log("<color=red>Miss Init AdvGamePlay!!!</color>");
        }
        else {
            advGamePlay.Init();
        }

        if (adventureUIAnim == null) {
            Debug.Log("<color=red>Miss Init AdventureUIAnimation!!!</color>");
        }
        else {
            adventureUIAnim.Init();
        }

        if (adventureGetedItemBox == null) {
            Debug.Log("<color=red>Miss Init AdventureGetedItemBox2DUI!!!</color>");
        }
        else {
            adventureGetedItemBox.Init();
        }

        if (adventureEndGameBox == null) {
            Debug.Log("<color=red>Miss Init EndGameBox!!!</color>");
        }
        else {
            adventureEndGameBox.Init();
        }
    }
    #endregion

    /// <summary>
    /// Showing plays the animation's Show and hiding calls its Hold. The gameplay panel and the top
    /// button list are then set to the same flag. The info box is not touched here; HoldALL covers
    /// it.
    /// </summary>
    public void ShowAdventureUI(bool _show) {
        if (_show) {
            adventureUIAnim.Show();
        }
        else {
            adventureUIAnim.Hold();
        }

        GetAdventureGamePlay().Show(_show);
        GetAdventureTopButtonList().Show(_show);
    }

    public void ShowGamePlay(bool _show) {
        GetAdventureGamePlay().Show(_show);
    }

    public void ShowBattleRoomUI(bool _show) {
        GetAdventureGamePlay().ShowBattleRoomUI(_show);
    }

    public void HoldALL() {
        HoldAdventureInforBox();
    }

    /// <summary>
    /// Fills the box from the given floor box before making it visible.
    /// </summary>
    public void ShowAdventureInforBox(FloorBox _floorBox) {
        GetAdventureInforBox().InitInfor(_floorBox);
        GetAdventureInforBox().Show(true);
    }

    public void HoldAdventureInforBox() {
        GetAdventureInforBox().Hold();
    }

    public void UpdateItemBar() {
        GetAdventureGamePlay().UpdateItemBar();
    }

    /// <summary>
    /// Runs Init on the item box before adding the list and showing it, on every call.
    /// </summary>
    public void ShowGetedItemBox(List<GetedItemData> _items) {
        adventureGetedItemBox.Init();
        adventureGetedItemBox.AddItem(_items, true);
        adventureGetedItemBox.Show(true);
    }

    #region Get and Set

    public AdventureTopLeftButtonList GetAdventureTopButtonList() {
        return advTopButtonList;
    }

    public AdventureInforBox2DUI GetAdventureInforBox() {
        return advInforBox;
    }

    public AdventureGamePlay2DUI GetAdventureGamePlay() {
        return advGamePlay;
    }

    public AdventureGetedItemBox2DUI GetAdventureGetedItemBox() {
        return adventureGetedItemBox;
    }

    public AdventureEndGame2DUI GetAdventureEndGameBox() {
        return adventureEndGameBox;
    }
    #endregion
}
