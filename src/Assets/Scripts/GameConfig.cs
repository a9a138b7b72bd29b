/*
 * Holds static settings read across the game: a debug flag, server and store endpoints,
 * result-code strings, and scene and editor-window names. It also has a helper that reduces the
 * runtime platform to a three-value enum.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {
    #region PARAMETER
    /// <summary>
    /// Static rather than const, so other code can change it at run time.
    /// </summary>
    public static bool debug = false;
    public enum PlatForm { PC, ANDROID, IOS }
    public static string SERVER_IP = "203.0.113.10/islandkingdom";
    public static string GOOGLEPLAY_LINK = "market://details?id=YOUR_PACKAGE_ID";
    public static string APPSTORE_LINK = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";

    public static string WWW_RETURN_LIMITCHAR = "-1";
    public static string WWW_RETURN_REPEATNAME = "-2";
    
    public static string WWW_RETURN_FAIL = "0";
    public static string WWW_RETURN_SUCCESS = "1";

    public static string FIRST_SCREEN = "FirstSceneView";
    public static string MAIN_SCREEN = "MainGame";
    public static string EDITOR_DISPLAYER_MAIN = "Displayer";
    public static string EDITOR_DISPLAYER_BUILDING = "BuildingDataDisplayer";
    public static string EDITOR_DISPLAYER_MISSIONDATA = "MissionDataDisplayer";
    public static string EDITOR_DISPLAYER_MISSIONLIST = "MissionListDisplayer";
    public static string EDITOR_DISPLAYER_UNLOCKFLOOR = "UnLockFloorBoxDisplayer";
    #endregion

    #region PLUS
    /// <summary>
    /// Only Android and iPhone players are detected; every other platform, including the editor,
    /// reports PC.
    /// </summary>
    public static GameConfig.PlatForm GetPlatForm()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return GameConfig.PlatForm.ANDROID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return GameConfig.PlatForm.IOS;
        }
        else
        {
            return GameConfig.PlatForm.PC;
        }
    }
    #endregion
}
