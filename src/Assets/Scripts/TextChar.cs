/*
 * Represents one character placed by CurverFont. SetText writes the same string to every MainFont
 * in texts, and the position and rotation setters move and tilt tranChild, which leaves tranSelf
 * at its parent's origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextChar : MonoBehaviour {
    #region PARAMETER
    public RectTransform tranSelf;
    public RectTransform tranChild;
    public List<MainFont> texts;
    #endregion

    #region FRAMEWORK
    // Use this for initialization
	void Start () {
		
	}
    #endregion

    #region EDIOT
    [ContextMenu("SearchText")]
    public void SearchText()
    {
        texts = new List<MainFont>();

        // The true argument includes inactive children, so hidden text copies also receive
        // SetText.
        MainFont[] _texts = transform.GetComponentsInChildren<MainFont>(true);
        for(int i = 0 ; i < _texts.Length ; i++)
        {
            texts.Add(_texts[i]);
        }
    }
    #endregion

    #region PLUS
    public void SetText(string _msg)
    {
        for(int i = 0 ; i < texts.Count ; i++)
        {
            texts[i].SetText(_msg);
        }
    }

    public void SetPointX(float _pointX)
    {
        // Each setter replaces one axis and keeps the others, so X and Y can be set in either
        // order.
        Vector3 _pos = tranChild.localPosition;
        _pos.x = _pointX;
        tranChild.localPosition = _pos;
    }

    public void SetPointY(float _pointY)
    {
        Vector3 _pos = tranChild.localPosition;
        _pos.y = _pointY;
        tranChild.localPosition = _pos;
    }

    public void SetRotate(float _angle)
    {
        tranChild.localEulerAngles = new Vector3( 0, 0, _angle);
    }
    #endregion
}
