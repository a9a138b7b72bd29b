/*
 * Holds the saved state of one floor square and writes it to, or reads it from, a binary stream
 * after the base content data. Besides its own values, it owns two dictionaries of workers and
 * items keyed by int, stored as a count followed by key and object pairs, with each object writing
 * its own data. deserialize and copyFrom clear these dictionaries in place and refill them;
 * copyFrom fills them with new copies of each worker and item. serialize and deserialize must list
 * the fields in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // One square of the island (or of a war map): floor, building, its level, build/work timers,
    // house mission, monsters, the workers in it and the items lying on it.
    [Serializable]
    public class UserFloorBox : AbstractContent
    {
        private ObscuredInt fBID = 0;
        private ObscuredInt floorID = 0;
        private ObscuredInt buildingID = 0;
        /// <summary>
        /// level starts at 1, unlike the other numbers, which start at 0.
        /// </summary>
        private ObscuredInt level = 1;
        private long exp = 0;
        private bool isBuilding = false;
        /// <summary>
        /// Each timer is a flag plus start and end values kept as plain longs. This class only
        /// stores them and never compares them.
        /// </summary>
        private long startBuildTime = 0;
        private long endBuildTime = 0;
        private bool isWorking = false;
        private long startWorkTime = 0;
        private long endWorkTime = 0;
        private long workedTime = 0;
        private ObscuredDouble inCome = 0;
        private ObscuredDouble totalInCome = 0;
        private ObscuredDouble totalWorkedTime = 0;
        private ObscuredInt missionID = 0;
        private ObscuredInt missionLevel = 0;
        private long nextMissionTime = 0;
        private ObscuredInt monsterCount = 0;
        private long buildMonsterTime = 0;
        private bool isLock = false;
        private bool display = false;
        private bool flip = false;
        /// <summary>
        /// Workers and items are keyed by ObscuredInt in memory but written as plain ints;
        /// deserialize turns each int key back into an ObscuredInt when adding.
        /// </summary>
        private Dictionary<ObscuredInt, UserActor> userWorker = new Dictionary<ObscuredInt, UserActor>();
        private Dictionary<ObscuredInt, UserItem> userItem = new Dictionary<ObscuredInt, UserItem>();

        public ObscuredInt getFBID()
        {
            return fBID;
        }
        public void setFBID(ObscuredInt value)
        {
            fBID = value;
        }
        public ObscuredInt getFloorID()
        {
            return floorID;
        }
        public void setFloorID(ObscuredInt value)
        {
            floorID = value;
        }
        // int, so that callers can cast it straight to Building.BuildingType
        public int getBuildingID()
        {
            return buildingID;
        }
        public void setBuildingID(ObscuredInt value)
        {
            buildingID = value;
        }
        public ObscuredInt getLevel()
        {
            return level;
        }
        public void setLevel(ObscuredInt value)
        {
            level = value;
        }
        public long getExp()
        {
            return exp;
        }
        public void setExp(long value)
        {
            exp = value;
        }
        public bool getIsBuilding()
        {
            return isBuilding;
        }
        public void setIsBuilding(bool value)
        {
            isBuilding = value;
        }
        public long getStartBuildTime()
        {
            return startBuildTime;
        }
        public void setStartBuildTime(long value)
        {
            startBuildTime = value;
        }
        public long getEndBuildTime()
        {
            return endBuildTime;
        }
        public void setEndBuildTime(long value)
        {
            endBuildTime = value;
        }
        public bool getIsWorking()
        {
            return isWorking;
        }
        public void setIsWorking(bool value)
        {
            isWorking = value;
        }
        public long getStartWorkTime()
        {
            return startWorkTime;
        }
        public void setStartWorkTime(long value)
        {
            startWorkTime = value;
        }
        public long getEndWorkTime()
        {
            return endWorkTime;
        }
        public void setEndWorkTime(long value)
        {
            endWorkTime = value;
        }
        public long getWorkedTime()
        {
            return workedTime;
        }
        public void setWorkedTime(long value)
        {
            workedTime = value;
        }
        public ObscuredDouble getInCome()
        {
            return inCome;
        }
        public void setInCome(ObscuredDouble value)
        {
            inCome = value;
        }
        public ObscuredDouble getTotalInCome()
        {
            return totalInCome;
        }
        public void setTotalInCome(ObscuredDouble value)
        {
            totalInCome = value;
        }
        public ObscuredDouble getTotalWorkedTime()
        {
            return totalWorkedTime;
        }
        public void setTotalWorkedTime(ObscuredDouble value)
        {
            totalWorkedTime = value;
        }
        public ObscuredInt getMissionID()
        {
            return missionID;
        }
        public void setMissionID(ObscuredInt value)
        {
            missionID = value;
        }
        public ObscuredInt getMissionLevel()
        {
            return missionLevel;
        }
        public void setMissionLevel(ObscuredInt value)
        {
            missionLevel = value;
        }
        public long getNextMissionTime()
        {
            return nextMissionTime;
        }
        public void setNextMissionTime(long value)
        {
            nextMissionTime = value;
        }
        public ObscuredInt getMonsterCount()
        {
            return monsterCount;
        }
        public void setMonsterCount(ObscuredInt value)
        {
            monsterCount = value;
        }
        public long getBuildMonsterTime()
        {
            return buildMonsterTime;
        }
        public void setBuildMonsterTime(long value)
        {
            buildMonsterTime = value;
        }
        public bool getLock()
        {
            return isLock;
        }
        public void setLock(bool value)
        {
            isLock = value;
        }
        public bool getDisplay()
        {
            return display;
        }
        public void setDisplay(bool value)
        {
            display = value;
        }
        public bool getFlip()
        {
            return flip;
        }
        public void setFlip(bool value)
        {
            flip = value;
        }
        /// <summary>
        /// Returns the dictionary itself, so changes made through it change this box and what
        /// serialize writes.
        /// </summary>
        public Dictionary<ObscuredInt, UserActor> getUserWorker()
        {
            return userWorker;
        }
        /// <summary>
        /// Stores the given dictionary by reference. A later deserialize or copyFrom clears and
        /// refills that same dictionary, so the caller's dictionary changes too.
        /// </summary>
        public void setUserWorker(Dictionary<ObscuredInt, UserActor> value)
        {
            userWorker = value;
        }
        public Dictionary<ObscuredInt, UserItem> getUserItem()
        {
            return userItem;
        }
        public void setUserItem(Dictionary<ObscuredInt, UserItem> value)
        {
            userItem = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            // After the base data come 23 scalar fields, then the worker and item dictionaries.
            base.serialize(writer);
            writer.Write((int)fBID);
            writer.Write((int)floorID);
            writer.Write((int)buildingID);
            writer.Write((int)level);
            writer.Write(exp);
            writer.Write(isBuilding);
            writer.Write(startBuildTime);
            writer.Write(endBuildTime);
            writer.Write(isWorking);
            writer.Write(startWorkTime);
            writer.Write(endWorkTime);
            writer.Write(workedTime);
            writer.Write((double)inCome);
            writer.Write((double)totalInCome);
            writer.Write((double)totalWorkedTime);
            writer.Write((int)missionID);
            writer.Write((int)missionLevel);
            writer.Write(nextMissionTime);
            writer.Write((int)monsterCount);
            writer.Write(buildMonsterTime);
            writer.Write(isLock);
            writer.Write(display);
            writer.Write(flip);
            // Each dictionary is written as its count, then for each entry the int key and the
            // object's own serialized data. An empty dictionary writes only a count of 0, while
            // two workers give the count 2 followed by key, actor, key, actor.
            writer.Write(userWorker.Count);
            foreach (KeyValuePair<ObscuredInt, UserActor> entry in userWorker)
            {
                writer.Write((int)entry.Key);
                entry.Value.serialize(writer);
            }
            writer.Write(userItem.Count);
            foreach (KeyValuePair<ObscuredInt, UserItem> entry in userItem)
            {
                writer.Write((int)entry.Key);
                entry.Value.serialize(writer);
            }
        }
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            // Reads the scalars in the order serialize wrote them. Each field must keep the same
            // type on both sides, e.g. exp as Int64, or every later value shifts.
            fBID = reader.ReadInt32();
            floorID = reader.ReadInt32();
            buildingID = reader.ReadInt32();
            level = reader.ReadInt32();
            exp = reader.ReadInt64();
            isBuilding = reader.ReadBoolean();
            startBuildTime = reader.ReadInt64();
            endBuildTime = reader.ReadInt64();
            isWorking = reader.ReadBoolean();
            startWorkTime = reader.ReadInt64();
            endWorkTime = reader.ReadInt64();
            workedTime = reader.ReadInt64();
            inCome = reader.ReadDouble();
            totalInCome = reader.ReadDouble();
            totalWorkedTime = reader.ReadDouble();
            missionID = reader.ReadInt32();
            missionLevel = reader.ReadInt32();
            nextMissionTime = reader.ReadInt64();
            monsterCount = reader.ReadInt32();
            buildMonsterTime = reader.ReadInt64();
            isLock = reader.ReadBoolean();
            display = reader.ReadBoolean();
            flip = reader.ReadBoolean();
            int size;
            // The count tells how many key and object pairs follow. Each object is read by a new
            // UserActor, whose deserialize reads its base data first, just as its serialize wrote
            // it.
            size = reader.ReadInt32();
            // The dictionary is cleared in place before refilling, so workers from earlier state
            // do not stay.
            userWorker.Clear();
            for (int i = 0; i < size; i++)
            {
                int key = reader.ReadInt32();
                UserActor value = new UserActor();
                value.deserialize(reader);
                userWorker.Add(key, value);
            }
            size = reader.ReadInt32();
            // Items are read the same way as workers, each into a new UserItem.
            userItem.Clear();
            for (int i = 0; i < size; i++)
            {
                int key = reader.ReadInt32();
                UserItem value = new UserItem();
                value.deserialize(reader);
                userItem.Add(key, value);
            }
        }
        public override void copyFrom(IContent copyTarget)
        {
            // A target of another type leaves this box unchanged.
            if (copyTarget is UserFloorBox)
            {
                UserFloorBox target = (UserFloorBox)copyTarget;
                fBID = target.getFBID();
                floorID = target.getFloorID();
                // Scalars are copied by value from the target's getters; buildingID comes back as
                // an int and converts back into an ObscuredInt.
                buildingID = target.getBuildingID();
                level = target.getLevel();
                exp = target.getExp();
                isBuilding = target.getIsBuilding();
                startBuildTime = target.getStartBuildTime();
                endBuildTime = target.getEndBuildTime();
                isWorking = target.getIsWorking();
                startWorkTime = target.getStartWorkTime();
                endWorkTime = target.getEndWorkTime();
                workedTime = target.getWorkedTime();
                inCome = target.getInCome();
                totalInCome = target.getTotalInCome();
                totalWorkedTime = target.getTotalWorkedTime();
                missionID = target.getMissionID();
                missionLevel = target.getMissionLevel();
                nextMissionTime = target.getNextMissionTime();
                monsterCount = target.getMonsterCount();
                buildMonsterTime = target.getBuildMonsterTime();
                isLock = target.getLock();
                display = target.getDisplay();
                flip = target.getFlip();
                // Each worker and item is copied into a new object through its copyFrom, so this
                // box gets its own objects instead of sharing the target's, while the keys are
                // reused.
                userWorker.Clear();
                foreach (KeyValuePair<ObscuredInt, UserActor> entry in target.getUserWorker())
                {
                    UserActor copyValue = new UserActor();
                    copyValue.copyFrom(entry.Value);
                    userWorker.Add(entry.Key, copyValue);
                }
                userItem.Clear();
                foreach (KeyValuePair<ObscuredInt, UserItem> entry in target.getUserItem())
                {
                    UserItem copyValue = new UserItem();
                    copyValue.copyFrom(entry.Value);
                    userItem.Add(entry.Key, copyValue);
                }
            }
        }
    }
}
