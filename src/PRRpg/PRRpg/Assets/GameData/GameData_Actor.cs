// Actor models; a UserActor's ModeID is one of these.
public class GameData_Actor
{
    public enum ActorType
    {
        AlphaActor = 0, // villager
        BetaActor,      // the player's soldier in battles
        GammaActor,     // enemy
        DeltaActor,     // enemy
    }
}
