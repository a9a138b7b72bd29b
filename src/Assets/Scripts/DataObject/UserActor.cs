/*
 * Holds one villager's saved data and writes it to, or reads it from, a binary stream after the
 * base content data. The stream carries no field names, so serialize and deserialize must keep the
 * same field order and types. copyFrom copies these fields from another UserActor.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
    // A villager of the island: model, home building, job and earnings.
    [Serializable]
    public class UserActor : AbstractContent
    {
        private ObscuredInt actorID = 0;
        private ObscuredInt modeID = 0;
        private long birthDay = 0;
        private ObscuredInt buildingID = 0;
        /// <summary>
        /// workIn and fightCoin start at -1, unlike the other numeric fields, which start at 0.
        /// </summary>
        private ObscuredInt workIn = -1;
        private ObscuredInt fightCoin = -1;
        private ObscuredDouble totalInCome = 0;
        private ObscuredDouble totalWorkedTime = 0;

        public ObscuredInt getActorID()
        {
            return actorID;
        }
        public void setActorID(ObscuredInt value)
        {
            actorID = value;
        }
        public ObscuredInt getModeID()
        {
            return modeID;
        }
        public void setModeID(ObscuredInt value)
        {
            modeID = value;
        }
        public long getBirthDay()
        {
            return birthDay;
        }
        public void setBirthDay(long value)
        {
            birthDay = value;
        }
        public ObscuredInt getBuildingID()
        {
            return buildingID;
        }
        public void setBuildingID(ObscuredInt value)
        {
            buildingID = value;
        }
        public ObscuredInt getWorkIn()
        {
            return workIn;
        }
        public void setWorkIn(ObscuredInt value)
        {
            workIn = value;
        }
        public ObscuredInt getFightCoin()
        {
            return fightCoin;
        }
        public void setFightCoin(ObscuredInt value)
        {
            fightCoin = value;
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

        public override void serialize(BinaryWriter writer)
        {
            // The base data comes first, then eight values: five ints, one long and two doubles,
            // with the Obscured values cast to their plain types.
            base.serialize(writer);
            writer.Write((int)actorID);
            writer.Write((int)modeID);
            writer.Write(birthDay);
            writer.Write((int)buildingID);
            writer.Write((int)workIn);
            writer.Write((int)fightCoin);
            writer.Write((double)totalInCome);
            writer.Write((double)totalWorkedTime);
        }
        public override void deserialize(BinaryReader reader)
        {
            // Reads in exactly the order serialize writes, and each plain value read converts back
            // into its Obscured field. A stream that ends too soon makes BinaryReader throw
            // EndOfStreamException.
            base.deserialize(reader);
            actorID = reader.ReadInt32();
            modeID = reader.ReadInt32();
            birthDay = reader.ReadInt64();
            buildingID = reader.ReadInt32();
            workIn = reader.ReadInt32();
            fightCoin = reader.ReadInt32();
            totalInCome = reader.ReadDouble();
            totalWorkedTime = reader.ReadDouble();
        }
        public override void copyFrom(IContent copyTarget)
        {
            // A target of another type leaves this object unchanged. Only the fields declared in
            // this class are copied.
            if (copyTarget is UserActor)
            {
                UserActor target = (UserActor)copyTarget;
                actorID = target.getActorID();
                modeID = target.getModeID();
                birthDay = target.getBirthDay();
                buildingID = target.getBuildingID();
                workIn = target.getWorkIn();
                fightCoin = target.getFightCoin();
                totalInCome = target.getTotalInCome();
                totalWorkedTime = target.getTotalWorkedTime();
            }
        }
    }
}
