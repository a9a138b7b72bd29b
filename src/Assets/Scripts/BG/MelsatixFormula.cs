/// <summary>
/// Army formulas served from one shared instance: the limit is 5 plus the user's floor level, e.g.
/// level 3 gives 8, and the recover time is a fixed 300.
/// </summary>
public class MelsatixFormula
{
    private const int ARMY_BASE_LIMIT = 5;
    private const int ARMY_RECOVER_TIME = 300;

    private static MelsatixFormula instance = new MelsatixFormula();

    public static MelsatixFormula GetInstance()
    {
        return instance;
    }

    public int GetArmyLimit()
    {
        int _level = StaticHelper.GetUserProfile().getUserFloorLevel();
        return ARMY_BASE_LIMIT + _level;
    }

    public int GetArmyRecoverTime()
    {
        return ARMY_RECOVER_TIME;
    }
}
