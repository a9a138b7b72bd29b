/*
 * Holds one achievement record as obscured values with get/set pairs: ID, type, goal, open ID, and
 * the gift, friend point and cash amounts. serialize and deserialize share a fixed field order
 * after the base content. copyFrom takes values from another UserAchievement, and toString joins
 * all values into one text.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject {
    [System.Serializable]
    public class UserAchievement : AbstractContent {
        private ObscuredInt achievementID = 0;
        public ObscuredInt getAchievementID() {
            return achievementID;
        }
        public void setAchievementID(ObscuredInt value) {
            achievementID = value;
        }
        private ObscuredInt achievementType = 0;
        public ObscuredInt getAchievementType() {
            return achievementType;
        }
        public void setAchievementType(ObscuredInt value) {
            achievementType = value;
        }
        /// <summary>
        /// achievementGoal is the only double in the record; the other six fields are ObscuredInt.
        /// </summary>
        private ObscuredDouble achievementGoal = 0;
        public ObscuredDouble getAchievementGoal() {
            return achievementGoal;
        }
        public void setAchievementGoal(ObscuredDouble value) {
            achievementGoal = value;
        }
        private ObscuredInt achievementOpenID = 0;
        public ObscuredInt getAchievementOpenID() {
            return achievementOpenID;
        }
        public void setAchievementOpenID(ObscuredInt value) {
            achievementOpenID = value;
        }
        private ObscuredInt achievementGift = 0;
        public ObscuredInt getAchievementGift() {
            return achievementGift;
        }
        public void setAchievementGift(ObscuredInt value) {
            achievementGift = value;
        }
        private ObscuredInt achievementFriendPts = 0;
        public ObscuredInt getAchievementFriendPts() {
            return achievementFriendPts;
        }
        public void setAchievementFriendPts(ObscuredInt value) {
            achievementFriendPts = value;
        }
        private ObscuredInt achievementCash = 0;
        public ObscuredInt getAchievementCash() {
            return achievementCash;
        }
        public void setAchievementCash(ObscuredInt value) {
            achievementCash = value;
        }
        /// <summary>
        /// After the base bytes this writes six 4-byte ints and one 8-byte double, 32 bytes in all,
        /// with the goal third. deserialize must read the same sequence.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
            base.serialize(writer);
            writer.Write(achievementID);
            writer.Write(achievementType);
            writer.Write(achievementGoal);
            writer.Write(achievementOpenID);
            writer.Write(achievementGift);
            writer.Write(achievementFriendPts);
            writer.Write(achievementCash);
        }
        /// <summary>
        /// Mirrors serialize, with ReadDouble third for achievementGoal. Swapping it for ReadInt32
        /// would consume only 4 of its 8 bytes and misread every later field. If the stream ends
        /// early, EndOfStreamException is thrown partway through.
        /// </summary>
        public override void deserialize(BinaryReader reader) {
            base.deserialize(reader);
            achievementID = reader.ReadInt32();
            achievementType = reader.ReadInt32();
            achievementGoal = reader.ReadDouble();
            achievementOpenID = reader.ReadInt32();
            achievementGift = reader.ReadInt32();
            achievementFriendPts = reader.ReadInt32();
            achievementCash = reader.ReadInt32();
        }
        /// <summary>
        /// Returns a blank UserAchievement with all its own fields at zero, ready for deserialize
        /// or copyFrom.
        /// </summary>
        public override IContent NewInstance() {
            return new UserAchievement();
        }
        /// <summary>
        /// Joins the values without separators, so ID 4 and type 10 read as "410". Being lowercase,
        /// it does not override object.ToString.
        /// </summary>
        public string toString() {
            string r = string.Empty;
            r += achievementID;
            r += achievementType;
            r += achievementGoal;
            r += achievementOpenID;
            r += achievementGift;
            r += achievementFriendPts;
            r += achievementCash;
            return r;
        }
        /// <summary>
        /// A null or non-UserAchievement argument is ignored; otherwise all seven fields are taken
        /// from the target's getters.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            if (copyTarget is UserAchievement) {
                UserAchievement target = (UserAchievement)copyTarget;
                achievementID = target.getAchievementID();
                achievementType = target.getAchievementType();
                achievementGoal = target.getAchievementGoal();
                achievementOpenID = target.getAchievementOpenID();
                achievementGift = target.getAchievementGift();
                achievementFriendPts = target.getAchievementFriendPts();
                achievementCash = target.getAchievementCash();
            }
        }
    }
}
