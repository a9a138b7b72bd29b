/*
 * Stores a type ID and a level as obscured ints. It writes them after the base content as two
 * 4-byte ints and reads them back in the same order, and copyFrom copies both from another
 * UserAttributes.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
    [System.Serializable]
    public class UserAttributes : AbstractContent {
        private ObscuredInt typeID = 0;
        public ObscuredInt getTypeID() {
            return typeID;
        }
        public void setTypeID(ObscuredInt value) {
            typeID = value;
        }
        private ObscuredInt level = 0;
        public ObscuredInt getLevel() {
            return level;
        }
        public void setLevel(ObscuredInt value) {
            level = value;
        }
        /// <summary>
        /// The order, typeID then level, must match deserialize.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
            base.serialize (writer);
            writer.Write (typeID);
            writer.Write (level);
        }
        public override void deserialize(BinaryReader reader) {
            base.deserialize (reader);
            typeID = reader.ReadInt32 ();
            level = reader.ReadInt32 ();
        }
        public override IContent NewInstance() {
            return new UserAttributes();
        }
        /// <summary>
        /// Values are concatenated without a separator, so typeID 3 and level 12 give "312". Being
        /// lowercase, this does not override object.ToString.
        /// </summary>
        public string toString() {
            string r = string.Empty;
            r += typeID;
            r += level;
            return r;
        }
        /// <summary>
        /// Ignores null or non-UserAttributes arguments.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is UserAttributes) {
                UserAttributes target = (UserAttributes)copyTarget;
                typeID = target.getTypeID();
                level = target.getLevel();
            }
        }
    }
}
