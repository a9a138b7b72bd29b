/*
 * Holds an item id, an obscured double value and a plain long finish time, and serves as the map
 * value inside UserCustomer. It writes these after the base content and reads them back in the
 * same order, and copyFrom copies them from another UserSetting.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
    [System.Serializable]
    public class UserSetting : AbstractContent {
        private ObscuredInt itemId = 0;
        public ObscuredInt getItemId() {
            return itemId;
        }
        public void setItemId(ObscuredInt value) {
            itemId = value;
        }
        private ObscuredDouble itemValue = 0;
        public ObscuredDouble getItemValue() {
            return itemValue;
        }
        public void setItemValue(ObscuredDouble value) {
            itemValue = value;
        }
        /// <summary>
        /// Unlike the other fields, this is a plain long: it is written with Write(long) and read
        /// with ReadInt64, taking 8 bytes.
        /// </summary>
        private long itemFinishTime = 0;
        public long getItemFinishTime()
        {
            return itemFinishTime;
        }
        public void setItemFinishTime(long value)
        {
            itemFinishTime = value;
        }
        /// <summary>
        /// After the base bytes this writes 4 + 8 + 8 = 20 bytes, which UserCustomer places right
        /// after each 4-byte key.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
            base.serialize(writer);
            writer.Write(itemId);
            writer.Write(itemValue);
            writer.Write(itemFinishTime);
        }
        public override void deserialize(BinaryReader reader) {
            base.deserialize(reader);
            itemId = reader.ReadInt32();
            itemValue = reader.ReadDouble();
            itemFinishTime = reader.ReadInt64();
        }
        public override IContent NewInstance() {
            return new UserSetting();
        }
        /// <summary>
        /// Values are joined with no separator, and being lowercase this does not override
        /// object.ToString.
        /// </summary>
        public string toString() {
            string r = string.Empty;
            r += itemId;
            r += itemValue;
            r += itemFinishTime;
            return r;
        }
        /// <summary>
        /// Ignores null or non-UserSetting arguments.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is UserSetting) {
                UserSetting target = (UserSetting)copyTarget;
                itemId = target.getItemId();
                itemValue = target.getItemValue();
                itemFinishTime = target.getItemFinishTime();
            }
        }
    }
}
