using System.Collections;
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
        TutorNext(() => AdventureBattleController.Instance().GetRound() > round || play.gameOver);
    }

    // The rest of the battle, won by the player.
    public void StartGameII()
    {
        Adventure2DUI.Instance().GetAdventureGamePlay().PlayRound(1, true);
        TutorNext(() => Adventure2DUI.Instance().GetAdventureEndGameBox().tranSelf.gameObject.activeSelf);
    }

    public void PressFinishBattle()
    {
        Adventure2DUI.Instance().GetAdventureEndGameBox().Finish();
    }

    // While the tutorial runs, it goes on to its next step once the action has finished.
    private void TutorNext(System.Func<bool> _done)
    {
        if (MelsatixTutorScript.GetInstance().gameObject.activeSelf)
        {
            StartCoroutine(IEnumTutorNext(_done));
        }
    }

    IEnumerator IEnumTutorNext(System.Func<bool> _done)
    {
        do
        {
            yield return null;
        } while (!_done());
        MelsatixTutorScript.GetInstance().PressNext();
    }
}
