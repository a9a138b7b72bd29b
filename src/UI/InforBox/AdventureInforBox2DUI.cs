/*
 * Runs the pop-up info box for an adventure floor box. InitInfor reads the floor type and
 * adventure index from the floor-box table, then fills the icon, the text, the star display and
 * three reward rows from the battle table. Show activates the box, moves it next to the selected
 * floor box's sit point in canvas coordinates and plays a staged entrance. The Play button checks
 * the player's total arms items against the Win3 value, and only on success switches to the battle
 * room and hides the box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdventureInforBox2DUI : MonoBehaviour {

    public CanvasScaler canvasScaler;
    public RectTransform rectTranSelf;
    public RectTransform rectTranChlid;
    public RectTransform rectTranTop;
    public RectTransform rectTranTopInfor;
    public CanvasGroup canvasSelf;
    public CanvasGroup canvasTop;

    [Header("UI")]
    public Image imgFloorBox;
    public MainFont txtInfor;
    public Button btnPlay;
    public MainFont txtBtnPlay;

    [Header("Star")]
    public List<Image> imgStars;

    [Header("RevertList")]
    public ScrollRect scrollRect;
    /// <summary>
    /// Reward rows for 3, 2 and 1 stars at indices 0, 1 and 2; InitInfor needs at least three
    /// entries.
    /// </summary>
    public List<AdventureInforRowObj> inforList;

    /// <summary>
    /// Kept so GoToBattle can pass the floor box's ID.
    /// </summary>
    public FloorBox floorBox;
    public Floor.FloorType floorType;
    [Header("State")]
    public int adventureID = -1;

    // Use this for initialization
    void Start() {

    }

    public void Init() {
        txtBtnPlay.SetText(GameText.getInstance().GetButton(51));
    }

    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnPlay) {
            // The box is hidden only when the battle actually starts; on failure it stays open
            // behind the tip.
            if (StartGame()) {
                Hold();
            }
        }
    }

    

    public void InitInfor(FloorBox _floorBox) {
        floorBox = _floorBox;
        floorType = (Floor.FloorType)GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_floorBox.GetID(), GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.Floor);
        adventureID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_floorBox.GetID(), GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex);
        // 1 is the top of a vertical scroll, so each new floor box opens scrolled to the top.
        scrollRect.verticalNormalizedPosition = 1f;
        imgFloorBox.sprite = IconLoader.GetFloorIcon(floorType);
        string infor = string.Format(GameText.getInstance().GetMessage(33), GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3), GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Round));
        infor = GameText.getInstance().GetStringNewLineFormat(infor);
        txtInfor.SetText(infor);

        int star = (int)StaticHelper.GetAdventure(adventureID).getStar();
        SetStar(star);

        // Each row is marked achieved when the saved stars reach its threshold, e.g. 2 stars marks
        // the 2- and 1-star rows but not the 3-star row.
        inforList[0].Init(3, GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3), GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType3),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount3), star >= 3);

        inforList[1].Init(2, GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win2), GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType2),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount2), star >= 2);

        inforList[2].Init(1, GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win1), GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType1),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount1), star >= 1);
    }

    public void Show(bool _show) {
        rectTranSelf.gameObject.SetActive(_show);
        if (_show) {
            UpdatePosition();
            PlayShowAnimation();
        }
    }

    public void Hold() {
        if (IsShowBox()) {
            Show(false);
        }
    }

    public void UpdatePosition() {
        // Maps the selected floor box's sit point to canvas space centred on zero, e.g. reference
        // width 1000, screen width 2000, screen x 1500 gives 1500/2000*1000-500 = 250.
        Vector3 posCameraToScreen = Camera.main.WorldToScreenPoint(GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position);
        float xFloat = posCameraToScreen.x / Screen.width * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
        float yFloat = posCameraToScreen.y / Screen.height * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;

        // Vector3 is a value type, so posFrom keeps the unshifted point and the box slides out
        // from the floor box itself.
        Vector3 posFrom = new Vector3(xFloat, yFloat, 0); ;
        // Shifts the box 400 toward the other side of the floor box, then clamps it to ±400, so x
        // = 250 becomes -150.
        if (xFloat >= 0) {
            xFloat -= 400;
        } else {
            xFloat += 400;
        }

        if (xFloat > 400) {
            xFloat = 400;
        } else if (xFloat < -400) {
            xFloat = -400;
        }

        // y is moved 100 toward the centre, then held within -50..-10, e.g. 200 → 100 → -10 and
        // -300 → -200 → -50.
        if (yFloat > 0) {
            yFloat -= 100;
        } else {
            yFloat += 100;
        }

        if (yFloat > -10) {
            yFloat = -10;
        } else if (yFloat < -50) {
            yFloat = -50;
        }

        Vector3 posTo = new Vector3(xFloat, yFloat, 0);
        PlayBGBoxAnimation(posFrom, posTo);
    }

    public bool StartGame() {
        if (adventureID != -1) {
            int winConditionCount = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3);
            // The requirement is Win3, the 3-star value, checked against the combined count of all
            // four arms item types.
            if (ItemMoreThat(winConditionCount)) {
                GoToBattle();
                return true;
            } else {
                // A null first argument is passed to the tip box; the message is filled with the
                // required count.
                MainGame2DUI.Instance().AddTilpBox(null, string.Format(GameText.getInstance().GetMessage(35), winConditionCount));
            }
        }

        return false;
    }

    public void GoToBattle() {
        // The world area is switched to the battle room before the battle controller starts with
        // this box's floor, adventure and actor data.
        GameController.Instance().SetWorldArea(GameController.WorldArea.BattleRoom);
        int actorID = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.ActorID);
        int winConditionCount = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3);
        AdventureBattleController.Instance().StartGame(floorBox.GetID(), adventureID, floorType, (GameData_Actor.ActorType)actorID, winConditionCount);
    }

    public void SetStar(int _star) {
        for (int i = 0; i < imgStars.Count; i++) {
            // Image i is shown when _star > i, e.g. 2 lights indices 0 and 1. Zero or less shows
            // none, and values past the list length show all.
            imgStars[i].gameObject.SetActive(_star > i);
        }
    }

    public void Test_SetRandomStar() {
        // The int overload's upper bound is exclusive, so this gives 0 to 3.
        SetStar(Random.Range(0, 4));
    }

    [ContextMenu("SetStar0")]
    public void SetStar0() {
        SetStar(0);
    }
    [ContextMenu("SetStar1")]
    public void SetStar1() {
        SetStar(1);
    }
    [ContextMenu("SetStar2")]
    public void SetStar2() {
        SetStar(2);
    }
    [ContextMenu("SetStar3")]
    public void SetStar3() {
        SetStar(3);
    }

    // ---------------------- BoxAnimation --------------------------

    public void PlayBGBoxAnimation(Vector3 _from, Vector3 _to) {
        LeanTween.pause(rectTranSelf.gameObject);
        LeanTween.cancel(rectTranSelf.gameObject);

        // Snaps to the start point, then tweens x and y separately over the same 0.2s.
        rectTranSelf.anchoredPosition3D = _from;
        LeanTween.moveX(rectTranSelf, _to.x, 0.2f);
        LeanTween.moveY(rectTranSelf, _to.y, 0.2f);
    }

    public void BGBoxMoveTopPoint(float _val) {
        rectTranTop.anchoredPosition3D = new Vector3(0, _val, 0);
    }

    public void PlayShowAnimation() {
        // Tweens still running on all three animated objects are cancelled so a quick re-show
        // restarts cleanly.
        LeanTween.pause(rectTranChlid.gameObject);
        LeanTween.cancel(rectTranChlid.gameObject);
        LeanTween.pause(rectTranTop.gameObject);
        LeanTween.cancel(rectTranTop.gameObject);
        LeanTween.pause(rectTranTopInfor.gameObject);
        LeanTween.cancel(rectTranTopInfor.gameObject);

        ScaleBGValue(0f);
        LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 0.2f, 1.1f, 0.2f).setOnComplete(() => {
            LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 1.1f, 0.9f, 0.1f).setOnComplete(() => {
                LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 0.9f, 1f, 0.1f).setOnComplete(() => {
                    rectTranChlid.localScale = Vector3.one;
                });
            });
        });

        // Alpha is set to 0 before the tween reads canvasSelf.alpha, so the fade always starts
        // from 0.
        DisplayValue(0);
        LeanTween.value(canvasSelf.gameObject, DisplayValue, canvasSelf.alpha, 1f, 0.2f).setOnComplete(() => {
            canvasSelf.alpha = 1f;
        });

        // The top bar starts at 300 and the info at scale 0, so the info stays hidden until the
        // bar settles at 125 after 0.4s. It then pops 0→1.1→1.
        MoveTopBar(300f);
        ScaleInforValue(0f);
        LeanTween.value(rectTranTop.gameObject, MoveTopBar, 300f, 125f, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
            rectTranTop.anchoredPosition3D = new Vector3(0, 125);
            LeanTween.value(rectTranTopInfor.gameObject, ScaleInforValue, 0.0f, 1.1f, 0.2f).setOnComplete(() => {
                LeanTween.value(rectTranTopInfor.gameObject, ScaleInforValue, 1.1f, 1f, 0.1f).setOnComplete(() => {
                    rectTranTopInfor.localScale = Vector3.one;
                });
            });
        });
    }

    public void MoveTopBar(float _val) {
        rectTranTop.anchoredPosition3D = new Vector3(0, _val, 0);
    }

    public void DisplayValue(float _val) {
        canvasSelf.alpha = _val;
    }

    public void ScaleBGValue(float _val) {
        rectTranChlid.localScale = new Vector3(_val, _val, _val);
    }

    public void ScaleInforValue(float _val) {
        rectTranTopInfor.localScale = new Vector3(_val, _val, _val);
    }

    public bool ItemMoreThat(int _count) {
        // Summed as long so the total of four counts is compared in full against the int
        // requirement.
        long count = StaticHelper.GetUserItem(Item.ItemType._ARMS_ARROW_28) + StaticHelper.GetUserItem(Item.ItemType._ARMS_SWORD_25) + StaticHelper.GetUserItem(Item.ItemType._ARMS_SHIELD_26) + StaticHelper.GetUserItem(Item.ItemType._ARMS_ARMOR_27);
        return count >= _count;
    }

    public int GetAdventureID() {
        return adventureID;
    }

    public bool IsShowBox() {
        // activeSelf reads only this object's own flag, so the box counts as shown even when a
        // parent is inactive.
        return rectTranSelf.gameObject.activeSelf;
    }
}
