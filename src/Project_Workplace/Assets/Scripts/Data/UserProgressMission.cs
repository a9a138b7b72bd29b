/*
 * Describes one progress mission: an ID, a type, a goal, four reward and unlock numbers, and a map
 * from ObscuredInt keys to UserSetting entries. serialize writes the scalars, then the map as a
 * count followed by key and entry pairs, then the remaining doubles. deserialize reads the same
 * sequence and rebuilds the map with new UserSetting objects. copyFrom makes a copy that shares no
 * UserSetting instance with its source.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class UserProgressMission : AbstractContent, IContent
	{
		private ObscuredInt userMissionID = 0;

		private ObscuredInt userMissionType = 0;

		private ObscuredDouble userMissionGoal = 0.0;

		private Dictionary<ObscuredInt, UserSetting> userMissionUnlockMap = new Dictionary<ObscuredInt, UserSetting>();

		private ObscuredDouble userMissionPrizeExp = 0.0;

		private ObscuredDouble userMissionPrizeType = 0.0;

		private ObscuredDouble userMissionPrizeAmount = 0.0;

		private ObscuredDouble userMissionUnlockLevel = 0.0;

		public UserProgressMission()
		{
		}

		public ObscuredInt getUserMissionID()
		{
			return this.userMissionID;
		}

		public void setUserMissionID(ObscuredInt value)
		{
			this.userMissionID = value;
		}

		public ObscuredInt getUserMissionType()
		{
			return this.userMissionType;
		}

		public void setUserMissionType(ObscuredInt value)
		{
			this.userMissionType = value;
		}

		public ObscuredDouble getUserMissionGoal()
		{
			return this.userMissionGoal;
		}

		public void setUserMissionGoal(ObscuredDouble value)
		{
			this.userMissionGoal = value;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes the caller makes alter this mission
		/// and what serialize writes.
		/// </summary>
		public Dictionary<ObscuredInt, UserSetting> getUserMissionUnlockMap()
		{
			return this.userMissionUnlockMap;
		}

		/// <summary>
		/// Stores the caller's dictionary itself, so a later deserialize or copyFrom clears and
		/// refills that same instance.
		/// </summary>
		public void setUserMissionUnlockMap(Dictionary<ObscuredInt, UserSetting> value)
		{
			this.userMissionUnlockMap = value;
		}

		public ObscuredDouble getUserMissionPrizeExp()
		{
			return this.userMissionPrizeExp;
		}

		public void setUserMissionPrizeExp(ObscuredDouble value)
		{
			this.userMissionPrizeExp = value;
		}

		public ObscuredDouble getUserMissionPrizeType()
		{
			return this.userMissionPrizeType;
		}

		public void setUserMissionPrizeType(ObscuredDouble value)
		{
			this.userMissionPrizeType = value;
		}

		public ObscuredDouble getUserMissionPrizeAmount()
		{
			return this.userMissionPrizeAmount;
		}

		public void setUserMissionPrizeAmount(ObscuredDouble value)
		{
			this.userMissionPrizeAmount = value;
		}

		public ObscuredDouble getUserMissionUnlockLevel()
		{
			return this.userMissionUnlockLevel;
		}

		public void setUserMissionUnlockLevel(ObscuredDouble value)
		{
			this.userMissionUnlockLevel = value;
		}

		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(this.userMissionID);
			writer.Write(this.userMissionType);
			writer.Write(this.userMissionGoal);
			// The count goes first so deserialize knows how many pairs to read; each pair is a
			// 4-byte key followed by whatever UserSetting.serialize writes.
			writer.Write(this.userMissionUnlockMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserSetting> entry in this.userMissionUnlockMap)
			{
				writer.Write(entry.Key);
				entry.Value.serialize(writer);
			}
			// These four doubles follow the map, so they can only be read after every map entry
			// has been consumed.
			writer.Write(this.userMissionPrizeExp);
			writer.Write(this.userMissionPrizeType);
			writer.Write(this.userMissionPrizeAmount);
			writer.Write(this.userMissionUnlockLevel);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			this.userMissionID = reader.ReadInt32();
			this.userMissionType = reader.ReadInt32();
			this.userMissionGoal = reader.ReadDouble();
			// The fixed part so far is 4 + 4 + 8 bytes, then this 4-byte count; a count of zero or
			// less skips the loop and leaves the map empty.
			ObscuredInt unlockCount = reader.ReadInt32();
			// Clearing first means entries from an earlier state do not survive the load.
			this.userMissionUnlockMap.Clear();
			ObscuredInt i = 0;
			while (i < unlockCount)
			{
				ObscuredInt key = reader.ReadInt32();
				UserSetting userSetting = new UserSetting();
				userSetting.deserialize(reader);
				// Add throws if the stream holds the same key twice, which a map written by
				// serialize cannot contain.
				this.userMissionUnlockMap.Add(key, userSetting);
				i += 1;
			}
			this.userMissionPrizeExp = reader.ReadDouble();
			this.userMissionPrizeType = reader.ReadDouble();
			this.userMissionPrizeAmount = reader.ReadDouble();
			this.userMissionUnlockLevel = reader.ReadDouble();
		}

		public override IContent NewInstance()
		{
			return new UserProgressMission();
		}

		/// <summary>
		/// The unlock map is left out; the seven other values are joined with no separator.
		/// </summary>
		public string toString()
		{
			string text = string.Empty;
			text += this.userMissionID;
			text += this.userMissionType;
			text += this.userMissionGoal;
			text += this.userMissionPrizeExp;
			text += this.userMissionPrizeType;
			text += this.userMissionPrizeAmount;
			return text + this.userMissionUnlockLevel;
		}

		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserProgressMission)
			{
				UserProgressMission userProgressMission = (UserProgressMission)copyTarget;
				this.userMissionID = userProgressMission.getUserMissionID();
				this.userMissionType = userProgressMission.getUserMissionType();
				this.userMissionGoal = userProgressMission.getUserMissionGoal();
				// Each UserSetting is copied into a fresh object, so later edits to the source's
				// settings do not reach this mission.
				this.userMissionUnlockMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserSetting> entry in userProgressMission.getUserMissionUnlockMap())
				{
					UserSetting userSetting = new UserSetting();
					userSetting.copyFrom(entry.Value);
					this.userMissionUnlockMap.Add(entry.Key, userSetting);
				}
				this.userMissionPrizeExp = userProgressMission.getUserMissionPrizeExp();
				this.userMissionPrizeType = userProgressMission.getUserMissionPrizeType();
				this.userMissionPrizeAmount = userProgressMission.getUserMissionPrizeAmount();
				this.userMissionUnlockLevel = userProgressMission.getUserMissionUnlockLevel();
			}
		}
	}
}
