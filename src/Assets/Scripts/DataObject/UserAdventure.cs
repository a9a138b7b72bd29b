/*
 * Holds the saved record of one adventure stage and writes it to, or reads it from, a binary
 * stream after the base content data. Fields are read back in the order they are written, so any
 * change must be made to both serialize and deserialize. copyFrom takes the same fields from
 * another UserAdventure.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // Result of one adventure stage (GameData_AdventureBattleData row).
    [Serializable]
    public class UserAdventure : AbstractContent
    {
        private ObscuredInt adventureID = 0;
        private ObscuredInt star = 0;
        private ObscuredInt totalWinedTime = 0;
        private ObscuredInt totalLosedTime = 0;
        /// <summary>
        /// A new record starts locked and not displayed, with zero stars and zero win and loss
        /// counts.
        /// </summary>
        private bool isLock = true;
        private bool display = false;
        private long playDay = 0;

        public ObscuredInt getAdventureID()
        {
            return adventureID;
        }
        public void setAdventureID(ObscuredInt value)
        {
            adventureID = value;
        }
        public ObscuredInt getStar()
        {
            return star;
        }
        public void setStar(ObscuredInt value)
        {
            star = value;
        }
        public ObscuredInt getTotalWinedTime()
        {
            return totalWinedTime;
        }
        public void setTotalWinedTime(ObscuredInt value)
        {
            totalWinedTime = value;
        }
        public ObscuredInt getTotalLosedTime()
        {
            return totalLosedTime;
        }
        public void setTotalLosedTime(ObscuredInt value)
        {
            totalLosedTime = value;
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
        public long getPlayDay()
        {
            return playDay;
        }
        public void setPlayDay(long value)
        {
            playDay = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            // After the base data come four ints, two booleans and a long, in this order.
            writer.Write((int)adventureID);
            writer.Write((int)star);
            writer.Write((int)totalWinedTime);
            writer.Write((int)totalLosedTime);
            writer.Write(isLock);
            writer.Write(display);
            writer.Write(playDay);
        }
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            // This must mirror serialize field by field; reading a field in a different place
            // shifts every later value.
            adventureID = reader.ReadInt32();
            star = reader.ReadInt32();
            totalWinedTime = reader.ReadInt32();
            totalLosedTime = reader.ReadInt32();
            isLock = reader.ReadBoolean();
            display = reader.ReadBoolean();
            playDay = reader.ReadInt64();
        }
        public override void copyFrom(IContent copyTarget)
        {
            // Nothing changes when the target is not a UserAdventure.
            if (copyTarget is UserAdventure)
            {
                UserAdventure target = (UserAdventure)copyTarget;
                adventureID = target.getAdventureID();
                star = target.getStar();
                totalWinedTime = target.getTotalWinedTime();
                totalLosedTime = target.getTotalLosedTime();
                isLock = target.getLock();
                display = target.getDisplay();
                playDay = target.getPlayDay();
            }
        }
    }
}
