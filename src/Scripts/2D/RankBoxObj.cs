/*
 * Fills one rank row's texts from a comma-split record and keeps its user id. A record of fewer
 * than five fields shows "-" as the rank and leaves the other texts blank. Init hides the self
 * mark each time, so SetSelfBoxState must come after Init to show it.
 */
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
        string[] fields     = _data.Split(',');
        tranSelfMark.gameObject.SetActive(false);

        if (fields.Length < 5) {
            uid             = string.Empty;
            txtRank.SetText("-");
            txtName.SetText(string.Empty);
            txtLevel.SetText(string.Empty);
            txtScore.SetText(string.Empty);
            return;
        }

        uid                 = fields[1];
        txtRank.SetText(fields[0]);
        txtName.SetText(fields[2]);
        txtLevel.SetText(String.Format("{0}{1}", GameText.getInstance().GetOther(0), fields[3]));
        // The score is parsed with the invariant culture, so a value such as "1234.5" needs a dot,
        // and a malformed score throws a FormatException.
        txtScore.SetText(FormatUtils.FormatCoinsForRank(double.Parse(fields[4], CultureInfo.InvariantCulture)));
    }

    public void SetSelfBoxState() {
        tranSelfMark.gameObject.SetActive(true);
    }
}
