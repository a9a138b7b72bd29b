/*
 * Holds the saved state of one shop room (a plain value such as level, stock or upgrade cost in
 * each field, plus three keyed collections of shop items and employees) and turns it into a binary
 * stream and back. serialize and deserialize walk the fields in one fixed order: the base content,
 * then the scalar fields, then three count-prefixed maps, then the trailing build and profit
 * fields. deserialize must read exactly what serialize wrote, so any field added, removed or
 * reordered has to change both methods together. copyFrom fills this room from another instance,
 * copying each map entry into a new object. NewInstance acts as a factory that returns an empty
 * room.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    /// <summary>
    /// The Serializable attribute does not shape the stream below; that byte layout comes only from
    /// the serialize and deserialize overrides.
    /// </summary>
    [System.Serializable()]
    public class UserShopRoom : AbstractContent
    {

        /// <summary>
        /// The declaration order of these fields from here down to the trend counter is the same
        /// order serialize writes them, which makes the stream layout easy to check against the
        /// class.
        /// </summary>
        private ObscuredInt userShopRoomIndex = 0;
        private ObscuredInt userShopRoomID = 0;
        private string userShopRoomName = string.Empty;
        private ObscuredInt userShopRoomType = 0;
        private ObscuredInt userShopRoomEventType = 0;
        private ObscuredInt userShopRoomLevel = 0;

        /// <summary>
        /// Starts at 1, unlike the other counters, so a freshly built or NewInstance room reports 1
        /// here until deserialize or copyFrom overwrites it.
        /// </summary>
        private ObscuredInt userShopRoomUnlockItem = 1;

        private ObscuredInt userShopRoomExp = 0;
        private ObscuredInt userShopRoomVisitor = 0;
        private ObscuredInt userShopRoomMaxCap = 0;
        /// <summary>
        /// Stored as a double and written as an 8-byte value, while the surrounding ints take 4
        /// bytes each, so its place in the stream must stay fixed.
        /// </summary>
        private ObscuredDouble userShopRoomVisitorLike = 0;

        private ObscuredInt userShopRoomStock = 0;
        private ObscuredInt userShopRoomStockMax = 0;
        private ObscuredInt userShopRoomReq1 = 0;
        private ObscuredInt userShopRoomReq2 = 0;
        private ObscuredInt userShopRoomUpgradeCost = 0;
        private ObscuredInt userShopRoomUpgradeTime = 0;
        private ObscuredInt userShopRoomTrendItem = 0;
        private ObscuredInt userShopRoomTrendNextItemCount = 0;

        /// <summary>
        /// 상점 재고 Map 
        /// item_index
        /// UserShopItem
        /// </summary>
        private Dictionary<ObscuredInt, UserShopItem> userShopRoomItemMap = new Dictionary<ObscuredInt, UserShopItem>();

        /// <summary>
        /// 현재 판매 중인 고용인 Map 
        /// emp_index
        /// UserEmployee
        /// </summary>
        private Dictionary<ObscuredInt, UserEmployee> userShopRoomEmployeeMap = new Dictionary<ObscuredInt, UserEmployee>();

        /// <summary>
        /// 현재 실제 판매 중인 아이템 Map 
        /// item_index
        /// UserShopItem
        /// </summary>
        private Dictionary<ObscuredInt, UserShopItem> userShopRoomSellingMap = new Dictionary<ObscuredInt, UserShopItem>();

        /// <summary>
        /// The money pool and the fields after it are written after all three maps, so a reader
        /// only reaches them once every map entry has been consumed.
        /// </summary>
        private ObscuredDouble userShopRoomMoneyPool = 0;
        /// <summary>
        /// A plain long rather than an obscured type; it is written and read as an 8-byte Int64.
        /// </summary>
        private long userBuildUpradeFinishTime;
        private ObscuredInt userBuildStatus = 0;

        /// <summary>
        /// Defaults to 2 rather than 0, so an unloaded room already has this queue capacity.
        /// </summary>
        private ObscuredInt userRoomMaxQueueCap = 2;
        private ObscuredInt userShopRoomUnlockLevel = 0;
        private ObscuredInt userShopRoomUpgradeCurve = 0;
        private ObscuredDouble userShopRoomUnitProfit = 0;
        private ObscuredDouble userShopRoomManagerProfit = 0;
        private ObscuredDouble userShopRoomBuff = 0;


        public UserShopRoom()
        {

        }

        /// <summary>
        /// The scalar getters and setters below pass values through with no checks, so negative
        /// levels, or stock above the stock maximum, are stored exactly as given.
        /// </summary>
        public ObscuredInt getUserShopRoomIndex()
        {
            return userShopRoomIndex;
        }

        public void setUserShopRoomIndex(ObscuredInt value)
        {
            userShopRoomIndex = value;
        }
        public ObscuredInt getUserShopRoomID()
        {
            return userShopRoomID;
        }

        public void setUserShopRoomID(ObscuredInt value)
        {
            userShopRoomID = value;
        }
        public string getUserShopRoomName()
        {
            return userShopRoomName;
        }

        public void setUserShopRoomName(string value)
        {
            userShopRoomName = value;
        }
        public ObscuredInt getUserShopRoomType()
        {
            return userShopRoomType;
        }

        public void setUserShopRoomType(ObscuredInt value)
        {
            userShopRoomType = value;
        }
        public ObscuredInt getUserShopRoomEventType()
        {
            return userShopRoomEventType;
        }

        public void setUserShopRoomEventType(ObscuredInt value)
        {
            userShopRoomEventType = value;
        }
        public ObscuredInt getUserShopRoomLevel()
        {
            return userShopRoomLevel;
        }

        public void setUserShopRoomLevel(ObscuredInt value)
        {
            userShopRoomLevel = value;
        }
        public ObscuredInt getUserShopRoomUnlockItem()
        {
            return userShopRoomUnlockItem;
        }

        public void setUserShopRoomUnlockItem(ObscuredInt value)
        {
            userShopRoomUnlockItem = value;
        }
        public ObscuredInt getUserShopRoomExp()
        {
            return userShopRoomExp;
        }

        public void setUserShopRoomExp(ObscuredInt value)
        {
            userShopRoomExp = value;
        }
        public ObscuredInt getUserShopRoomVisitor()
        {
            return userShopRoomVisitor;
        }

        public void setUserShopRoomVisitor(ObscuredInt value)
        {
            userShopRoomVisitor = value;
        }
        public ObscuredInt getUserShopRoomMaxCap()
        {
            return userShopRoomMaxCap;
        }

        public void setUserShopRoomMaxCap(ObscuredInt value)
        {
            userShopRoomMaxCap = value;
        }
        public ObscuredDouble getUserShopRoomVisitorLike()
        {
            return userShopRoomVisitorLike;
        }

        public void setUserShopRoomVisitorLike(ObscuredDouble value)
        {
            userShopRoomVisitorLike = value;
        }
        public ObscuredInt getUserShopRoomStock()
        {
            return userShopRoomStock;
        }

        public void setUserShopRoomStock(ObscuredInt value)
        {
            userShopRoomStock = value;
        }
        public ObscuredInt getUserShopRoomStockMax()
        {
            return userShopRoomStockMax;
        }

        public void setUserShopRoomStockMax(ObscuredInt value)
        {
            userShopRoomStockMax = value;
        }
        public ObscuredInt getUserShopRoomReq1()
        {
            return userShopRoomReq1;
        }

        public void setUserShopRoomReq1(ObscuredInt value)
        {
            userShopRoomReq1 = value;
        }
        public ObscuredInt getUserShopRoomReq2()
        {
            return userShopRoomReq2;
        }

        public void setUserShopRoomReq2(ObscuredInt value)
        {
            userShopRoomReq2 = value;
        }
        public ObscuredInt getUserShopRoomUpgradeCost()
        {
            return userShopRoomUpgradeCost;
        }

        public void setUserShopRoomUpgradeCost(ObscuredInt value)
        {
            userShopRoomUpgradeCost = value;
        }
        public ObscuredInt getUserShopRoomUpgradeTime()
        {
            return userShopRoomUpgradeTime;
        }

        public void setUserShopRoomUpgradeTime(ObscuredInt value)
        {
            userShopRoomUpgradeTime = value;
        }
        public ObscuredInt getUserShopRoomTrendItem()
        {
            return userShopRoomTrendItem;
        }

        public void setUserShopRoomTrendItem(ObscuredInt value)
        {
            userShopRoomTrendItem = value;
        }
        public ObscuredInt getUserShopRoomTrendNextItemCount()
        {
            return userShopRoomTrendNextItemCount;
        }

        public void setUserShopRoomTrendNextItemCount(ObscuredInt value)
        {
            userShopRoomTrendNextItemCount = value;
        }
        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller adding or removing entries
        /// changes this room and what the next serialize call writes.
        /// </summary>
        public Dictionary<ObscuredInt, UserShopItem> getUserShopRoomItemMap()
        {
            return userShopRoomItemMap;
        }

        /// <summary>
        /// Stores the given dictionary reference as is; a null value here makes serialize,
        /// deserialize and copyFrom fail when they call Count, Clear or enumerate the map.
        /// </summary>
        public void setUserShopRoomItemMap(Dictionary<ObscuredInt, UserShopItem> value)
        {
            userShopRoomItemMap = value;
        }
        public Dictionary<ObscuredInt, UserEmployee> getUserShopRoomEmployeeMap()
        {
            return userShopRoomEmployeeMap;
        }

        public void setUserShopRoomEmployeeMap(Dictionary<ObscuredInt, UserEmployee> value)
        {
            userShopRoomEmployeeMap = value;
        }
        public Dictionary<ObscuredInt, UserShopItem> getUserShopRoomSellingMap()
        {
            return userShopRoomSellingMap;
        }

        public void setUserShopRoomSellingMap(Dictionary<ObscuredInt, UserShopItem> value)
        {
            userShopRoomSellingMap = value;
        }
        /// <summary>
        /// The money pool is a double, so large values keep their magnitude but can lose precision
        /// in the low digits.
        /// </summary>
        public ObscuredDouble getUserShopRoomMoneyPool()
        {
            return userShopRoomMoneyPool;
        }

        public void setUserShopRoomMoneyPool(ObscuredDouble value)
        {
            userShopRoomMoneyPool = value;
        }
        public long getUserBuildUpradeFinishTime()
        {
            return userBuildUpradeFinishTime;
        }

        public void setUserBuildUpradeFinishTime(long value)
        {
            userBuildUpradeFinishTime = value;
        }
        public ObscuredInt getUserBuildStatus()
        {
            return userBuildStatus;
        }

        public void setUserBuildStatus(ObscuredInt value)
        {
            userBuildStatus = value;
        }
        public ObscuredInt getUserRoomMaxQueueCap()
        {
            return userRoomMaxQueueCap;
        }

        public void setUserRoomMaxQueueCap(ObscuredInt value)
        {
            userRoomMaxQueueCap = value;
        }
        public ObscuredInt getUserShopRoomUnlockLevel()
        {
            return userShopRoomUnlockLevel;
        }

        public void setUserShopRoomUnlockLevel(ObscuredInt value)
        {
            userShopRoomUnlockLevel = value;
        }
        public ObscuredInt getUserShopRoomUpgradeCurve()
        {
            return userShopRoomUpgradeCurve;
        }

        public void setUserShopRoomUpgradeCurve(ObscuredInt value)
        {
            userShopRoomUpgradeCurve = value;
        }
        public ObscuredDouble getUserShopRoomUnitProfit()
        {
            return userShopRoomUnitProfit;
        }

        public void setUserShopRoomUnitProfit(ObscuredDouble value)
        {
            userShopRoomUnitProfit = value;
        }
        public ObscuredDouble getUserShopRoomManagerProfit()
        {
            return userShopRoomManagerProfit;
        }

        public void setUserShopRoomManagerProfit(ObscuredDouble value)
        {
            userShopRoomManagerProfit = value;
        }
        public ObscuredDouble getUserShopRoomBuff()
        {
            return userShopRoomBuff;
        }

        public void setUserShopRoomBuff(ObscuredDouble value)
        {
            userShopRoomBuff = value;
        }

        /// <summary>
        /// Writes every field in a fixed order that deserialize mirrors step for step. Ints take 4
        /// bytes, doubles 8 and the finish time 8, and each map writes a count followed by its
        /// pairs.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            // The base content comes first because deserialize calls base.deserialize before
            // reading any field of this class.
            base.serialize(writer);
            writer.Write((Int32)userShopRoomIndex);
            writer.Write((Int32)userShopRoomID);
            // deserialize reads the name back as a 32-bit byte length followed by that many UTF-8
            // bytes, so putString's output must keep that shape.
            putString(this.userShopRoomName, writer);
            writer.Write((Int32)userShopRoomType);
            writer.Write((Int32)userShopRoomEventType);
            writer.Write((Int32)userShopRoomLevel);
            writer.Write((Int32)userShopRoomUnlockItem);
            writer.Write((Int32)userShopRoomExp);
            writer.Write((Int32)userShopRoomVisitor);
            writer.Write((Int32)userShopRoomMaxCap);
            writer.Write((double)userShopRoomVisitorLike);
            writer.Write((Int32)userShopRoomStock);
            writer.Write((Int32)userShopRoomStockMax);
            writer.Write((Int32)userShopRoomReq1);
            writer.Write((Int32)userShopRoomReq2);
            writer.Write((Int32)userShopRoomUpgradeCost);
            writer.Write((Int32)userShopRoomUpgradeTime);
            writer.Write((Int32)userShopRoomTrendItem);
            writer.Write((Int32)userShopRoomTrendNextItemCount);
            // Count is written before the pairs so the reader knows how many key and value records
            // follow; an empty map writes only a zero.
            writer.Write(userShopRoomItemMap.Count);
            // Pairs are written in the dictionary's enumeration order, and the reader adds them in
            // the same order it meets them in the stream.
            foreach (KeyValuePair<ObscuredInt, UserShopItem> obj in userShopRoomItemMap)
            {
                writer.Write((Int32)obj.Key);
                // Each value writes its own fields right after its 4-byte key, so UserShopItem's
                // serialize and deserialize must stay in step for this stream to parse.
                obj.Value.serialize(writer);
            }
            writer.Write(userShopRoomEmployeeMap.Count);
            foreach (KeyValuePair<ObscuredInt, UserEmployee> obj in userShopRoomEmployeeMap)
            {
                writer.Write((Int32)obj.Key);
                obj.Value.serialize(writer);
            }
            writer.Write(userShopRoomSellingMap.Count);
            foreach (KeyValuePair<ObscuredInt, UserShopItem> obj in userShopRoomSellingMap)
            {
                writer.Write((Int32)obj.Key);
                obj.Value.serialize(writer);
            }
            // Fields after the maps follow in the same order deserialize reads them: money pool,
            // finish time, status, queue cap, unlock level, curve, then the three profit and buff
            // doubles.
            writer.Write((double)userShopRoomMoneyPool);
            writer.Write(userBuildUpradeFinishTime);
            writer.Write((Int32)userBuildStatus);
            writer.Write((Int32)userRoomMaxQueueCap);
            writer.Write((Int32)userShopRoomUnlockLevel);
            writer.Write((Int32)userShopRoomUpgradeCurve);
            writer.Write((double)userShopRoomUnitProfit);
            writer.Write((double)userShopRoomManagerProfit);
            writer.Write((double)userShopRoomBuff);

        }
        /// <summary>
        /// Rebuilds this room from a stream written by serialize, reading each field in the same
        /// order. A stream that ends early makes the BinaryReader throw partway, leaving the fields
        /// read so far already replaced.
        /// </summary>
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            userShopRoomIndex = (ObscuredInt)reader.ReadInt32();
            userShopRoomID = (ObscuredInt)reader.ReadInt32();
            // The length counts bytes, not characters, so a name of three Korean syllables arrives
            // as length 9, since each takes 3 bytes in UTF-8.
            ObscuredInt userShopRoomNameLen = (ObscuredInt)reader.ReadInt32();
            // ReadBytes returns fewer bytes if the stream ends first, and only those bytes are
            // decoded into the name.
            this.userShopRoomName = Encoding.UTF8.GetString(reader.ReadBytes(userShopRoomNameLen));
            userShopRoomType = (ObscuredInt)reader.ReadInt32();
            userShopRoomEventType = (ObscuredInt)reader.ReadInt32();
            userShopRoomLevel = (ObscuredInt)reader.ReadInt32();
            userShopRoomUnlockItem = (ObscuredInt)reader.ReadInt32();
            userShopRoomExp = (ObscuredInt)reader.ReadInt32();
            userShopRoomVisitor = (ObscuredInt)reader.ReadInt32();
            userShopRoomMaxCap = (ObscuredInt)reader.ReadInt32();
            userShopRoomVisitorLike = (ObscuredDouble)reader.ReadDouble();
            userShopRoomStock = (ObscuredInt)reader.ReadInt32();
            userShopRoomStockMax = (ObscuredInt)reader.ReadInt32();
            userShopRoomReq1 = (ObscuredInt)reader.ReadInt32();
            userShopRoomReq2 = (ObscuredInt)reader.ReadInt32();
            userShopRoomUpgradeCost = (ObscuredInt)reader.ReadInt32();
            userShopRoomUpgradeTime = (ObscuredInt)reader.ReadInt32();
            userShopRoomTrendItem = (ObscuredInt)reader.ReadInt32();
            userShopRoomTrendNextItemCount = (ObscuredInt)reader.ReadInt32();
            ObscuredInt userShopRoomItemMapSz = (ObscuredInt)reader.ReadInt32();
            // Clearing first means loading into an existing room replaces its map instead of
            // merging with entries left from earlier.
            userShopRoomItemMap.Clear();
            // A count of 0 or a negative count skips the loop and leaves the map empty, and the
            // next read then starts at the employee map count.
            for (ObscuredInt i = 0; i < userShopRoomItemMapSz; i++)
            {
                ObscuredInt key = (ObscuredInt)reader.ReadInt32();
                // A new object is made for each entry and fills itself from the stream, so no
                // entries are shared with an earlier load.
                UserShopItem val = new UserShopItem();
                val.deserialize(reader);
                // Dictionary.Add throws an ArgumentException if the stream holds the same key
                // twice, stopping the load partway through this map.
                userShopRoomItemMap.Add(key, val);
            }
            ObscuredInt userShopRoomEmployeeMapSz = (ObscuredInt)reader.ReadInt32();
            userShopRoomEmployeeMap.Clear();
            for (ObscuredInt i = 0; i < userShopRoomEmployeeMapSz; i++)
            {
                ObscuredInt key = (ObscuredInt)reader.ReadInt32();
                UserEmployee val = new UserEmployee();
                val.deserialize(reader);
                // Employee entries follow the same rule: a repeated key in the stream throws
                // instead of overwriting.
                userShopRoomEmployeeMap.Add(key, val);
            }
            ObscuredInt userShopRoomSellingMapSz = (ObscuredInt)reader.ReadInt32();
            userShopRoomSellingMap.Clear();
            for (ObscuredInt i = 0; i < userShopRoomSellingMapSz; i++)
            {
                ObscuredInt key = (ObscuredInt)reader.ReadInt32();
                UserShopItem val = new UserShopItem();
                val.deserialize(reader);
                // Selling entries are rebuilt the same way, as separate objects from those in the
                // item map, even when the two maps share a key.
                userShopRoomSellingMap.Add(key, val);
            }
            userShopRoomMoneyPool = (ObscuredDouble)reader.ReadDouble();
            // Read as an Int64 to match the 8-byte long that serialize writes here.
            userBuildUpradeFinishTime = reader.ReadInt64();
            userBuildStatus = (ObscuredInt)reader.ReadInt32();
            userRoomMaxQueueCap = (ObscuredInt)reader.ReadInt32();
            userShopRoomUnlockLevel = (ObscuredInt)reader.ReadInt32();
            userShopRoomUpgradeCurve = (ObscuredInt)reader.ReadInt32();
            userShopRoomUnitProfit = (ObscuredDouble)reader.ReadDouble();
            userShopRoomManagerProfit = (ObscuredDouble)reader.ReadDouble();
            userShopRoomBuff = (ObscuredDouble)reader.ReadDouble();

        }

        /// <summary>
        /// Returns a new empty room with the field defaults (unlock item 1, queue cap 2) rather
        /// than a copy of this one; call copyFrom or deserialize to fill it.
        /// </summary>
        public override IContent NewInstance()
        {
            return new UserShopRoom();
        }

        /// <summary>
        /// Named in lower case, so it is a separate method and does not replace Object.ToString. It
        /// joins the scalar fields with no separator, so index 3 followed by ID 12 gives "312…" and
        /// neighbouring values cannot be told apart.
        /// </summary>
        public string toString()
        {
            string value = string.Empty;
            value += userShopRoomIndex;
            value += userShopRoomID;
            value += userShopRoomName;
            value += userShopRoomType;
            value += userShopRoomEventType;
            value += userShopRoomLevel;
            value += userShopRoomUnlockItem;
            value += userShopRoomExp;
            value += userShopRoomVisitor;
            value += userShopRoomMaxCap;
            value += userShopRoomVisitorLike;
            value += userShopRoomStock;
            value += userShopRoomStockMax;
            value += userShopRoomReq1;
            value += userShopRoomReq2;
            value += userShopRoomUpgradeCost;
            value += userShopRoomUpgradeTime;
            value += userShopRoomTrendItem;
            value += userShopRoomTrendNextItemCount;

            // The three maps are not included, so two rooms with different stock or employees can
            // give the same text.
            value += userShopRoomMoneyPool;
            value += userBuildUpradeFinishTime;
            value += userBuildStatus;
            value += userRoomMaxQueueCap;
            value += userShopRoomUnlockLevel;
            value += userShopRoomUpgradeCurve;
            value += userShopRoomUnitProfit;
            value += userShopRoomManagerProfit;
            value += userShopRoomBuff;

            return value;
        }

        /// <summary>
        /// Copies every field of this class from another UserShopRoom; the scalar values are copied
        /// over directly and each map entry is copied into a new object.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            // Any other IContent type is ignored, leaving this room unchanged with no error.
            if (copyTarget is UserShopRoom)
            {

                UserShopRoom copyObj = (UserShopRoom)copyTarget;
                userShopRoomIndex = copyObj.getUserShopRoomIndex();
                userShopRoomID = copyObj.getUserShopRoomID();
                userShopRoomName = copyObj.getUserShopRoomName();
                userShopRoomType = copyObj.getUserShopRoomType();
                userShopRoomEventType = copyObj.getUserShopRoomEventType();
                userShopRoomLevel = copyObj.getUserShopRoomLevel();
                userShopRoomUnlockItem = copyObj.getUserShopRoomUnlockItem();
                userShopRoomExp = copyObj.getUserShopRoomExp();
                userShopRoomVisitor = copyObj.getUserShopRoomVisitor();
                userShopRoomMaxCap = copyObj.getUserShopRoomMaxCap();
                userShopRoomVisitorLike = copyObj.getUserShopRoomVisitorLike();
                userShopRoomStock = copyObj.getUserShopRoomStock();
                userShopRoomStockMax = copyObj.getUserShopRoomStockMax();
                userShopRoomReq1 = copyObj.getUserShopRoomReq1();
                userShopRoomReq2 = copyObj.getUserShopRoomReq2();
                userShopRoomUpgradeCost = copyObj.getUserShopRoomUpgradeCost();
                userShopRoomUpgradeTime = copyObj.getUserShopRoomUpgradeTime();
                userShopRoomTrendItem = copyObj.getUserShopRoomTrendItem();
                userShopRoomTrendNextItemCount = copyObj.getUserShopRoomTrendNextItemCount();
                // The map is cleared and refilled, so entries this room had before but the source
                // lacks are dropped.
                userShopRoomItemMap.Clear();
                foreach (KeyValuePair<ObscuredInt, UserShopItem> pair in copyObj.getUserShopRoomItemMap())
                {
                    // Each value gets a new object filled by copyFrom, so later edits to the
                    // source's items do not show up in this room; the keys are reused as they are.
                    UserShopItem copyValue = new UserShopItem();
                    copyValue.copyFrom(pair.Value);
                    userShopRoomItemMap.Add(pair.Key, copyValue);
                }
                // Employees are copied the same way, each into a fresh UserEmployee.
                userShopRoomEmployeeMap.Clear();
                foreach (KeyValuePair<ObscuredInt, UserEmployee> pair in copyObj.getUserShopRoomEmployeeMap())
                {
                    UserEmployee copyValue = new UserEmployee();
                    copyValue.copyFrom(pair.Value);
                    userShopRoomEmployeeMap.Add(pair.Key, copyValue);
                }
                // Selling entries get copies of their own, separate from the copies made for the
                // item map above.
                userShopRoomSellingMap.Clear();
                foreach (KeyValuePair<ObscuredInt, UserShopItem> pair in copyObj.getUserShopRoomSellingMap())
                {
                    UserShopItem copyValue = new UserShopItem();
                    copyValue.copyFrom(pair.Value);
                    userShopRoomSellingMap.Add(pair.Key, copyValue);
                }
                // The trailing fields are copied last, in the same order serialize writes them.
                userShopRoomMoneyPool = copyObj.getUserShopRoomMoneyPool();
                userBuildUpradeFinishTime = copyObj.getUserBuildUpradeFinishTime();
                userBuildStatus = copyObj.getUserBuildStatus();
                userRoomMaxQueueCap = copyObj.getUserRoomMaxQueueCap();
                userShopRoomUnlockLevel = copyObj.getUserShopRoomUnlockLevel();
                userShopRoomUpgradeCurve = copyObj.getUserShopRoomUpgradeCurve();
                userShopRoomUnitProfit = copyObj.getUserShopRoomUnitProfit();
                userShopRoomManagerProfit = copyObj.getUserShopRoomManagerProfit();
                userShopRoomBuff = copyObj.getUserShopRoomBuff();

            }
        }
    }
}
