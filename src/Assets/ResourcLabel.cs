/*
 * Shows one resource amount. On Start it subscribes to resource updates and shows the current gems
 * when resourceType is Gems, and the current coins for any other type. After that it takes only
 * updates whose type matches its own.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class ResourcLabel : MonoBehaviour, IResourceListener
{
    public ResourceType resourceType = ResourceType.Coins;
    public SelfCountingLabel label;

    void Start()
    {
        GameStartUpManager.GetInstance().SubscribeResourceUpdate(this);
        if (StaticHelper.GetUserProfile() != null)
        {
            label.AssignValue(resourceType == ResourceType.Gems ? StaticHelper.GetUserProfile().getUserDiamond() : StaticHelper.GetUserProfile().getUserCoins(), false);
        }
    }

    public void UpdateResourcesLabel(ResourceType _type, ObscuredDouble _amount)
    {
        if (_type == resourceType)
        {
            label.AssignValue(_amount);
        }
    }
}
