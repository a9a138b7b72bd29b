using System;

namespace DataObject
{
    // An employee of a project or shop room (saved only, no field of it is read).
    [Serializable]
    public class UserEmployee : AbstractContent
    {
    }
}
