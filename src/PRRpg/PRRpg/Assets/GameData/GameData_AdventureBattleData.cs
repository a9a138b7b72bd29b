using CodeStage.AntiCheat.ObscuredTypes;

// Adventure stages: the enemy, the rounds, the score for 1/2/3 stars (Win3 also wins the battle
// and is the count of arms needed to enter) and the reward of each star.
public class GameData_AdventureBattleData
{
    public enum AdventureBattleDataEnum
    {
        AdventureID = 0,
        ActorID,
        Round,
        Win1,
        Win2,
        Win3,
        GetType1,
        GetCount1,
        GetType2,
        GetCount2,
        GetType3,
        GetCount3,
    }

    // AdventureID, ActorID (GameData_Actor.ActorType), Round, Win1, Win2, Win3, reward (res id, count) for 1, 2, 3 stars
    public static ObscuredInt[,] AdventureBattleData = new ObscuredInt[,]
    {
        { 0, 2, 3, 1, 2, 2,  1, 100, 1, 200, 2, 2 },
        { 1, 2, 4, 1, 2, 3,  1, 150, 1, 300, 2, 3 },
        { 2, 3, 5, 2, 3, 3,  1, 200, 6011, 5, 2, 4 },
        { 3, 3, 5, 2, 3, 4,  1, 300, 6014, 5, 2, 5 },
        { 4, 2, 6, 3, 4, 4,  1, 400, 6029, 1, 2, 6 },
        { 5, 3, 7, 3, 4, 5,  1, 500, 6029, 1, 2, 8 },
    };

    public static int GetAdventureBattleValue(int _adventureID, AdventureBattleDataEnum _enum)
    {
        return (int)AdventureBattleData[_adventureID, (int)_enum];
    }
}
