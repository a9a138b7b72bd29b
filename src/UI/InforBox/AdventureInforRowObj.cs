using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// One star of an adventure stage: its win count, its reward and whether it is already got.
public class AdventureInforRowObj : MonoBehaviour {

    [Header("UI")]
    public List<Image> imgStars;
    public MainFont txtWin;
    public ResTypeAndValueRowObj resReward;
    public Transform tranGeted;

    public void Init(int _star, int _win, int _resType, int _resCount, bool _geted) {
        for (int i = 0; i < imgStars.Count; i++) {
            imgStars[i].gameObject.SetActive(_star > i);
        }

        txtWin.SetText(string.Format(GameText.getInstance().GetOther(50), _win));
        resReward.Init(_resType, _resCount);
        tranGeted.gameObject.SetActive(_geted);
    }
}
