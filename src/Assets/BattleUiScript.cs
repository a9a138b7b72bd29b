using UnityEngine;

// The battle tutorial: plays the rounds of the battle room for the player and finishes the battle.
public class BattleUiScript : MonoBehaviour
{
    private static BattleUiScript instance;

    public static BattleUiScript GetInstance()
    {
        return BattleUiScript.instance;
    }

    private void Awake()
    {
        BattleUiScript.instance = this;
    }

    // The first round, won by the player.
    public void StartGame()
    {
        AdventureGamePlay2DUI play = Adventure2DUI.Instance().GetAdventureGamePlay();
        int round = AdventureBattleController.Instance().GetRound();
        play.PlayRound(1, false);
        ExlporeUI.GetInstance().TutorNext(() => AdventureBattleController.Instance().GetRound() > round || play.gameOver);
    }

    // The rest of the battle, won by the player.
    public void StartGameII()
    {
        Adventure2DUI.Instance().GetAdventureGamePlay().PlayRound(1, true);
        ExlporeUI.GetInstance().TutorNext(() => Adventure2DUI.Instance().GetAdventureEndGameBox().tranSelf.gameObject.activeSelf);
    }

    public void PressFinishBattle()
    {
        Adventure2DUI.Instance().GetAdventureEndGameBox().Finish();
    }
}
