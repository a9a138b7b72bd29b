/*
 * When a battle ends, ShowEndGame works out the stars, saves the adventure result, hands out
 * rewards for newly reached stars, and opens the panel with a short scale pop. OK closes it and
 * switches to the adventure world. Both hiding the panel and each new show clear the reward rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// View: the end of a battle. Stars by the player's score (Win1/Win2/Win3), each star's reward the first time it is reached.
public class AdventureEndGame2DUI : MonoBehaviour {

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranRewardLayer;

    [Header("UI")]
    public MainFont txtTitle;
    public MainFont txtScore;
    public Button btnOK;
    public MainFont txtOK;

    [Header("Star")]
    public List<Image> imgStars;

    [Header("RowObj")]
    public GameObject rowObj;

    [Header("State")]
    public int star;
    public List<ResTypeAndValueRowObj> rewardObjs;

    public void Init() {
        txtOK.SetText(GameText.getInstance().GetButton(11));
    }

    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnOK) {
            SoundController.Instance().PlayButtonSound();
            Finish();
        }
    }

    public void ShowEndGame() {
        CleanReward();

        AdventureBattleController battle = AdventureBattleController.Instance();
        int adventureID = battle.GetAdventureID();
        // Any outcome other than LOSE counts as a win.
        bool win = battle.GetRevertType() != AdventureBattleController.RevertType.LOSE;

        star = 0;
        // Win1 to Win3 are read as consecutive enum values, and a loss leaves 0 stars. Example:
        // thresholds 100, 200 and 300 with a score of 250 give 2 stars. When more than one
        // threshold is met, the last one met sets the count.
        for (int i = 0; win && i < 3; i++) {
            if (battle.GetSelfScore() >= GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win1 + i)) {
                star = i + 1;
            }
        }

        // Read before UpdateAdventure so the previous best is still known.
        int prevStar = (int)StaticHelper.GetAdventure(adventureID).getStar();
        StaticHelper.UpdateAdventure(adventureID, win, star);

        // Only stars above the previous best pay out: a previous 1 and a new 3 give the rewards
        // for stars 2 and 3, and a new count at or below the previous gives none. Type and count
        // entries alternate in the enum, hence the step of i * 2.
        for (int i = prevStar; i < star; i++) {
            int resType = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType1 + i * 2);
            int resCount = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount1 + i * 2);
            AddReward(resType, resCount);
            MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, resCount, tranRewardLayer, null, true);
        }
        // The profile is saved once, after all rewards are handed out.
        StaticHelper.SaveUserProfile_Locally(true);

        txtTitle.SetText(GameText.getInstance().GetOther(win ? 51 : 52));
        txtScore.SetText(string.Format("{0} : {1}", battle.GetSelfScore(), battle.GetEnemyScore()));
        for (int i = 0; i < imgStars.Count; i++) {
            // Shows only the first star images.
            imgStars[i].gameObject.SetActive(star > i);
        }

        tranSelf.gameObject.SetActive(true);
        SoundController.Instance().PlaySoundWithClip(win ? SoundController.ClipIndex.OpenTreasure : SoundController.ClipIndex.Error);
        PlayShowAnimation();
    }

    // Closes the box and goes back to the adventure map.
    public void Finish() {
        Hold();
        GameController.Instance().SetWorldArea(GameController.WorldArea.AdventureWorld);
    }

    private void Hold() {
        tranSelf.gameObject.SetActive(false);
        CleanReward();
    }

    private void AddReward(int _resType, int _count) {
        ResTypeAndValueRowObj row = ResTypeAndValueRowObj.AddRow(rowObj, tranRewardLayer, rewardObjs, _resType);
        row.Init(_resType, _count);
        row.PlayInitAnim();
    }

    private void CleanReward() {
        rewardObjs = ResTypeAndValueRowObj.CleanRows(rewardObjs);
    }

    private void PlayShowAnimation() {
        // Cancelling first lets a repeated show restart the pop from 0.9.
        LeanTween.cancel(tranChild.gameObject);

        tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // Scales from 0.9 to 1.1 in 0.1 s, then back to 1 in another 0.1 s.
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
            LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
        });
    }
}
