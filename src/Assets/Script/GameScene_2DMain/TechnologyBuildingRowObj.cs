using UnityEngine;
using UnityEngine.UI;

// A building that an island level opens: icon, name, how many more; locked until the level is reached.
public class TechnologyBuildingRowObj : MonoBehaviour {

	[Header("UI")]
	public Image imgBuilding;
	public MainFont txtName;
	public MainFont txtCount;
	public Transform tranLock;
	public Transform tranNew;

	[Header("State")]
	public int buildingID = -1;

	public void Init(int _buildingID, bool _overLevel, int _count, bool _new) {
		buildingID = _buildingID;

		imgBuilding.sprite = IconLoader.GetBuildingIcon((Building.BuildingType)_buildingID);
		imgBuilding.color = _overLevel ? Color.white : Color.gray;
		txtName.SetText(GameText.getInstance().GetStringNewLineFormat_NULL(GameText.getInstance().GetBuilding(_buildingID)));
		txtCount.SetText(string.Format("x{0}", _count));

		tranLock.gameObject.SetActive(!_overLevel);
		tranNew.gameObject.SetActive(_new);
	}
}
