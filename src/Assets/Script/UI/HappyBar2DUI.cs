/*
 * Every updateTime seconds, fills a bar with the ratio of civil count to actor count and prints
 * both numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class HappyBar2DUI : MonoBehaviour
{
    public Image imgHappyBar;
    public MainFont txtHappy;
    public float updateTime = 1f;

    public void Init()
    {
        // Cancelling first keeps repeated Init calls from stacking timers.
        CancelInvoke("UpdateHappyBar");
        UpdateHappyBar();
        InvokeRepeating("UpdateHappyBar", updateTime, updateTime);
    }

    private void UpdateHappyBar()
    {
        int people = StaticHelper.GetUserProfile().getUserActor().Count;
        long civil = StaticHelper.GetCivilCount();
        // No actors gives a full bar; 3 civil over 4 people gives 0.75.
        float happy = people == 0 ? 1f : Mathf.Clamp01(civil * 1f / people);

        imgHappyBar.fillAmount = happy;
        txtHappy.SetText(string.Format("{0}/{1}", civil, people));
    }
}
