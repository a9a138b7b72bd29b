/*
 * Lays a message out as separate characters along the upper half of an ellipse.
 * CreateCurverMessage pads or cuts the text to msgMaxLength and computes one point per slot. It
 * then clones the textCharObj template under tranChild for each non-space character and passes
 * each clone its text, position and tilt through TextChar. textChars keeps the clones so CleanText
 * can destroy them before the next layout.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class CurverFont : MonoBehaviour {
    #region PARAMETER
    
    public RectTransform tranSelf;
    public RectTransform tranChild;

    [Header("State")]
    public List<TextChar> textChars;
    public TextChar textCharObj;

    [Header("Setting")]
    public string msg = "012";
    public int msgMaxLength = 20;
    public float curverWidth = 10;
    public float curverHeight = 5;
    #endregion

    #region FRAMEWORK
    // Use this for initialization
	void Start () {
		
	}
    #endregion

    #region EDIOT
    [ContextMenu("TestCreateCurverMessage")]
    public void TestCreateCurverMessage()
    {
        CreateCurverMessage(msg);
    }
    #endregion

    #region PLUS
    /// <summary>
    /// Also runs when textChars is still null, so the first layout needs no setup.
    /// </summary>
    public void CleanText()
    {
        if(textChars != null)
        {
            for(int i = 0 ; i < textChars.Count ; i++)
            {
                Destroy(textChars[i].gameObject);
            }
        }
        textChars = new List<TextChar>();
    }

    public void CreateCurverMessage(string _msg)
    {
        CleanText();

        // Shorter text is centred with spareLength / 2 spaces on each side: "012" with the default
        // 20 gets 8 + 3 + 8 = 19 slots, because odd spare loses one space to integer division.
        if(_msg.Length < msgMaxLength)
        {
            int spareLength = msgMaxLength - _msg.Length;
            int halfSpare = spareLength / 2;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(string.Empty);

            for(int i = 0 ; i < halfSpare ; i++)
            {
                stringBuilder.Append(" ");
            }
            _msg = string.Format("{0}{1}{2}", stringBuilder.ToString(), _msg, stringBuilder.ToString());
        }
        else if(_msg.Length > msgMaxLength)
        {
            _msg = _msg.Substring(0, msgMaxLength);
        }

        // Both values are the per-slot step across 180 degrees, in degrees for the rotation and in
        // radians for the points; 19 slots give 18 steps of 10 degrees.
        float angle = 180f / ((_msg.Length-1)) ;
        float curverAngle = Mathf.Max(0, Mathf.PI / ((_msg.Length-1)));
        Vector3[] countPoints = new Vector3[_msg.Length];

        for(int i = 0 ; i < _msg.Length ; i++)
        {
            //x = a * cos θ
            //y = b * sin θ

            float ang = curverAngle*i;
            countPoints[i] = new Vector3(curverWidth * Mathf.Cos( (ang)) , curverHeight * Mathf.Sin( (ang)) , 0 );
        }

        for(int i = 0 ; i < _msg.Length ; i++)
        {
            string charText = string.Format("{0}", _msg[i]);
            // Spaces keep their slot on the arc but get no object, so "012" lands in slots 8 to 10
            // near the top.
            if(charText == " ")
            {
                continue;
            }

            GameObject textCharBox = GameObject.Instantiate(textCharObj.gameObject, Vector3.zero, Quaternion.identity);
            textCharBox.name = "_" + charText;
            textCharBox.transform.SetParent(tranChild);
            textCharBox.transform.localPosition = Vector3.zero;
            textCharBox.transform.localEulerAngles = Vector3.zero;
            textCharBox.transform.localScale = Vector3.one;
            textCharBox.SetActive(true);

            TextChar textChar = textCharBox.GetComponent<TextChar>();
            textChar.SetText(charText);
            // X is negated so slot 0 sits at the left end and the last slot at the right. The tilt
            // 90 - angle·i goes from 90 through 0 at the top to -90 degrees.
            textChar.SetPointX( -countPoints[i].x);
            textChar.SetPointY( countPoints[i].y );
            textChar.SetRotate(90-angle*i);

            textChars.Add(textChar);
        }
    }

    #endregion
}
