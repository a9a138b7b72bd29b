using UnityEngine;

// The title row of one island level in the technology table.
public class TechnologyLevelRowObj : MonoBehaviour {

	public MainFont txtLevel;

	public void Init(int _level) {
		txtLevel.SetText(string.Format("{0} {1}", GameText.getInstance().GetOther(3), _level));
	}
}
