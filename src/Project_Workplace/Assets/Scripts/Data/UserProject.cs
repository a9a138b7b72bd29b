/*
 * Holds the saved state of one project: IDs and flags, a name, three collections of nested records
 * (employees keyed by ObscuredInt, items keyed by ObscuredInt, and an ordered list of unlock-job
 * employees), four ability values, two profit values, three time values held as plain long, and a
 * queue field. serialize writes these after the base class data in one fixed order, each
 * collection as a count then its entries. deserialize reads them back in exactly that order and
 * fills the collections with newly built objects. copyFrom deep-copies the nested records so the
 * two projects share none of them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DataObject
{
	[Serializable]
	public class UserProject : AbstractContent, IContent
	{
		/// <summary>
		/// Unlike the other numeric fields, these three are plain long, and serialize writes them
		/// near the end, after the profits, not in declaration order.
		/// </summary>
		private long userProjectTotalTime;

		private long userProjectEndTime;

		private long userProjectLastcollectedTime;

		private ObscuredInt userProjectID = 0;

		private string userProjectName = string.Empty;

		private ObscuredInt userProjectDone = 0;

		private ObscuredInt userProjectLockedState = 0;

		private ObscuredInt userTeamID = 0;

		/// <summary>
		/// This map, userItemMap and userUnlockJobMap are refilled in place by deserialize and
		/// copyFrom, so a dictionary or list passed to a setter is itself cleared by those calls.
		/// </summary>
		private Dictionary<ObscuredInt, UserEmployee> userEmployeeMap = new Dictionary<ObscuredInt, UserEmployee>();

		private Dictionary<ObscuredInt, UserProjectItem> userItemMap = new Dictionary<ObscuredInt, UserProjectItem>();

		/// <summary>
		/// A list, not a map: serialize writes no keys for it, and its order is kept through a save
		/// and load.
		/// </summary>
		private List<UserEmployee> userUnlockJobMap = new List<UserEmployee>();

		private ObscuredInt userProjectConditionID = 0;

		private ObscuredInt userProjectConditionDone = 0;

		private ObscuredInt userProjectType = 0;

		private ObscuredDouble userProjectAbilityCharisma = 0.0;

		private ObscuredDouble userProjectAbilityAthlete = 0.0;

		private ObscuredDouble userProjectAbilityCooking = 0.0;

		private ObscuredDouble userProjectAbilityTech = 0.0;

		private ObscuredDouble userProjectCurrentProfit = 0.0;

		private ObscuredDouble userProjectProfit = 0.0;

		private ObscuredInt userProjectQueneID = 0;

		public UserProject()
		{
		}

		public ObscuredInt getUserProjectID()
		{
			return this.userProjectID;
		}

		public void setUserProjectID(ObscuredInt value)
		{
			this.userProjectID = value;
		}

		public string getUserProjectName()
		{
			return this.userProjectName;
		}

		public void setUserProjectName(string value)
		{
			this.userProjectName = value;
		}

		public ObscuredInt getUserProjectDone()
		{
			return this.userProjectDone;
		}

		public void setUserProjectDone(ObscuredInt value)
		{
			this.userProjectDone = value;
		}

		public ObscuredInt getUserProjectLockedState()
		{
			return this.userProjectLockedState;
		}

		public void setUserProjectLockedState(ObscuredInt value)
		{
			this.userProjectLockedState = value;
		}

		public ObscuredInt getUserTeamID()
		{
			return this.userTeamID;
		}

		public void setUserTeamID(ObscuredInt value)
		{
			this.userTeamID = value;
		}

		/// <summary>
		/// Returns the live dictionary, so changes made through it are written by the next
		/// serialize.
		/// </summary>
		public Dictionary<ObscuredInt, UserEmployee> getUserEmployeeMap()
		{
			return this.userEmployeeMap;
		}

		public void setUserEmployeeMap(Dictionary<ObscuredInt, UserEmployee> value)
		{
			this.userEmployeeMap = value;
		}

		public Dictionary<ObscuredInt, UserProjectItem> getUserItemMap()
		{
			return this.userItemMap;
		}

		public void setUserItemMap(Dictionary<ObscuredInt, UserProjectItem> value)
		{
			this.userItemMap = value;
		}

		/// <summary>
		/// Returns the live list, whose order is the order serialize writes and deserialize
		/// restores.
		/// </summary>
		public List<UserEmployee> getUserUnlockJobMap()
		{
			return this.userUnlockJobMap;
		}

		public void setUserUnlockJobMap(List<UserEmployee> value)
		{
			this.userUnlockJobMap = value;
		}

		public ObscuredInt getUserProjectConditionID()
		{
			return this.userProjectConditionID;
		}

		public void setUserProjectConditionID(ObscuredInt value)
		{
			this.userProjectConditionID = value;
		}

		public ObscuredInt getUserProjectConditionDone()
		{
			return this.userProjectConditionDone;
		}

		public void setUserProjectConditionDone(ObscuredInt value)
		{
			this.userProjectConditionDone = value;
		}

		public ObscuredInt getUserProjectType()
		{
			return this.userProjectType;
		}

		public void setUserProjectType(ObscuredInt value)
		{
			this.userProjectType = value;
		}

		public ObscuredDouble getUserProjectAbilityCharisma()
		{
			return this.userProjectAbilityCharisma;
		}

		public void setUserProjectAbilityCharisma(ObscuredDouble value)
		{
			this.userProjectAbilityCharisma = value;
		}

		public ObscuredDouble getUserProjectAbilityAthlete()
		{
			return this.userProjectAbilityAthlete;
		}

		public void setUserProjectAbilityAthlete(ObscuredDouble value)
		{
			this.userProjectAbilityAthlete = value;
		}

		public ObscuredDouble getUserProjectAbilityCooking()
		{
			return this.userProjectAbilityCooking;
		}

		public void setUserProjectAbilityCooking(ObscuredDouble value)
		{
			this.userProjectAbilityCooking = value;
		}

		public ObscuredDouble getUserProjectAbilityTech()
		{
			return this.userProjectAbilityTech;
		}

		public void setUserProjectAbilityTech(ObscuredDouble value)
		{
			this.userProjectAbilityTech = value;
		}

		public ObscuredDouble getUserProjectCurrentProfit()
		{
			return this.userProjectCurrentProfit;
		}

		public void setUserProjectCurrentProfit(ObscuredDouble value)
		{
			this.userProjectCurrentProfit = value;
		}

		public ObscuredDouble getUserProjectProfit()
		{
			return this.userProjectProfit;
		}

		public void setUserProjectProfit(ObscuredDouble value)
		{
			this.userProjectProfit = value;
		}

		public long getUserProjectTotalTime()
		{
			return this.userProjectTotalTime;
		}

		public void setUserProjectTotalTime(long value)
		{
			this.userProjectTotalTime = value;
		}

		public long getUserProjectEndTime()
		{
			return this.userProjectEndTime;
		}

		public void setUserProjectEndTime(long value)
		{
			this.userProjectEndTime = value;
		}

		public long getUserProjectLastcollectedTime()
		{
			return this.userProjectLastcollectedTime;
		}

		public void setUserProjectLastcollectedTime(long value)
		{
			this.userProjectLastcollectedTime = value;
		}

		public ObscuredInt getUserProjectQueneID()
		{
			return this.userProjectQueneID;
		}

		public void setUserProjectQueneID(ObscuredInt value)
		{
			this.userProjectQueneID = value;
		}

		/// <summary>
		/// The field order here is the file format: any field added, removed or moved must change
		/// deserialize in the same way, or every value after it is read from the wrong bytes.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(this.userProjectID);
			// deserialize expects a 32-bit byte count followed by that many UTF-8 bytes, so
			// putString must write the name in that form.
			this.putString(this.userProjectName, writer);
			writer.Write(this.userProjectDone);
			writer.Write(this.userProjectLockedState);
			writer.Write(this.userTeamID);
			// Each collection is written as a 4-byte count then its entries; map entries carry
			// their 4-byte key before the nested record, and list entries carry none.
			writer.Write(this.userEmployeeMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserEmployee> employeeEntry in this.userEmployeeMap)
			{
				writer.Write(employeeEntry.Key);
				employeeEntry.Value.serialize(writer);
			}
			writer.Write(this.userItemMap.Count);
			foreach (KeyValuePair<ObscuredInt, UserProjectItem> itemEntry in this.userItemMap)
			{
				writer.Write(itemEntry.Key);
				itemEntry.Value.serialize(writer);
			}
			writer.Write(this.userUnlockJobMap.Count);
			foreach (UserEmployee unlockJob in this.userUnlockJobMap)
			{
				unlockJob.serialize(writer);
			}
			// After the collections the rest has a fixed size: three ints, six doubles, three
			// longs and one int, 12 + 48 + 24 + 4 = 88 bytes.
			writer.Write(this.userProjectConditionID);
			writer.Write(this.userProjectConditionDone);
			writer.Write(this.userProjectType);
			writer.Write(this.userProjectAbilityCharisma);
			writer.Write(this.userProjectAbilityAthlete);
			writer.Write(this.userProjectAbilityCooking);
			writer.Write(this.userProjectAbilityTech);
			writer.Write(this.userProjectCurrentProfit);
			writer.Write(this.userProjectProfit);
			writer.Write(this.userProjectTotalTime);
			writer.Write(this.userProjectEndTime);
			writer.Write(this.userProjectLastcollectedTime);
			writer.Write(this.userProjectQueneID);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			this.userProjectID = reader.ReadInt32();
			// The count is in bytes, not characters: a name of "Café" is 5 bytes because é takes
			// two in UTF-8.
			ObscuredInt count = reader.ReadInt32();
			// ReadBytes returns fewer bytes than asked when the stream ends early and throws on a
			// negative count; the bytes it does return are decoded as UTF-8 to give the name.
			this.userProjectName = Encoding.UTF8.GetString(reader.ReadBytes(count));
			this.userProjectDone = reader.ReadInt32();
			this.userProjectLockedState = reader.ReadInt32();
			this.userTeamID = reader.ReadInt32();
			ObscuredInt employeeCount = reader.ReadInt32();
			// Clearing before the loop drops whatever entries the object held, so a load replaces
			// the map rather than merging into it.
			this.userEmployeeMap.Clear();
			ObscuredInt i = 0;
			// A count of zero or less reads no entries; with a count of 2 the loop reads key,
			// record, key, record.
			while (i < employeeCount)
			{
				ObscuredInt key = reader.ReadInt32();
				UserEmployee userEmployee = new UserEmployee();
				userEmployee.deserialize(reader);
				// Add throws on a repeated key, which serialize cannot produce from a dictionary.
				this.userEmployeeMap.Add(key, userEmployee);
				i += 1;
			}
			ObscuredInt itemCount = reader.ReadInt32();
			this.userItemMap.Clear();
			ObscuredInt j = 0;
			while (j < itemCount)
			{
				ObscuredInt key = reader.ReadInt32();
				// Items follow the same key-then-record layout as employees, with
				// UserProjectItem.deserialize reading each record.
				UserProjectItem userProjectItem = new UserProjectItem();
				userProjectItem.deserialize(reader);
				this.userItemMap.Add(key, userProjectItem);
				j += 1;
			}
			ObscuredInt unlockJobCount = reader.ReadInt32();
			this.userUnlockJobMap.Clear();
			ObscuredInt k = 0;
			while (k < unlockJobCount)
			{
				// No key is read here, matching serialize, which writes only the record for each
				// list entry.
				UserEmployee userEmployee = new UserEmployee();
				userEmployee.deserialize(reader);
				this.userUnlockJobMap.Add(userEmployee);
				k += 1;
			}
			this.userProjectConditionID = reader.ReadInt32();
			this.userProjectConditionDone = reader.ReadInt32();
			this.userProjectType = reader.ReadInt32();
			this.userProjectAbilityCharisma = reader.ReadDouble();
			this.userProjectAbilityAthlete = reader.ReadDouble();
			this.userProjectAbilityCooking = reader.ReadDouble();
			this.userProjectAbilityTech = reader.ReadDouble();
			this.userProjectCurrentProfit = reader.ReadDouble();
			this.userProjectProfit = reader.ReadDouble();
			// These are read as 8-byte Int64 to match the long fields; reading them as ints would
			// shift userProjectQueneID onto the wrong bytes.
			this.userProjectTotalTime = reader.ReadInt64();
			this.userProjectEndTime = reader.ReadInt64();
			this.userProjectLastcollectedTime = reader.ReadInt64();
			this.userProjectQueneID = reader.ReadInt32();
		}

		public override IContent NewInstance()
		{
			return new UserProject();
		}

		/// <summary>
		/// The collections are left out; the eighteen other values are joined with no separator, so
		/// adjacent numbers such as ID 1 and done 0 run together as "10".
		/// </summary>
		public string toString()
		{
			string text = string.Empty;
			text += this.userProjectID;
			text += this.userProjectName;
			text += this.userProjectDone;
			text += this.userProjectLockedState;
			text += this.userTeamID;
			text += this.userProjectConditionID;
			text += this.userProjectConditionDone;
			text += this.userProjectType;
			text += this.userProjectAbilityCharisma;
			text += this.userProjectAbilityAthlete;
			text += this.userProjectAbilityCooking;
			text += this.userProjectAbilityTech;
			text += this.userProjectCurrentProfit;
			text += this.userProjectProfit;
			text += this.userProjectTotalTime;
			text += this.userProjectEndTime;
			text += this.userProjectLastcollectedTime;
			return text + this.userProjectQueneID;
		}

		/// <summary>
		/// A target that is not a UserProject leaves this object unchanged.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserProject)
			{
				UserProject userProject = (UserProject)copyTarget;
				this.userProjectID = userProject.getUserProjectID();
				// The name reference is shared, but .NET strings are immutable, so changing one
				// project's name goes through the setter and does not affect the other.
				this.userProjectName = userProject.getUserProjectName();
				this.userProjectDone = userProject.getUserProjectDone();
				this.userProjectLockedState = userProject.getUserProjectLockedState();
				this.userTeamID = userProject.getUserTeamID();
				// Each employee, item and unlock job is rebuilt as a new object through its own
				// copyFrom, so later edits to the source's records do not show in this project;
				// the keys are copied as values.
				this.userEmployeeMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserEmployee> employeeEntry in userProject.getUserEmployeeMap())
				{
					UserEmployee userEmployee = new UserEmployee();
					userEmployee.copyFrom(employeeEntry.Value);
					this.userEmployeeMap.Add(employeeEntry.Key, userEmployee);
				}
				this.userItemMap.Clear();
				foreach (KeyValuePair<ObscuredInt, UserProjectItem> itemEntry in userProject.getUserItemMap())
				{
					UserProjectItem userProjectItem = new UserProjectItem();
					userProjectItem.copyFrom(itemEntry.Value);
					this.userItemMap.Add(itemEntry.Key, userProjectItem);
				}
				this.userUnlockJobMap.Clear();
				foreach (UserEmployee unlockJob in userProject.getUserUnlockJobMap())
				{
					UserEmployee userEmployee = new UserEmployee();
					userEmployee.copyFrom(unlockJob);
					this.userUnlockJobMap.Add(userEmployee);
				}
				this.userProjectConditionID = userProject.getUserProjectConditionID();
				this.userProjectConditionDone = userProject.getUserProjectConditionDone();
				this.userProjectType = userProject.getUserProjectType();
				this.userProjectAbilityCharisma = userProject.getUserProjectAbilityCharisma();
				this.userProjectAbilityAthlete = userProject.getUserProjectAbilityAthlete();
				this.userProjectAbilityCooking = userProject.getUserProjectAbilityCooking();
				this.userProjectAbilityTech = userProject.getUserProjectAbilityTech();
				this.userProjectCurrentProfit = userProject.getUserProjectCurrentProfit();
				this.userProjectProfit = userProject.getUserProjectProfit();
				this.userProjectTotalTime = userProject.getUserProjectTotalTime();
				this.userProjectEndTime = userProject.getUserProjectEndTime();
				this.userProjectLastcollectedTime = userProject.getUserProjectLastcollectedTime();
				this.userProjectQueneID = userProject.getUserProjectQueneID();
			}
		}
	}
}
