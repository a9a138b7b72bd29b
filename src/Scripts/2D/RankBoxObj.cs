using System;
using System.Globalization;
using UnityEngine;
using AssemblyCSharp;

// One row of the world ranking, from the server's "rank,uid,name,level,score".
public class RankBoxObj : MonoBehaviour {

    [Header("UI")]
    public MainFont     txtRank;
    public MainFont     txtName;
    public MainFont     txtLevel;
    public MainFont     txtScore;
    public Transform    tranSelfMark;

    [Header("State")]
    public string       uid;

    public void Init(int _index, string _data) {
        string[] d          = _data.Split(',');
        tranSelfMark.gameObject.SetActive(false);

        if (d.Length < 5) {
            uid             = string.Empty;
            txtRank.SetText("-");
            txtName.SetText(string.Empty);
            txtLevel.SetText(string.Empty);
            txtScore.SetText(string.Empty);
            return;
        }

        uid                 = d[1];
        txtRank.SetText(d[0]);
        txtName.SetText(d[2]);
        txtLevel.SetText(String.Format("{0}{1}", GameText.getInstance().GetOther(0), d[3]));
        txtScore.SetText(FormatUtils.FormatCoinsForRank(double.Parse(d[4], CultureInfo.InvariantCulture)));
    }

    public void SetSelfBoxState() {
        tranSelfMark.gameObject.SetActive(true);
    }
}
