/*
 * Holds one game item's numeric record (ids, rarity, placement, purchase counts, prices and stat
 * values) in ObscuredInt and ObscuredDouble fields from the Anti-Cheat Toolkit, each exposed
 * through a get/set pair. serialize and deserialize turn the record into a fixed binary layout
 * after whatever the AbstractContent base writes, and the two must keep the same field order.
 * NewInstance gives a blank item that deserialize or copyFrom can fill. copyFrom takes values from
 * another GameItem, and toString builds a flat text of all values.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
    /// <summary>
    /// The attribute matters only to reflection-based serializers; the hand-written BinaryWriter
    /// format below does not depend on it.
    /// </summary>
    [System.Serializable]
    public class GameItem : AbstractContent {
        /// <summary>
        /// Every field starts at 0 through the implicit int conversion of ObscuredInt, so a
        /// NewInstance result reads as all zeros until it is filled.
        /// </summary>
        private ObscuredInt itemId = 0;
        public ObscuredInt getItemId() {
            return itemId;
        }
        public void setItemId(ObscuredInt value) {
            itemId = value;
        }
        private ObscuredInt itemRarity = 0;
        public ObscuredInt getItemRarity() {
            return itemRarity;
        }
        public void setItemRarity(ObscuredInt value) {
            itemRarity = value;
        }
        private ObscuredInt itemMapId = 0;
        public ObscuredInt getItemMapId() {
            return itemMapId;
        }
        public void setItemMapId(ObscuredInt value) {
            itemMapId = value;
        }
        private ObscuredInt itemTabId = 0;
        public ObscuredInt getItemTabId() {
            return itemTabId;
        }
        public void setItemTabId(ObscuredInt value) {
            itemTabId = value;
        }
        private ObscuredInt itemReplaceType = 0;
        public ObscuredInt getItemReplaceType() {
            return itemReplaceType;
        }
        public void setItemReplaceType(ObscuredInt value) {
            itemReplaceType = value;
        }
        private ObscuredInt itemType = 0;
        public ObscuredInt getItemType() {
            return itemType;
        }
        public void setItemType(ObscuredInt value) {
            itemType = value;
        }
        /// <summary>
        /// itemEffect and itemSalePrice are the only doubles here; they take 8 bytes each in the
        /// stream, while every ObscuredInt field takes 4.
        /// </summary>
        private ObscuredDouble itemEffect = 0;
        public ObscuredDouble getItemEffect() {
            return itemEffect;
        }
        public void setItemEffect(ObscuredDouble value) {
            itemEffect = value;
        }
        private ObscuredInt itemPurchased = 0;
        public ObscuredInt getItemPurchased() {
            return itemPurchased;
        }
        public void setItemPurchased(ObscuredInt value) {
            itemPurchased = value;
        }
        private ObscuredInt itemIsUsing = 0;
        public ObscuredInt getItemIsUsing() {
            return itemIsUsing;
        }
        public void setItemIsUsing(ObscuredInt value) {
            itemIsUsing = value;
        }
        private ObscuredInt itemMaxPurchase= 0;
        public ObscuredInt getItemMaxPurchase() {
            return itemMaxPurchase;
        }
        public void setItemMaxPurchase(ObscuredInt value) {
            itemMaxPurchase = value;
        }
        private ObscuredDouble itemSalePrice = 0;
        public ObscuredDouble getItemSalePrice() {
            return itemSalePrice;
        }
        public void setItemSalePrice(ObscuredDouble value) {
            itemSalePrice = value;
        }
        private ObscuredInt itemUnlockLv = 0;
        public ObscuredInt getItemUnlockLv() {
            return itemUnlockLv;
        }
        public void setItemUnlockLv(ObscuredInt value) {
            itemUnlockLv = value;
        }
        private ObscuredInt itemFameValue = 0;
        public ObscuredInt getItemFameValue() {
            return itemFameValue;
        }
        public void setItemFameValue(ObscuredInt value) {
            itemFameValue = value;
        }
        private ObscuredInt itemSpeedValue = 0;
        public ObscuredInt getItemSpeedValue() {
            return itemSpeedValue;
        }
        public void setItemSpeedValue(ObscuredInt value) {
            itemSpeedValue = value;
        }
        private ObscuredInt itemCharismaValue = 0;
        public ObscuredInt getItemCharismaValue() {
            return itemCharismaValue;
        }
        public void setItemCharismaValue(ObscuredInt value) {
            itemCharismaValue = value;
        }
        private ObscuredInt itemProfitValue = 0;
        public ObscuredInt getItemProfitValue() {
            return itemProfitValue;
        }
        public void setItemProfitValue(ObscuredInt value) {
            itemProfitValue = value;
        }
        /// <summary>
        /// Writes the base content first, then the 16 fields in a fixed order. Each ObscuredInt
        /// goes through its implicit int conversion to Write(int), and each ObscuredDouble goes to
        /// Write(double). After the base bytes the item adds 14 × 4 + 2 × 8 = 72 bytes. Reordering,
        /// adding or removing a line here without the same change in deserialize shifts every later
        /// read.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
            base.serialize(writer);
            writer.Write(itemId);
            writer.Write(itemRarity);
            writer.Write(itemMapId);
            writer.Write(itemTabId);
            writer.Write(itemReplaceType);
            writer.Write(itemType);
            writer.Write(itemEffect);
            writer.Write(itemPurchased);
            writer.Write(itemIsUsing);
            writer.Write(itemMaxPurchase);
            writer.Write(itemSalePrice);
            writer.Write(itemUnlockLv);
            writer.Write(itemFameValue);
            writer.Write(itemSpeedValue);
            writer.Write(itemCharismaValue);
            writer.Write(itemProfitValue);
        }
        /// <summary>
        /// Reads back in exactly the order serialize wrote, assigning each int or double through
        /// the implicit conversion to the obscured type. If the stream ends early, ReadInt32 or
        /// ReadDouble throws EndOfStreamException, and the fields read so far have already been
        /// replaced.
        /// </summary>
        public override void deserialize(BinaryReader reader) {
            base.deserialize(reader);
            itemId = reader.ReadInt32();
            itemRarity = reader.ReadInt32();
            itemMapId = reader.ReadInt32();
            itemTabId = reader.ReadInt32();
            itemReplaceType = reader.ReadInt32();
            itemType = reader.ReadInt32();
            // This ReadDouble and the one for itemSalePrice must line up with the two doubles
            // written; reading either as Int32 would misalign all following fields.
            itemEffect = reader.ReadDouble();
            itemPurchased = reader.ReadInt32();
            itemIsUsing = reader.ReadInt32();
            itemMaxPurchase = reader.ReadInt32();
            itemSalePrice = reader.ReadDouble();
            itemUnlockLv = reader.ReadInt32();
            itemFameValue = reader.ReadInt32();
            itemSpeedValue = reader.ReadInt32();
            itemCharismaValue = reader.ReadInt32();
            itemProfitValue = reader.ReadInt32();
        }
        /// <summary>
        /// Returns a fresh GameItem with every field declared here at zero.
        /// </summary>
        public override IContent NewInstance() {
            return new GameItem();
        }
        /// <summary>
        /// The lowercase name makes this a separate method that does not override object.ToString.
        /// Values are appended with no separator, so itemId 12 followed by itemRarity 3 gives
        /// "123", the same text as 1 followed by 23.
        /// </summary>
        public string toString() {
            string r = string.Empty;
            r += itemId;
            r += itemRarity;
            r += itemMapId;
            r += itemTabId;
            r += itemReplaceType;
            r += itemType;
            r += itemEffect;
            r += itemPurchased;
            r += itemIsUsing;
            r += itemMaxPurchase;
            r += itemSalePrice;
            r += itemUnlockLv;
            r += itemFameValue;
            r += itemSpeedValue;
            r += itemCharismaValue;
            r += itemProfitValue;
            return r;
        }
        /// <summary>
        /// Does nothing when copyTarget is null or not a GameItem, since the is test fails for
        /// both. Otherwise it assigns every field declared in this class from the target's getters,
        /// in the same order serialize uses.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is GameItem) {
                GameItem target = (GameItem)copyTarget;
                itemId = target.getItemId();
                itemRarity = target.getItemRarity();
                itemMapId = target.getItemMapId();
                itemTabId = target.getItemTabId();
                itemReplaceType = target.getItemReplaceType();
                itemType = target.getItemType();
                itemEffect = target.getItemEffect();
                itemPurchased = target.getItemPurchased();
                itemIsUsing = target.getItemIsUsing();
                itemMaxPurchase = target.getItemMaxPurchase();
                itemSalePrice = target.getItemSalePrice();
                itemUnlockLv = target.getItemUnlockLv();
                itemFameValue = target.getItemFameValue();
                itemSpeedValue = target.getItemSpeedValue();
                itemCharismaValue = target.getItemCharismaValue();
                itemProfitValue = target.getItemProfitValue();
            }
        }
    }
}
