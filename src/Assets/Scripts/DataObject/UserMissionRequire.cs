using System;

namespace DataObject
{
    // A mission-require slot of the profile (no field of it is read).
    [Serializable]
    public class UserMissionRequire : AbstractContent
    {
    }
}
