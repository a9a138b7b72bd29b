/*
 * Holds one customer's obscured scalar fields plus a map from an obscured int key to UserSetting
 * entries. serialize writes the scalars, then the map's entry count, then each key followed by
 * that UserSetting's own bytes. deserialize rebuilds the map from the same layout, creating one
 * UserSetting per entry. copyFrom copies the scalars and gives this customer its own UserSetting
 * copies.
 */
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
    [System.Serializable]
    public class UserCustomer : AbstractContent {
        private ObscuredInt userCustomerId = 0;
        public ObscuredInt getUserCustomerId() {
            return userCustomerId;
        }
        public void setUserCustomerId(ObscuredInt value) {
            userCustomerId = value;
        }
        private ObscuredInt userCustomerLevel = 0;
        public ObscuredInt getUserCustomerLevel() {
            return userCustomerLevel;
        }
        public void setUserCustomerLevel(ObscuredInt value) {
            userCustomerLevel = value;
        }
        private ObscuredInt userCustomerGender = 0;
        public ObscuredInt getUserCustomerGender() {
            return userCustomerGender;
        }
        public void setUserCustomerGender(ObscuredInt value) {
            userCustomerGender = value;
        }
        private ObscuredInt userCustomerType = 0;
        public ObscuredInt getUserCustomerType() {
            return userCustomerType;
        }
        public void setUserCustomerType(ObscuredInt value) {
            userCustomerType = value;
        }
        private ObscuredInt userCustomerPicture = 0;
        public ObscuredInt getUserCustomerPicture() {
            return userCustomerPicture;
        }
        public void setUserCustomerPicture(ObscuredInt value) {
            userCustomerPicture = value;
        }
        private ObscuredDouble userCustomerCash = 0;
        public ObscuredDouble getUserCustomerCash() {
            return userCustomerCash;
        }
        public void setUserCustomerCash(ObscuredDouble value) {
            userCustomerCash = value;
        }
        private ObscuredInt userCustomerUnlockId = 0;
        public ObscuredInt getUserCustomerUnlockId() {
            return userCustomerUnlockId;
        }
        public void setUserCustomerUnlockId(ObscuredInt value) {
            userCustomerUnlockId = value;
        }
        private ObscuredDouble userCustomerSpending = 0;
        public ObscuredDouble getUserCustomerSpending() {
            return userCustomerSpending;
        }
        public void setUserCustomerSpending(ObscuredDouble value) {
            userCustomerSpending = value;
        }
        /// <summary>
        /// The map is created with the object, and the getter hands out this same reference, so
        /// callers that add to it change this customer directly.
        /// </summary>
        private Dictionary<ObscuredInt, UserSetting> userCustomerSpendingMap = new Dictionary<ObscuredInt, UserSetting>();
        public Dictionary<ObscuredInt, UserSetting> getUserCustomerSpendingMap() {
            return userCustomerSpendingMap;
        }
        /// <summary>
        /// Stores the caller's dictionary itself, not a copy. A null here makes a later serialize
        /// fail at the Count read and a later deserialize fail at Clear.
        /// </summary>
        public void setUserCustomerSpendingMap(Dictionary<ObscuredInt, UserSetting> value) {
            userCustomerSpendingMap = value;
        }
        /// <summary>
        /// After the base, the fixed part is six 4-byte ints and two 8-byte doubles (40 bytes),
        /// then a 4-byte entry count.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
            base.serialize(writer);
            writer.Write(userCustomerId);
            writer.Write(userCustomerLevel);
            writer.Write(userCustomerGender);
            writer.Write(userCustomerType);
            writer.Write(userCustomerPicture);
            writer.Write(userCustomerCash);
            writer.Write(userCustomerUnlockId);
            writer.Write(userCustomerSpending);
            // The count goes before the entries so deserialize knows how many pairs to read. With
            // keys 1 and 5, the stream holds 2, then key 1 and its UserSetting, then key 5 and its
            // UserSetting, in the dictionary's enumeration order.
            writer.Write(userCustomerSpendingMap.Count);
            foreach (KeyValuePair<ObscuredInt, UserSetting> item in userCustomerSpendingMap) {
                writer.Write(item.Key);
                // Each value writes itself, including its base content, so a null value in the map
                // throws NullReferenceException here.
                item.Value.serialize(writer);
            }
        }
        public override void deserialize(BinaryReader reader) {
            base.deserialize(reader);
            userCustomerId = reader.ReadInt32();
            userCustomerLevel = reader.ReadInt32();
            userCustomerGender = reader.ReadInt32();
            userCustomerType = reader.ReadInt32();
            userCustomerPicture = reader.ReadInt32();
            userCustomerCash = reader.ReadDouble();
            userCustomerUnlockId = reader.ReadInt32();
            userCustomerSpending = reader.ReadDouble();
            // Reads the count written by serialize; zero or a negative number skips the loop and
            // leaves the map empty.
            ObscuredInt userCustomerSpendingMapCount = reader.ReadInt32();
            // Clearing first drops entries left from before the read, so after deserialize the map
            // holds only the streamed pairs.
            userCustomerSpendingMap.Clear();
            for (ObscuredInt i = 0; i < userCustomerSpendingMapCount; i++) {
                ObscuredInt key = reader.ReadInt32();
                UserSetting value = new UserSetting();
                value.deserialize(reader);
                // Add throws ArgumentException if the stream repeats a key.
                userCustomerSpendingMap.Add(key, value);
            }
        }
        public override IContent NewInstance() {
            return new UserCustomer();
        }
        /// <summary>
        /// Only the eight scalar values are joined, with no separator; the spending map is left
        /// out.
        /// </summary>
        public string toString() {
            string r = string.Empty;
            r += userCustomerId;
            r += userCustomerLevel;
            r += userCustomerGender;
            r += userCustomerType;
            r += userCustomerPicture;
            r += userCustomerCash;
            r += userCustomerUnlockId;
            r += userCustomerSpending;
            return r;
        }
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is UserCustomer) {
                UserCustomer target = (UserCustomer)copyTarget;
                userCustomerId = target.getUserCustomerId();
                userCustomerLevel = target.getUserCustomerLevel();
                userCustomerGender = target.getUserCustomerGender();
                userCustomerType = target.getUserCustomerType();
                userCustomerPicture = target.getUserCustomerPicture();
                userCustomerCash = target.getUserCustomerCash();
                userCustomerUnlockId = target.getUserCustomerUnlockId();
                userCustomerSpending = target.getUserCustomerSpending();
                // The existing dictionary is emptied and refilled rather than replaced, so anyone
                // holding this customer's map sees the new contents. Each entry is a new
                // UserSetting filled by copyFrom, so later setter calls on the target's entries do
                // not reach this customer.
                userCustomerSpendingMap.Clear();
                foreach (KeyValuePair<ObscuredInt, UserSetting> item in target.getUserCustomerSpendingMap()) {
                    UserSetting copyItem = new UserSetting();
                    copyItem.copyFrom(item.Value);
                    userCustomerSpendingMap.Add(item.Key, copyItem);
                }
            }
        }
    }
}
