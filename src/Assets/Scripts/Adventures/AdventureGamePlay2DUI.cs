/*
 * Runs the adventure battle screen. Each arms button spends one item against a random enemy pick,
 * and a coroutine plays the round, scores it through AdventureBattleController and ends the game.
 * Fight checks CanFight, spends the item, works out the result and hands it to PlayRound, which
 * starts IEnumFight. While a round runs, ienumFight stays set, so CanFight turns away more clicks.
 * gameOver blocks new rounds and Back once the battle ends, and ShowBattleRoomUI resets both
 * before a new battle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// View: the adventure's play UI, the arms bar and the battle room. Each round the player spends one arms item,
// the enemy picks one: shield beats sword, armor beats shield, arrow beats armor, sword beats arrow, others draw.
public class AdventureGamePlay2DUI : MonoBehaviour {

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranBattleRoom;

    [Header("ItemBar")]
    public MainFont txtSword;
    public MainFont txtShield;
    public MainFont txtArmor;
    public MainFont txtArrow;

    [Header("Button")]
    public Button btnBack;
    public Button btnSword;
    public Button btnShield;
    public Button btnArmor;
    public Button btnArrow;

    [Header("BattleRoom")]
    public MainFont txtRoundTitle;
    public MainFont txtRound;
    public MainFont txtScore;
    public Image imgSelfItem;
    public Image imgEnemyItem;

    [Header("Setting")]
    public float roundTime = 0.5f;

    [Header("State")]
    public bool gameOver;

    /// <summary>
    /// The running round coroutine, or null when none runs. It is kept so StopFight can stop that
    /// exact coroutine and CanFight can refuse to start a second one.
    /// </summary>
    IEnumerator ienumFight;

    public void Init() {
        txtRoundTitle.SetText(GameText.getInstance().GetOther(53));
    }

    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if (_btn == btnBack) {
            Back();
        } else if (_btn == btnSword) {
            Fight(Item.ItemType._ARMS_SWORD_25);
        } else if (_btn == btnShield) {
            Fight(Item.ItemType._ARMS_SHIELD_26);
        } else if (_btn == btnArmor) {
            Fight(Item.ItemType._ARMS_ARMOR_27);
        } else if (_btn == btnArrow) {
            Fight(Item.ItemType._ARMS_ARROW_28);
        }
    }

    public void Show(bool _show) {
        tranSelf.gameObject.SetActive(_show);
        if (_show) {
            UpdateItemBar();
        }
    }

    public void ShowBattleRoomUI(bool _show) {
        // Any running round is stopped first, both when the room opens and when it closes, so a
        // round cannot finish into a closed or fresh battle.
        StopFight();
        tranBattleRoom.gameObject.SetActive(_show);
        if (_show) {
            // gameOver is reset and both item images are hidden, so a new battle starts with no
            // picks shown.
            gameOver = false;
            imgSelfItem.gameObject.SetActive(false);
            imgEnemyItem.gameObject.SetActive(false);
            UpdateBattleValue();
        }
    }

    public void UpdateItemBar() {
        txtSword.SetText(string.Format("x{0}", StaticHelper.GetUserItem(Item.ItemType._ARMS_SWORD_25)));
        txtShield.SetText(string.Format("x{0}", StaticHelper.GetUserItem(Item.ItemType._ARMS_SHIELD_26)));
        txtArmor.SetText(string.Format("x{0}", StaticHelper.GetUserItem(Item.ItemType._ARMS_ARMOR_27)));
        txtArrow.SetText(string.Format("x{0}", StaticHelper.GetUserItem(Item.ItemType._ARMS_ARROW_28)));
    }

    private void UpdateBattleValue() {
        AdventureBattleController battle = AdventureBattleController.Instance();
        int maxRound = GetMaxRound();
        // Mathf.Min caps the shown round. NextRound can push the round one past the last, e.g. to
        // 6 with 5 rounds, and that then shows as 5/5.
        txtRound.SetText(string.Format("{0}/{1}", Mathf.Min(battle.GetRound(), maxRound), maxRound));
        txtScore.SetText(string.Format("{0} : {1}", battle.GetSelfScore(), battle.GetEnemyScore()));
    }

    // In the battle room the player gives up, on the map goes home.
    private void Back() {
        if (!tranBattleRoom.gameObject.activeSelf) {
            GameController.Instance().SetWorldArea(GameController.WorldArea.MainWorld);
        } else if (ienumFight == null && !gameOver) {
            AdventureBattleController.Instance().SetGameLose();
            EndGame();
        }
    }

    private bool Fight(Item.ItemType _item) {
        // This is checked before spending, so a click during a running round or after the end
        // costs no item.
        if (!CanFight()) {
            return false;
        }

        // The item is spent before the round is played. When the spend fails, a message box is
        // shown and nothing else changes.
        if (!StaticHelper.UserProfileValue_UseItem((int)_item, 1)) {
            MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
            return false;
        }
        UpdateItemBar();

        // self is the item's offset from the sword, and enemy is a random offset from 0 to 3,
        // since Random.Range with ints excludes the upper bound. ShowItem turns each offset back
        // into an item type by the same offset.
        int self = (int)_item - (int)Item.ItemType._ARMS_SWORD_25;
        int enemy = Random.Range(0, 4);
        // diff is self minus enemy, wrapped into 0..3: 1 wins, 3 loses, and 0 or 2 draw. For
        // example, 1 against 0 gives 1, a win; 0 against 3 gives (0-3+4)%4 = 1, also a win; 0
        // against 1 gives 3, a loss.
        int diff = (self - enemy + 4) % 4;
        ShowItem(imgSelfItem, self);
        ShowItem(imgEnemyItem, enemy);

        return PlayRound(diff == 1 ? 1 : (diff == 3 ? -1 : 0), false);
    }

    // _result: 1 the player wins the round, -1 the enemy, 0 draw; _toEnd: the same result until the battle ends.
    public bool PlayRound(int _result, bool _toEnd) {
        if (!CanFight()) {
            return false;
        }

        // ienumFight is set before StartCoroutine, so CanFight already fails while the first step
        // runs. When CanFight fails, the method returns false and plays no round.
        ienumFight = IEnumFight(_result, _toEnd);
        StartCoroutine(ienumFight);
        return true;
    }

    IEnumerator IEnumFight(int _result, bool _toEnd) {
        AdventureBattleController battle = AdventureBattleController.Instance();

        do {
            if (_result != 0) {
                // A draw plays no attack; otherwise a random actor of the winning side attacks
                // before the wait.
                battle.PlayActorAttackAnim(_result > 0 ? battle.GetRandomSelfActor() : battle.GetRandomEnemy());
            }

            yield return new WaitForSeconds(roundTime);

            if (_result != 0) {
                // The return of AddScore decides gameOver, so a score can end the battle before
                // the round limit.
                gameOver = battle.AddScore(_result > 0, 1);
            }

            // NextRound runs only when the score did not end the game. Once it returns more than
            // the round count, e.g. 6 with 5 rounds, the battle ends: reaching the Win1 score sets
            // a DRAW revert type, and anything below it counts as a loss.
            if (!gameOver && battle.NextRound() > GetMaxRound()) {
                gameOver = true;
                if (battle.GetSelfScore() >= GameData_AdventureBattleData.GetAdventureBattleValue(battle.GetAdventureID(), GameData_AdventureBattleData.AdventureBattleDataEnum.Win1)) {
                    battle.revertType = AdventureBattleController.RevertType.DRAW;
                } else {
                    battle.SetGameLose();
                }
            }

            UpdateBattleValue();
        } while (_toEnd && !gameOver);

        // This is cleared before the closing wait, but CanFight and Back still refuse during that
        // wait because gameOver is set.
        ienumFight = null;
        if (gameOver) {
            yield return new WaitForSeconds(roundTime);
            EndGame();
        }
    }

    private void StopFight() {
        if (ienumFight != null) {
            // StopCoroutine is given the stored IEnumerator, the same object that StartCoroutine
            // received.
            StopCoroutine(ienumFight);
            ienumFight = null;
        }
    }

    private void EndGame() {
        // This is set here as well because Back reaches EndGame without going through the
        // coroutine.
        gameOver = true;
        Adventure2DUI.Instance().GetAdventureEndGameBox().ShowEndGame();
    }

    private bool CanFight() {
        return tranBattleRoom.gameObject.activeSelf && ienumFight == null && !gameOver;
    }

    private void ShowItem(Image _img, int _arms) {
        _img.gameObject.SetActive(true);
        _img.sprite = IconLoader.GetItemIcon((Item.ItemType)((int)Item.ItemType._ARMS_SWORD_25 + _arms));
    }

    private int GetMaxRound() {
        return GameData_AdventureBattleData.GetAdventureBattleValue(AdventureBattleController.Instance().GetAdventureID(), GameData_AdventureBattleData.AdventureBattleDataEnum.Round);
    }
}
