using System;

namespace DataObject
{
    // An item of a project (saved only, no field of it is read).
    [Serializable]
    public class UserProjectItem : AbstractContent
    {
    }
}
