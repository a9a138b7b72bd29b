/*
 * Fills the island information panel from the user profile and StaticHelper: name, level with its
 * experience text and bar, then population, buildings, storage, civil, defence and income lines,
 * each built from a localized label and current values. InitInfor does the same refresh and can
 * add a short pop-in scale; Init only refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class ShowActorInfor2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranChild;

    [Header("UI")]
    public MainFont txtIslandName;
    public MainFont txtLevel;
    public Image imgExpBar;
    public MainFont txtExp;

    [Space(5)]
    public MainFont txtPeople;
    public MainFont txtBuilding;
    public MainFont txtStorage;
    public MainFont txtCivil;
    public MainFont txtDefence;
    public MainFont txtInCome;

    public void Init()
    {
        UpdateIslandInforValue();
    }

    public void InitInfor(bool _anim)
    {
        UpdateIslandInforValue();

        if (_anim)
        {
            // Cancelling any running tween first lets a repeated open restart the pop from 0.9 to
            // 1 over 0.1 seconds instead of overlapping it.
            LeanTween.cancel(tranChild.gameObject);
            tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
        }
    }

    public void UpdateIslandInforValue()
    {
        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
        int level = StaticHelper.GetIslandLevel();
        long exp = userProfile.getUserFloorExp();
        // The bar's maximum is the Exp column of the level table for the current island level.
        long expMax = GameData_Default.GetIslandLevelValue(level, GameData_Default.IslandLevelEnum.Exp);

        txtIslandName.SetText(FontFilter.Filte(StaticHelper.GetIslandName()));
        txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), level));
        txtExp.SetText(string.Format("{0}/{1}", exp, expMax));
        // With 50 exp out of 200 the bar is a quarter full; a maximum of 0 or less shows a full
        // bar instead of dividing by zero, and values above the maximum clamp to 1.
        imgExpBar.fillAmount = expMax > 0 ? Mathf.Clamp01(exp * 1f / expMax) : 1f;

        txtPeople.SetText(string.Format("{0} : {1}/{2}", GameText.getInstance().GetOther(1), userProfile.getUserActor().Count, StaticHelper.GetUserProfileValue_MaxPeople()));
        txtBuilding.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(15), StaticHelper.GetBuildingCount()));
        txtStorage.SetText(string.Format("{0} : {1}/{2}", GameText.getInstance().GetOther(16), StaticHelper.GetALLItemCount(), StaticHelper.GetStorageSize()));
        txtCivil.SetText(string.Format("{0} : {1}", StaticHelper.GetResTypeName((int)ResourceType.Civil), StaticHelper.GetCivilCount()));
        txtDefence.SetText(string.Format("{0} : {1}/{2}", StaticHelper.GetResTypeName((int)ResourceType.Defence), StaticHelper.GetDefenceCount(), StaticHelper.GetMaxDefenceCount()));
        txtInCome.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(14), FormatUtils.FormatCoins(StaticHelper.GetIslandInCome())));
    }
}
