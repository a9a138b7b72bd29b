/*
 * Puts one text API over either a legacy UI Text or a TextMeshProUGUI on the same object. Init,
 * run from the editor context menu, finds the components and records their kind in textType;
 * SetText, SetColor and GetColor switch on that value.
 */
using UnityEngine;

using UnityEngine.UI;
using TMPro;

public class MainFont : MonoBehaviour {
    #region PARAMETER
    public enum TextType { NULL, UnityText, TextMeshProUGUI }

    public TextType textType;
    public Text txtUnity;
    public TextMeshProUGUI txtMeshPro;

    public string mText;
    #endregion

    #region EDIOT
    [ContextMenu("Init")]
    public void Init()
    {
        txtUnity = transform.GetComponent<Text>();
        txtMeshPro = transform.GetComponent<TextMeshProUGUI>();
        // Text wins when both components are present.
        if(txtUnity != null)
        {
            textType = TextType.UnityText;
        }
        else if(txtMeshPro != null)
        {
            textType = TextType.TextMeshProUGUI;
        }
        else
        {
            textType = TextType.NULL;
        }
    }
    #endregion

    #region PLUS
    public void SetText(string _text)
    {
        // The text is cached before dispatch, so GetText returns the last value even when textType
        // is NULL and nothing is displayed.
        mText = _text;

        switch (textType)
        {
            case TextType.UnityText:
                txtUnity.text = mText;
                break;

            case TextType.TextMeshProUGUI:
                txtMeshPro.text = mText;
                break;
        }
    }

    public void SetColor(Color _color)
    {
        switch (textType)
        {
            case TextType.UnityText:
                txtUnity.color = _color;
                break;

            case TextType.TextMeshProUGUI:
                txtMeshPro.color = _color;
                break;
        }
    }

    /// <summary>
    /// Reports whether the field is set, independent of textType.
    /// </summary>
    public bool IsTxtUnity()
    {
        return (txtUnity != null) ? true : false;
    }

    public bool IsMeshProUGUI()
    {
        return (txtMeshPro != null) ? true : false;
    }

    public string GetText()
    {
        return mText;
    }

    public Color GetColor()
    {
        switch (textType)
        {
            case TextType.UnityText:
                return txtUnity.color;

            case TextType.TextMeshProUGUI:
                return txtMeshPro.color;
        }

        // Fallback for textType NULL.
        return Color.white;
    }
    #endregion
}
