/*
 * Stores one mission's progress: three 64-bit counters, display flags, a display day and finish
 * and collected flags. serialize writes them after the base content fields in a fixed order (int
 * id, three longs, bool, long, three bools) that deserialize must mirror exactly, and copyFrom
 * copies every field, but only from another UserMission. MissionListController.LogAction reads
 * display, finish and geted to decide whether a logged action can still advance this mission.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // Progress of one mission-list entry (GameData_MissionListData row).
    [Serializable]
    public class UserMission : AbstractContent
    {
        private ObscuredInt missionID = 0;
        private long count1 = 0;
        private long count2 = 0;
        private long count3 = 0;
        /// <summary>
        /// LogAction skips this mission while display is false.
        /// </summary>
        private bool display = false;
        private long displayDay = 0;
        private bool showed = false;
        /// <summary>
        /// Once finish or geted is true, LogAction no longer updates this mission's requirements or
        /// checks it for finishing.
        /// </summary>
        private bool finish = false;
        private bool geted = false;

        public ObscuredInt getMissionID()
        {
            return missionID;
        }
        public void setMissionID(ObscuredInt value)
        {
            missionID = value;
        }
        public long getCount1()
        {
            return count1;
        }
        public void setCount1(long value)
        {
            count1 = value;
        }
        public long getCount2()
        {
            return count2;
        }
        public void setCount2(long value)
        {
            count2 = value;
        }
        public long getCount3()
        {
            return count3;
        }
        public void setCount3(long value)
        {
            count3 = value;
        }
        public bool getDisplay()
        {
            return display;
        }
        public void setDisplay(bool value)
        {
            display = value;
        }
        public long getDisplayDay()
        {
            return displayDay;
        }
        public void setDisplayDay(long value)
        {
            displayDay = value;
        }
        public bool getShowed()
        {
            return showed;
        }
        public void setShowed(bool value)
        {
            showed = value;
        }
        public bool getFinish()
        {
            return finish;
        }
        public void setFinish(bool value)
        {
            finish = value;
        }
        public bool getGeted()
        {
            return geted;
        }
        public void setGeted(bool value)
        {
            geted = value;
        }

        /// <summary>
        /// Any change to this sequence breaks reading of data written with the old sequence, since
        /// the binary stream has no field names to match against.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write((int)missionID);
            writer.Write(count1);
            writer.Write(count2);
            writer.Write(count3);
            writer.Write(display);
            writer.Write(displayDay);
            writer.Write(showed);
            writer.Write(finish);
            writer.Write(geted);
        }
        /// <summary>
        /// Reads each field with the reader method matching its written width: ReadInt32 for the
        /// id, ReadInt64 for the counters and the day, ReadBoolean for the flags.
        /// </summary>
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            missionID = reader.ReadInt32();
            count1 = reader.ReadInt64();
            count2 = reader.ReadInt64();
            count3 = reader.ReadInt64();
            display = reader.ReadBoolean();
            displayDay = reader.ReadInt64();
            showed = reader.ReadBoolean();
            finish = reader.ReadBoolean();
            geted = reader.ReadBoolean();
        }
        /// <summary>
        /// A source that is not a UserMission leaves every field as it was.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is UserMission)
            {
                UserMission target = (UserMission)copyTarget;
                missionID = target.getMissionID();
                count1 = target.getCount1();
                count2 = target.getCount2();
                count3 = target.getCount3();
                display = target.getDisplay();
                displayDay = target.getDisplayDay();
                showed = target.getShowed();
                finish = target.getFinish();
                geted = target.getGeted();
            }
        }
    }
}
