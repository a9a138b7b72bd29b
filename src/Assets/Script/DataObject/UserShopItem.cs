/*
 * Holds one shop item's state for a player and moves it between memory and a binary stream. Most
 * numbers live in ObscuredInt or ObscuredDouble fields, while the name is a plain string and the
 * three time fields are plain long. Values convert implicitly to and from int and double wherever
 * they meet the stream. serialize and deserialize must agree on field order and width after the
 * base class's own data, and copyFrom and toString walk the fields in that same order.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    /// <summary>
    /// The Serializable attribute is separate from the hand-written binary format below, which
    /// depends only on serialize and deserialize.
    /// </summary>
    [Serializable]
    public class UserShopItem : AbstractContent
    {
        /// <summary>
        /// ObscuredInt keeps its value encoded in memory and converts implicitly to and from int.
        /// The initializers start every number at zero and the name as an empty string, which is
        /// the state the empty constructor and NewInstance return.
        /// </summary>
        private ObscuredInt shopItemID = 0;
        private ObscuredInt shopItemLevel = 0;
        private string shopItemName = string.Empty;
        /// <summary>
        /// Stock, rate, costs, success rate, XP and sales price are doubles, so each takes 8 bytes
        /// in the stream.
        /// </summary>
        private ObscuredDouble shopItemStock = 0;
        private ObscuredDouble shopItemRate = 0;
        private ObscuredDouble shopItemCost = 0;
        private ObscuredDouble shopItemUpgradeCost = 0;
        private ObscuredInt shopItemBelongRoomID = 0;
        private ObscuredDouble shopItemSuccessRate = 0;
        private ObscuredDouble shopItemGainXP = 0;
        private ObscuredDouble shopItemSalesPrice = 0;
        /// <summary>
        /// Res1 and Res2 each pair with a Value field, and all four are stored and copied as
        /// separate ints.
        /// </summary>
        private ObscuredInt shopItemRes1 = 0;
        private ObscuredInt shopItemRes1Value = 0;
        private ObscuredInt shopItemRes2 = 0;
        private ObscuredInt shopItemRes2Value = 0;
        /// <summary>
        /// The three time fields are plain long rather than obscured, and each is written as an
        /// 8-byte Int64.
        /// </summary>
        private long shopItemTotalTime = 0;
        private long shopItemEndTime = 0;
        private long shopItemLastCollectTime = 0;
        private ObscuredInt shopItemUnlockOfficeLevel = 0;

        public UserShopItem()
        {

        }

        /// <summary>
        /// The getters and setters below pass values straight through, with no range, sign or null
        /// checks.
        /// </summary>
        public ObscuredInt getShopItemID()
        {
            return this.shopItemID;
        }

        public void setShopItemID(ObscuredInt value)
        {
            this.shopItemID = value;
        }

        public ObscuredInt getShopItemLevel()
        {
            return this.shopItemLevel;
        }

        public void setShopItemLevel(ObscuredInt value)
        {
            this.shopItemLevel = value;
        }

        public string getShopItemName()
        {
            return this.shopItemName;
        }

        public void setShopItemName(string value)
        {
            this.shopItemName = value;
        }

        public ObscuredDouble getShopItemStock()
        {
            return this.shopItemStock;
        }

        public void setShopItemStock(ObscuredDouble value)
        {
            this.shopItemStock = value;
        }

        public ObscuredDouble getShopItemRate()
        {
            return this.shopItemRate;
        }

        public void setShopItemRate(ObscuredDouble value)
        {
            this.shopItemRate = value;
        }

        public ObscuredDouble getShopItemCost()
        {
            return this.shopItemCost;
        }

        public void setShopItemCost(ObscuredDouble value)
        {
            this.shopItemCost = value;
        }

        public ObscuredDouble getShopItemUpgradeCost()
        {
            return this.shopItemUpgradeCost;
        }

        public void setShopItemUpgradeCost(ObscuredDouble value)
        {
            this.shopItemUpgradeCost = value;
        }

        public ObscuredInt getShopItemBelongRoomID()
        {
            return this.shopItemBelongRoomID;
        }

        public void setShopItemBelongRoomID(ObscuredInt value)
        {
            this.shopItemBelongRoomID = value;
        }

        public ObscuredDouble getShopItemSuccessRate()
        {
            return this.shopItemSuccessRate;
        }

        public void setShopItemSuccessRate(ObscuredDouble value)
        {
            this.shopItemSuccessRate = value;
        }

        public ObscuredDouble getShopItemGainXP()
        {
            return this.shopItemGainXP;
        }

        public void setShopItemGainXP(ObscuredDouble value)
        {
            this.shopItemGainXP = value;
        }

        public ObscuredDouble getShopItemSalesPrice()
        {
            return this.shopItemSalesPrice;
        }

        public void setShopItemSalesPrice(ObscuredDouble value)
        {
            this.shopItemSalesPrice = value;
        }

        public ObscuredInt getShopItemRes1()
        {
            return this.shopItemRes1;
        }

        public void setShopItemRes1(ObscuredInt value)
        {
            this.shopItemRes1 = value;
        }

        public ObscuredInt getShopItemRes1Value()
        {
            return this.shopItemRes1Value;
        }

        public void setShopItemRes1Value(ObscuredInt value)
        {
            this.shopItemRes1Value = value;
        }

        public ObscuredInt getShopItemRes2()
        {
            return this.shopItemRes2;
        }

        public void setShopItemRes2(ObscuredInt value)
        {
            this.shopItemRes2 = value;
        }

        public ObscuredInt getShopItemRes2Value()
        {
            return this.shopItemRes2Value;
        }

        public void setShopItemRes2Value(ObscuredInt value)
        {
            this.shopItemRes2Value = value;
        }

        public long getShopItemTotalTime()
        {
            return this.shopItemTotalTime;
        }

        public void setShopItemTotalTime(long value)
        {
            this.shopItemTotalTime = value;
        }

        public long getShopItemEndTime()
        {
            return this.shopItemEndTime;
        }

        public void setShopItemEndTime(long value)
        {
            this.shopItemEndTime = value;
        }

        public long getShopItemLastCollectTime()
        {
            return this.shopItemLastCollectTime;
        }

        public void setShopItemLastCollectTime(long value)
        {
            this.shopItemLastCollectTime = value;
        }

        public ObscuredInt getShopItemUnlockOfficeLevel()
        {
            return this.shopItemUnlockOfficeLevel;
        }

        public void setShopItemUnlockOfficeLevel(ObscuredInt value)
        {
            this.shopItemUnlockOfficeLevel = value;
        }

        /// <summary>
        /// Writes the base class data first and then each field at a fixed width. Each ObscuredInt
        /// goes through its int conversion as 4 bytes, each ObscuredDouble as an 8-byte double, and
        /// each long as 8 bytes. Adding, removing or reordering a field means changing deserialize
        /// at the same position, or every later read lands on the wrong bytes.
        /// </summary>
        public override void serialize(System.IO.BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write(this.shopItemID);
            writer.Write(this.shopItemLevel);
            // The name goes through the base putString. deserialize reads it back as a 32-bit byte
            // count followed by that many UTF-8 bytes, so putString's output has to match that
            // layout.
            this.putString(this.shopItemName, writer);
            writer.Write(this.shopItemStock);
            writer.Write(this.shopItemRate);
            writer.Write(this.shopItemCost);
            writer.Write(this.shopItemUpgradeCost);
            writer.Write(this.shopItemBelongRoomID);
            writer.Write(this.shopItemSuccessRate);
            writer.Write(this.shopItemGainXP);
            writer.Write(this.shopItemSalesPrice);
            writer.Write(this.shopItemRes1);
            writer.Write(this.shopItemRes1Value);
            writer.Write(this.shopItemRes2);
            writer.Write(this.shopItemRes2Value);
            writer.Write(this.shopItemTotalTime);
            writer.Write(this.shopItemEndTime);
            writer.Write(this.shopItemLastCollectTime);
            writer.Write(this.shopItemUnlockOfficeLevel);
        }

        /// <summary>
        /// Reads exactly the order and widths serialize writes. After the base data it consumes 8
        /// ints (32 bytes), 7 doubles (56 bytes), 3 longs (24 bytes) and a 4-byte name length,
        /// which is 116 bytes, plus the name. A four-letter ASCII name such as "Shop" therefore
        /// makes 120 bytes.
        /// </summary>
        public override void deserialize(System.IO.BinaryReader reader)
        {
            base.deserialize(reader);
            this.shopItemID = reader.ReadInt32();
            this.shopItemLevel = reader.ReadInt32();
            // The length is read into an ObscuredInt and converted back to int for ReadBytes. A
            // negative count makes ReadBytes throw. A stream that ends early returns fewer bytes,
            // and the following ReadDouble then fails at end of stream.
            ObscuredInt n = reader.ReadInt32();
            // Encoding.UTF8 replaces invalid byte sequences with the Unicode replacement character
            // instead of throwing.
            this.shopItemName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(n));
            this.shopItemStock = reader.ReadDouble();
            this.shopItemRate = reader.ReadDouble();
            this.shopItemCost = reader.ReadDouble();
            this.shopItemUpgradeCost = reader.ReadDouble();
            this.shopItemBelongRoomID = reader.ReadInt32();
            this.shopItemSuccessRate = reader.ReadDouble();
            this.shopItemGainXP = reader.ReadDouble();
            this.shopItemSalesPrice = reader.ReadDouble();
            this.shopItemRes1 = reader.ReadInt32();
            this.shopItemRes1Value = reader.ReadInt32();
            this.shopItemRes2 = reader.ReadInt32();
            this.shopItemRes2Value = reader.ReadInt32();
            // Each time value is read as Int64 to match the 8-byte longs that serialize writes.
            this.shopItemTotalTime = reader.ReadInt64();
            this.shopItemEndTime = reader.ReadInt64();
            this.shopItemLastCollectTime = reader.ReadInt64();
            this.shopItemUnlockOfficeLevel = reader.ReadInt32();
        }

        /// <summary>
        /// Returns a blank item with every field at its initial zero or empty value, which
        /// deserialize or copyFrom can then fill.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserShopItem();
        }

        /// <summary>
        /// This lowercase toString is a separate method, not an override of object.ToString, so
        /// string interpolation or concatenation of the object does not call it. It appends each
        /// field's text in serialization order with no separator. For example, ID 3 and level 12
        /// make the result begin "312".
        /// </summary>
        public string toString()
        {
            string res = string.Empty;
            res += this.shopItemID.ToString();
            res += this.shopItemLevel.ToString();
            res += this.shopItemName;
            res += this.shopItemStock.ToString();
            res += this.shopItemRate.ToString();
            res += this.shopItemCost.ToString();
            res += this.shopItemUpgradeCost.ToString();
            res += this.shopItemBelongRoomID.ToString();
            res += this.shopItemSuccessRate.ToString();
            res += this.shopItemGainXP.ToString();
            res += this.shopItemSalesPrice.ToString();
            res += this.shopItemRes1.ToString();
            res += this.shopItemRes1Value.ToString();
            res += this.shopItemRes2.ToString();
            res += this.shopItemRes2Value.ToString();
            res += this.shopItemTotalTime.ToString();
            res += this.shopItemEndTime.ToString();
            res += this.shopItemLastCollectTime.ToString();
            res += this.shopItemUnlockOfficeLevel.ToString();
            return res;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // When the argument is not a UserShopItem, including null, the is test fails and this
            // object is left unchanged.
            if (copyTarget is UserShopItem)
            {
                // Copies every field through the matching getter and setter pairs, in the same
                // order as serialize. The name string is shared between both objects, which is
                // harmless because strings are immutable.
                UserShopItem target = (UserShopItem)copyTarget;
                this.setShopItemID(target.getShopItemID());
                this.setShopItemLevel(target.getShopItemLevel());
                this.setShopItemName(target.getShopItemName());
                this.setShopItemStock(target.getShopItemStock());
                this.setShopItemRate(target.getShopItemRate());
                this.setShopItemCost(target.getShopItemCost());
                this.setShopItemUpgradeCost(target.getShopItemUpgradeCost());
                this.setShopItemBelongRoomID(target.getShopItemBelongRoomID());
                this.setShopItemSuccessRate(target.getShopItemSuccessRate());
                this.setShopItemGainXP(target.getShopItemGainXP());
                this.setShopItemSalesPrice(target.getShopItemSalesPrice());
                this.setShopItemRes1(target.getShopItemRes1());
                this.setShopItemRes1Value(target.getShopItemRes1Value());
                this.setShopItemRes2(target.getShopItemRes2());
                this.setShopItemRes2Value(target.getShopItemRes2Value());
                this.setShopItemTotalTime(target.getShopItemTotalTime());
                this.setShopItemEndTime(target.getShopItemEndTime());
                this.setShopItemLastCollectTime(target.getShopItemLastCollectTime());
                this.setShopItemUnlockOfficeLevel(target.getShopItemUnlockOfficeLevel());
            }
        }
    }
}
