using System;

// Speeding up a build or a job.
public class GameData_WorkData
{
    public const ResourceType SPEED_UP_RES_TYPE = ResourceType.Gems;

    // seconds bought by one gem
    public const long SPEED_UP_SECONDS_PER_GEM = 300;

    public static int GetSpeedUpDimaondCount(long _leftSeconds)
    {
        if (_leftSeconds <= 0)
        {
            return 0;
        }
        return (int)Math.Ceiling(_leftSeconds / (double)SPEED_UP_SECONDS_PER_GEM);
    }
}
