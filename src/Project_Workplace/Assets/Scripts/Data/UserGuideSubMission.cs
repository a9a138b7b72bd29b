/*
 * Holds four numbers for one guide sub-mission: an ID, a type, a goal and a finished amount, kept
 * in ObscuredInt and ObscuredDouble fields. serialize writes them after the base class data, and
 * deserialize reads them back in the same order; copyFrom takes them from another instance of this
 * class.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class UserGuideSubMission : AbstractContent, IContent
	{
		private ObscuredInt userSubMissionID = 0;

		private ObscuredInt userSubMissionType = 0;

		private ObscuredDouble userSubMissionGoal = 0.0;

		private ObscuredDouble userSubMissionFinished = 0.0;

		public UserGuideSubMission()
		{
		}

		public ObscuredInt getUserSubMissionID()
		{
			return this.userSubMissionID;
		}

		public void setUserSubMissionID(ObscuredInt value)
		{
			this.userSubMissionID = value;
		}

		public ObscuredInt getUserSubMissionType()
		{
			return this.userSubMissionType;
		}

		public void setUserSubMissionType(ObscuredInt value)
		{
			this.userSubMissionType = value;
		}

		public ObscuredDouble getUserSubMissionGoal()
		{
			return this.userSubMissionGoal;
		}

		public void setUserSubMissionGoal(ObscuredDouble value)
		{
			this.userSubMissionGoal = value;
		}

		public ObscuredDouble getUserSubMissionFinished()
		{
			return this.userSubMissionFinished;
		}

		public void setUserSubMissionFinished(ObscuredDouble value)
		{
			this.userSubMissionFinished = value;
		}

		/// <summary>
		/// Layout after the base data: ID and type as 4-byte ints, then goal and finished as 8-byte
		/// doubles, 24 bytes in all, and deserialize must read them in exactly this order.
		/// </summary>
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(this.userSubMissionID);
			writer.Write(this.userSubMissionType);
			writer.Write(this.userSubMissionGoal);
			writer.Write(this.userSubMissionFinished);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			this.userSubMissionID = reader.ReadInt32();
			this.userSubMissionType = reader.ReadInt32();
			this.userSubMissionGoal = reader.ReadDouble();
			this.userSubMissionFinished = reader.ReadDouble();
		}

		public override IContent NewInstance()
		{
			return new UserGuideSubMission();
		}

		/// <summary>
		/// Joins the values with no separator, so ID 3, type 12, goal 5 and finished 0 give
		/// "31250".
		/// </summary>
		public string toString()
		{
			string text = string.Empty;
			text += this.userSubMissionID;
			text += this.userSubMissionType;
			text += this.userSubMissionGoal;
			return text + this.userSubMissionFinished;
		}

		/// <summary>
		/// Any argument that is not a UserGuideSubMission leaves this object unchanged.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			if (copyTarget is UserGuideSubMission)
			{
				UserGuideSubMission userGuideSubMission = (UserGuideSubMission)copyTarget;
				this.userSubMissionID = userGuideSubMission.getUserSubMissionID();
				this.userSubMissionType = userGuideSubMission.getUserSubMissionType();
				this.userSubMissionGoal = userGuideSubMission.getUserSubMissionGoal();
				this.userSubMissionFinished = userGuideSubMission.getUserSubMissionFinished();
			}
		}
	}
}
