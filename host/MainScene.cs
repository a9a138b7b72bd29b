// The main scene, as the Unity editor would open it: one GameObject per root controller and UI panel,
// the camera, and the lists that the scene filled by hand.
using System;
using AssemblyCSharp;
using UnityEngine;

public static class MainScene
{
    // Root objects in the scene's order; the panels of MainGame2DUI come as its filled fields.
    private static readonly Type[][] Roots =
    {
        new[] { typeof(Camera), typeof(CameraMove) },
        new[] { typeof(GameStartUpManager) },
        new[] { typeof(GameManager) },
        new[] { typeof(SoundController) },
        new[] { typeof(SoundFXManager) },
        new[] { typeof(AdsManager) },
        new[] { typeof(PaymentScript) },
        new[] { typeof(SettingMapper) },
        new[] { typeof(FloorController) },
        new[] { typeof(ActorController) },
        new[] { typeof(WorkerController) },
        new[] { typeof(MissionListController) },
        new[] { typeof(TutorialController) },
        new[] { typeof(GameItemController) },
        new[] { typeof(AdventureFloorController) },
        new[] { typeof(AdventureBattleController) },
        new[] { typeof(StarEmitterManager2D) },
        new[] { typeof(BigUIScript) },
        new[] { typeof(MainGame2DUI) },
        new[] { typeof(Adventure2DUI) },
        new[] { typeof(ExlporeUI) },
        new[] { typeof(BattleUiScript) },
        new[] { typeof(MelsatixTutorScript) },
        new[] { typeof(ArmyBG) },
        new[] { typeof(LangSwManager) },
        new[] { typeof(GameController) },
    };

    public static void Open(string dataPath, string server)
    {
        Engine.DataPath = dataPath;
        if (!string.IsNullOrEmpty(server)) GameConfig.SERVER_IP = server + "/islandkingdom";
        Engine.SceneLeavesEmpty.Add(typeof(FloorBox));
        Engine.SceneLeavesEmpty.Add(typeof(ActorObject));
        GameObject[] objects = new GameObject[Roots.Length];
        for (int i = 0; i < Roots.Length; i++)
        {
            objects[i] = new GameObject(Roots[i][Roots[i].Length - 1].Name);
            objects[i].SetActive(false);
            foreach (Type type in Roots[i]) objects[i].AddComponent(type);
        }
        foreach (GameObject gameObject in objects) gameObject.SetActive(true);
        FillLists();
    }

    // The lists that the scene's inspector held.
    private static void FillLists()
    {
        MainInforBox2DUI infor = UnityEngine.Object.FindObjectOfType<MainInforBox2DUI>();
        infor.pageBoxs.AddRange(new[] { infor.actorInforList.transform, infor.buildingList.transform, infor.actorList.transform, infor.storeList.transform, infor.technologyTable.transform });
    }
}
