using UnityEngine;
using UnityEngine.UI;

public class SearchSceneFont : MonoBehaviour
{
    public void SetFont(string _language)
    {
        // The font asset must be named after the language; if it is missing, every found Text gets
        // a null font.
        Font _font = Resources.Load<Font>("Font/" + _language);
        // Only active Text objects are found, so inactive ones keep their font.
        Text[] _texts = FindObjectsOfType<Text>();
        for (int i = 0; i < _texts.Length; i++)
        {
            _texts[i].font = _font;
        }
    }
}
