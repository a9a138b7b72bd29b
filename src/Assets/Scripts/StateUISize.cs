/*
 * Scales the tranOther markers with camera zoom: each frame their x and y scale is the camera's
 * orthographic percent clamped to 0.5–2, so a percent of 3 gives scale 2. ShowStateUI toggles
 * tranState and tranSgin together.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateUISize : MonoBehaviour {
    #region PARAMETER
    public Transform tranState;
    public Transform tranSgin;

    public List<Transform> tranOther;
    
    private CameraMove targetCamera;

    #endregion

    #region FRAMEWORK
    // Use this for initialization
	void Start () {
        targetCamera = CameraMove.Instance();
    }

    void Update () {
        // Does nothing when no CameraMove instance existed at Start, since the camera is fetched
        // only once.
        if(targetCamera)
        {
            float value = Mathf.Clamp( targetCamera.GetOrthographicPercent() , 0.5f , 2);

            if(tranOther != null)
            {
                for(int i = 0 ; i < tranOther.Count ; i++)
                {
                    tranOther[i].localScale = new Vector3(value, value, 1);
                }
            }
        }
    }
    #endregion

    #region ENDER
    public void ShowStateUI(bool _show)
    {
        tranState.gameObject.SetActive(_show);
        tranSgin.gameObject.SetActive(_show);
    }
    #endregion
}
