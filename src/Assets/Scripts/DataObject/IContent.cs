/*
 * Declares the password and id getters that each stored content object provides.
 */
using System;

namespace DataObject
{
    public interface IContent
    {
        string getPassword();
        Guid getUUID();
        long getTopicId();
        long getEventId();
        int getCommandId();
    }
}
