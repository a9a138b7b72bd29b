/*
 * Fills a text component with a localized string: it looks up Label_Id in GameText's language map,
 * appends TextBackString and writes the result to the component chosen by labelType.
 * OnUpdateLanguage reruns the same steps so a language change can refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class LanguageSwitcher : MonoBehaviour
    {
        public enum LabelType
        {
            TextKey_Key = 0,
            TextMeshProUGUI_Key = 1,
            TextMeshPro_Key = 2,
            TextMesh_Key = 3,
            TextFx_key = 4,
            TextKey_Key_Cutline = 5
        }

        public LabelType labelType = LabelType.TextKey_Key;

        public int Label_Id = 100001;
        public string TextBackString = string.Empty;

        void Start ()
        {
            try
            {
                // A failed lookup or a missing component throws inside the try and is logged with
                // the object name and id, leaving the text unchanged.
                string _originString = GameText.getInstance().langMap[Label_Id];
                _originString += TextBackString;

                if (labelType == LabelType.TextKey_Key)
                {
                    gameObject.GetComponent<Text>().text = _originString;
                }
                else if( labelType == LabelType.TextMeshProUGUI_Key)
                {
                    gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = _originString;
                }
                else if (labelType == LabelType.TextMeshPro_Key)
                {
                    gameObject.GetComponent<TMPro.TextMeshPro>().text = _originString;
                }
                else if (labelType == LabelType.TextMesh_Key)
                {
                    gameObject.GetComponent<TextMesh>().text = _originString; 
                }
                else if (labelType == LabelType.TextFx_key)
                {
                }
                else if( labelType == LabelType.TextKey_Key_Cutline )
                {
                    // The <NLINE> marker in the text becomes a real line break.
                    gameObject.GetComponent<Text>().text = _originString.Replace("<NLINE>", "\n");
                }
            }
            catch(System.Exception e)
            {
                Debug.LogError( gameObject.name + " - " + this.Label_Id + " - " +e.ToString() );
            }
		}

		public void OnUpdateLanguage()
        {
			Start();
		}
	}
}
