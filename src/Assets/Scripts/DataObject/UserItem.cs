/*
 * Pairs an item id with a 64-bit count and writes both after the base content fields, the id as a
 * 32-bit integer and then the count as 64 bits, which deserialize reads back in that same order.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // An item stack (item id, count); the setting map reuses it as a key/value slot.
    [Serializable]
    public class UserItem : AbstractContent
    {
        private ObscuredInt itemID = 0;
        /// <summary>
        /// Unlike itemID, the count is a plain long rather than an ObscuredInt.
        /// </summary>
        private long count = 0;

        public ObscuredInt getItemID()
        {
            return itemID;
        }
        public void setItemID(ObscuredInt value)
        {
            itemID = value;
        }
        public long getCount()
        {
            return count;
        }
        public void setCount(long value)
        {
            count = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write((int)itemID);
            writer.Write(count);
        }
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            itemID = reader.ReadInt32();
            count = reader.ReadInt64();
        }
        /// <summary>
        /// Copies id and count only from another UserItem; other content types are ignored.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is UserItem)
            {
                UserItem target = (UserItem)copyTarget;
                itemID = target.getItemID();
                count = target.getCount();
            }
        }
    }
}
