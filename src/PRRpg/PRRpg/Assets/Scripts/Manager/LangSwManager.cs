using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

//-------------------------------------------------------------------------------------
// 언어 일괄 업데이트용
public class LangSwManager : MonoBehaviour
{
    public static LangSwManager Instance;

    public List<LanguageSwitcher> AllList = new List<LanguageSwitcher>();

	void Awake ()
    {
        Instance = this;
    }

    public void RefreshAll()
    {
        for (int i = 0; i < AllList.Count; i++)
        {
            AllList[i].OnUpdateLanguage();
        }
    }

#if !UNITY_RELEASE
    [ContextMenu("Find All LanguageSwitcher")]
	public void GetALL () 
    {
        AllList = new List<LanguageSwitcher>();

        Transform[] _objs = FindObjectsOfType(typeof(Transform)) as Transform[];

        for ( int i = 0; i < _objs.Length; i++ )
        {
            if ( _objs[i].parent == null)
            {                
                Transform[] _objAll = _objs[i].GetComponentsInChildren<Transform>(true);
                foreach (Transform _subObj in _objAll)
                {
                    if (_subObj.GetComponent<LanguageSwitcher>() != null)
                    {
                        AllList.Add(_subObj.GetComponent<LanguageSwitcher>());
                    }
               }                
            }
        }
    }
#endif
}
