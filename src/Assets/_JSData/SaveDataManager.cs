/// <summary>
/// Writes the profile bytes through ES2 with encryption to savedGames or, for a backup, to
/// savedGamesBackup under the save path, holding a lock so saves do not overlap.
/// </summary>
public class SaveDataManager
{
    private const string saveGameKey = "SAVE_GAME_KEY_PLACEHOLDER";

    private static object locker = new object();

    public static void SaveGame_Now(bool _backUp = false)
    {
        string _file = _backUp ? "savedGamesBackup" : "savedGames";
        lock (locker)
        {
            ES2.Save<byte>(StaticHelper.UserProfileToByteArray(), StaticHelper.SaveFilePath() + _file + "?encrypt=true&password=" + saveGameKey);
        }
    }
}
