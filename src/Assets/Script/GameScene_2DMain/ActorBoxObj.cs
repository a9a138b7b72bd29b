/*
 * Init stores the actor and UpdateBox redraws the row from it, so the list owner calls UpdateBox
 * again to refresh the time text. A working actor shows the working picture and its time left; an
 * idle one shows the idle picture and its total worked time.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

// One villager in the actor list: picture, work time left (or total worked time); pressing it shows where the villager is.
public class ActorBoxObj : MonoBehaviour {

	[Header("UI")]
	public Image imgActor;
	public MainFont txtState;
	public Button btnBox;

	[Header("State")]
	public ActorObject actor;

	public void ButtonClick(Button _btn) {
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBox) {
			SoundController.Instance().PlayButtonSound();
			MainGame2DUI.Instance().HoldMainInforBox();

			// The main info box closes either way, but the camera moves only when the actor's
			// mover is on a floor box.
			FloorBox floorBox = actor.GetMover().GetCurrFloorBox();
			if(floorBox != null) {
				CameraMove.Instance().SetMoveToBuilding(floorBox);
			}
		}
	}

	public void Init(ActorObject _actor) {
		actor = _actor;
		UpdateBox();
	}

	public void UpdateBox() {
		bool working = actor.IsWorking();
		imgActor.sprite = IconLoader.GetActorImage(working ? ActorSpriteAnimation.ActionType.WORK_IN_BUILDING : ActorSpriteAnimation.ActionType.IDLE, actor.modeID);

		if(working) {
			txtState.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(actor.GetEndWorkTime(), true)));
		}else {
			txtState.SetText(FormatUtils.TimeInMinHour(actor.GetTotalWorkedTime()));
		}
	}
}
