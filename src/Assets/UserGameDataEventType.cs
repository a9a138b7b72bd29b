// Analytics events about the player's game data.
public enum UserGameDataEventType
{
    UserCreateNewAccount = 0,
    UserCreatedVideoCount,
}
