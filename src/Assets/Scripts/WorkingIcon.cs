/*
 * Displays the icon for a building work type by setting sprWorking's sprite from
 * IconLoader.GetWorkingType.
 */
using UnityEngine;

public class WorkingIcon : MonoBehaviour {
    #region PARAMETER
    public SpriteRenderer sprWorking;
    #endregion

    #region FRAMEWORK
    // Use this for initialization
	void Start () {
		
	}
    #endregion

    #region RENDER
    public void SetWorkType(FloorBox.BuildingWorkType _workType)
    {
        sprWorking.sprite = IconLoader.GetWorkingType(_workType);
    }
    #endregion
}
