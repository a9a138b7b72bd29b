using System;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;
using Xunit;

public class RewardTests
{
    static double Gems() { return StaticHelper.GetResourceTypeCount(2); }
    static double Coins() { return StaticHelper.GetResourceTypeCount(1); }

    [Fact]
    public void Explore()
    {
        Scene.Open();
        DataObject.UserProfile p = StaticHelper.GetUserProfile();
        FloorBox fb = FloorController.Instance().GetFloorBox(2);
        StaticHelper.Building_AddItem(2, 6011, 3);
        MainGame2DUI.Instance().AddItemObjInScreen(fb, 6011, 3, true);
        Console.WriteLine(Scene.Run("wait 0.5", "show GameObjItem"));
        Console.WriteLine("store " + StaticHelper.GetUserItem(6011) + " bld " + StaticHelper.GetBuildingItem(2).Count);
        Console.WriteLine(Scene.Run("wait 8.5", "show GameObjItem"));
        Console.WriteLine("store " + StaticHelper.GetUserItem(6011) + " bld " + StaticHelper.GetBuildingItem(2).Count);
        StaticHelper.addUserProfileValue_Item(6001, StaticHelper.GetStorageSize());
        StaticHelper.Building_AddItem(2, 6011, 3);
        MainGame2DUI.Instance().AddItemObjInScreen(fb, 6011, 3, true);
        Console.WriteLine(Scene.Run("wait 0.5", "tap GameObjItem", "wait 0.2", "show MainGame2DUI"));
        Console.WriteLine("store " + StaticHelper.GetUserItem(6011) + " bld " + StaticHelper.GetBuildingItem(2).Count);
        // star
        StarEmitterManager2D star = StarEmitterManager2D.GetInstance();
        RectTransform from = new GameObject("from").AddComponent<RectTransform>();
        from.position = new Vector3(0, 300, 0);
        star.targetPosition.position = new Vector3(0, 600, 0);
        star.EmitNoRandomRT(50, from, 1, false);
        for (int i = 0; i < 6; i++) Console.WriteLine(Scene.Run("wait 0.2", "show StarEmitterManager2D"));
    }
}
