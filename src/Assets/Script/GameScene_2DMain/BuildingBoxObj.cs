/*
 * Init sets the fixed parts, icon and name, from the floor box's building type. UpdateBox redraws
 * the level and work time and can be called again to refresh them. The state text is left empty
 * while the building is not working.
 */
using UnityEngine;
using UnityEngine.UI;

// One building in the building list: icon, name, level, work time left; pressing it moves the camera there.
public class BuildingBoxObj : MonoBehaviour {

	[Header("UI")]
	public Image imgBuilding;
	public MainFont txtName;
	public MainFont txtLevel;
	public MainFont txtState;
	public Button btnBox;

	[Header("State")]
	public FloorBox floorBox;

	public void ButtonClick(Button _btn) {
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBox) {
			SoundController.Instance().PlayButtonSound();
			MainGame2DUI.Instance().HoldMainInforBox();
			CameraMove.Instance().SetMoveToBuilding(floorBox);
		}
	}

	public void Init(FloorBox _floorBox) {
		floorBox = _floorBox;
		imgBuilding.sprite = IconLoader.GetBuildingIcon(floorBox.GetBuildingType());
		txtName.SetText(GameText.getInstance().GetStringNewLineFormat_NULL(GameText.getInstance().GetBuilding((int)floorBox.GetBuildingType())));
		UpdateBox();
	}

	public void UpdateBox() {
		// The level label and number are joined without a space.
		txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), floorBox.GetLevel()));

		if(floorBox.IsWorking()) {
			txtState.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(floorBox.GetEndWorkTime(), true)));
		}else {
			txtState.SetText(string.Empty);
		}
	}
}
