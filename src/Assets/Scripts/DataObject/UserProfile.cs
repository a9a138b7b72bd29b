/*
 * Holds a profile's scalar fields and keyed collections of floor boxes, items, actors, missions,
 * adventures, gift packages, attribute sets and mission requirements, and converts them to and
 * from a binary stream. serialize writes the base-class data and then every field in a fixed
 * order. Each dictionary is written as an Int32 count followed by, for each entry, an Int32 key
 * and that value's own serialize output. deserialize reads back in exactly that order, so the two
 * methods must always change together. copyFrom makes a deep copy of another profile by building
 * new value objects for every dictionary entry, and NewInstance yields a blank profile carrying
 * only the field defaults. Keys and several counters use ObscuredInt and ObscuredDouble, which are
 * cast to plain int and double when written and converted back implicitly when read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace DataObject {
	[Serializable()]
	public class UserProfile : AbstractContent {
		
		#region variable
		/// <summary>
		/// Both strings start empty rather than null, so toString and serialize on a fresh profile
		/// always have a string to work with.
		/// </summary>
		private string userGameID = string.Empty;
		private string userDisplayName = string.Empty;
		private long userCreateAccountTime = 0;
		private long userLastLoginDays = 0;
		/// <summary>
		/// ObscuredDouble converts implicitly to and from double. serialize casts it explicitly so
		/// that BinaryWriter picks its 8-byte double overload.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userCoins = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userDiamond = 0;
		/// <summary>
		/// Row and level start at 1, while the other counters start at 0. The constructor sets
		/// nothing, so these initializers are the only defaults a new profile gets.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userFloorRow = 1;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userFloorLevel = 1;
		private long userFloorExp = 0;
		/// <summary>
		/// Each dictionary is created here and is replaced only through its setter. deserialize and
		/// copyFrom clear and refill the stored instance rather than swapping it out.
		/// </summary>
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> userFloorBox = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> userItem = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> userActor = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> ();
		/// <summary>
		/// Holds the same UserItem type as userItem, but it is a separate map with its own count
		/// and entries in the stream.
		/// </summary>
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> displayItem = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> userMission = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> ();
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble inCome = 0;
		private long giftCreateTime = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt giftInFloorBoxID = 0;
		private bool giftGeted = false ;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tutorialFlag = 0 ;
		private long defencePower = 0;
		private long attackPower = 0 ;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt lastAdventure = 0 ;
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> userAdventure = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> ();
		/// <summary>
		/// The three time fields share the same nonzero starting value instead of 0. This class
		/// stores, writes and copies them as plain longs without converting them.
		/// </summary>
		private long freeAdvItemTime = 20161128000000L;
		private long luckDropTime = 20161128000000L;
		private long freeCoinTime = 20161128000000L;
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> userGiftPackage = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> attributesHouse = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> attributesWork = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> attributesSoldier = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> userMissionRequire = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> ();
		private long userStorage = 0 ;
		private long userWorked = 0 ;
		/// <summary>
		/// Uses the same UserFloorBox value type as userFloorBox, but is serialized and copied as
		/// an independent map.
		/// </summary>
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> userExploreMap = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> ();
		private Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> userSettingMap = new Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> ();
		#endregion variable

		#region Constructor

		/// <summary>
		/// Sets nothing itself; every default comes from the field initializers above.
		/// </summary>
		public UserProfile () {
		}
	
		#endregion Constructor





		#region getter & setter
		public string getUserGameID () {
			return userGameID;
		}
	
		public void setUserGameID (string value) {
			userGameID = value;
		}
		public string getUserDisplayName () {
			return userDisplayName;
		}
	
		public void setUserDisplayName (string value) {
			userDisplayName = value;
		}
		public long getUserCreateAccountTime () {
			return userCreateAccountTime;
		}
	
		public void setUserCreateAccountTime (long value) {
			userCreateAccountTime = value;
		}
		public long getUserLastLoginDays () {
			return userLastLoginDays;
		}
	
		public void setUserLastLoginDays (long value) {
			userLastLoginDays = value;
		}
		/// <summary>
		/// Returns the wrapper itself. A caller can assign it to a double through the implicit
		/// conversion.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserCoins () {
			return userCoins;
		}
	
		public void setUserCoins (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value) {
			userCoins = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserDiamond () {
			return userDiamond;
		}
	
		public void setUserDiamond (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value) {
			userDiamond = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserFloorRow () {
			return userFloorRow;
		}
	
		public void setUserFloorRow (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			userFloorRow = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserFloorLevel () {
			return userFloorLevel;
		}
	
		public void setUserFloorLevel (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			userFloorLevel = value;
		}
		public long getUserFloorExp () {
			return userFloorExp;
		}
	
		public void setUserFloorExp (long value) {
			userFloorExp = value;
		}
		/// <summary>
		/// Dictionary getters hand out the stored instance, not a copy, so a caller's changes to it
		/// appear in the next serialize or toString-independent state.
		/// </summary>
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> getUserFloorBox() {
			return userFloorBox;
		}
		
		/// <summary>
		/// Setters keep the caller's reference. Later deserialize or copyFrom calls therefore clear
		/// and refill the caller's dictionary too. A null stored here makes serialize fail at
		/// Count, and deserialize or copyFrom fail at Clear, with a NullReferenceException.
		/// </summary>
		public void setUserFloorBox (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> value) {
			userFloorBox = value;
		}

		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> getUserItem() {
			return userItem;
		}
		
		public void setUserItem (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> value) {
			userItem = value;
		}

		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> getUserActor() {
			return userActor;
		}
		
		public void setUserActor (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> value) {
			userActor = value;
		}

		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> getDisplayItem() {
			return displayItem;
		}
		
		public void setDisplayItem (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> value) {
			displayItem = value;
		}

		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> getUserMission() {
			return userMission;
		}
		
		public void setUserMission (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> value) {
			userMission = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getInCome () {
			return inCome;
		}
	
		public void setInCome (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value) {
			inCome = value;
		}
		public long getGiftCreateTime () {
			return giftCreateTime;
		}
	
		public void setGiftCreateTime (long value) {
			giftCreateTime = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getGiftInFloorBoxID () {
			return giftInFloorBoxID;
		}
	
		public void setGiftInFloorBoxID (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			giftInFloorBoxID = value;
		}
		public bool getGiftGeted () {
			return giftGeted;
		}
	
		public void setGiftGeted (bool value) {
			giftGeted = value;
		}
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getTutorialFlag () {
			return tutorialFlag;
		}
	
		public void setTutorialFlag (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			tutorialFlag = value;
		}
		public long getDefencePower () {
			return defencePower;
		}
	
		public void setDefencePower (long value) {
			defencePower = value;
		}
		public long getAttackPower () {
			return attackPower;
		}
	
		public void setAttackPower (long value) {
			attackPower = value;
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getLastAdventure () {
			return lastAdventure;
		}

		public void setLastAdventure ( CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			lastAdventure = value;
		}

		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> getUserAdventure() {
			return userAdventure;
		}
		
		public void setUserAdventure (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> value) {
			userAdventure = value;
		}
		public long getFreeAdvItemTime () {
			return freeAdvItemTime;
		}
	
		public void setFreeAdvItemTime (long value) {
			freeAdvItemTime = value;
		}
		public long getLuckDropTime () {
			return luckDropTime;
		}
	
		public void setLuckDropTime (long value) {
			luckDropTime = value;
		}
		public long getFreeCoinTime () {
			return freeCoinTime;
		}
	
		public void setFreeCoinTime (long value) {
			freeCoinTime = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> getUserGiftPackage() {
			return userGiftPackage;
		}
		
		public void setUserGiftPackage (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> value) {
			userGiftPackage = value;
		}
	
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> getAttributesHouse() {
			return attributesHouse;
		}
		
		public void setAttributesHouse (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> value) {
			attributesHouse = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> getAttributesWork() {
			return attributesWork;
		}
		
		public void setAttributesWork (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> value) {
			attributesWork = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> getAttributesSoldier() {
			return attributesSoldier;
		}
		
		public void setAttributesSoldier (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> value) {
			attributesSoldier = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> getUserMissionRequire() {
			return userMissionRequire;
		}
		
		public void setUserMissionRequire (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> value) {
			userMissionRequire = value;
		}
		public long getUserStorage () {
			return userStorage;
		}
	
		public void setUserStorage (long value) {
			userStorage = value;
		}
		public long getUserWorked () {
			return userWorked;
		}
	
		public void setUserWorked (long value) {
			userWorked = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> getUserExploreMap() {
			return userExploreMap;
		}
		
		public void setUserExploreMap (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> value) {
			userExploreMap = value;
		}
		public Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> getUserSettingMap() {
			return userSettingMap;
		}
		
		public void setUserSettingMap (Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> value) {
			userSettingMap = value;
		}
		#endregion getter & setter

		/// <summary>
		/// Writes the base data and then this profile in one fixed layout. Three blocks of
		/// fixed-size fields are separated by count-prefixed dictionaries, and the last dictionary
		/// ends the record.
		/// </summary>
		public override void serialize(BinaryWriter writer) {
			base.serialize (writer);
			// deserialize reads each string back as an Int32 byte count followed by that many
			// UTF-8 bytes, so putString's output must have exactly this shape.
			putString (userGameID, writer);
			putString (userDisplayName, writer);
			// After the two strings come 48 fixed bytes: two Int64 values (16), two doubles (16),
			// two Int32 values (8) and one Int64 (8).
			writer.Write (userCreateAccountTime);
			writer.Write (userLastLoginDays);
			writer.Write ((double)userCoins);
			writer.Write ((double)userDiamond);
			writer.Write ((int)userFloorRow);
			writer.Write ((int)userFloorLevel);
			writer.Write (userFloorExp);
			// Each map is written as its Count and then, per entry, a 4-byte key and the value's
			// own bytes, in the dictionary's enumeration order. For example, two entries take 4 +
			// 2 × (4 + value bytes).
			writer.Write (userFloorBox.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> entry in userFloorBox) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (userItem.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in userItem) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (userActor.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> entry in userActor) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (displayItem.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in displayItem) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (userMission.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> entry in userMission) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			// This block is 45 bytes: double 8, Int64 8, Int32 4, bool 1 (BinaryWriter writes a
			// bool as one byte), Int32 4, two Int64 values 16, and Int32 4.
			writer.Write ((double)inCome);
			writer.Write (giftCreateTime);
			writer.Write ((int)giftInFloorBoxID);
			writer.Write (giftGeted);
			writer.Write ((int)tutorialFlag);
			writer.Write (defencePower);
			writer.Write (attackPower);
			writer.Write ((int)lastAdventure);
			writer.Write (userAdventure.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> entry in userAdventure) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			// Three Int64 times, 24 bytes in total, sit between the adventure and gift-package
			// maps. deserialize expects them at exactly this point.
			writer.Write (freeAdvItemTime);
			writer.Write (luckDropTime);
			writer.Write (freeCoinTime);
			writer.Write (userGiftPackage.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> entry in userGiftPackage) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (attributesHouse.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in attributesHouse) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (attributesWork.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in attributesWork) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (attributesSoldier.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in attributesSoldier) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			writer.Write (userMissionRequire.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> entry in userMissionRequire) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			// Two Int64 values, 16 bytes, come between the mission-requirement map and the explore
			// map.
			writer.Write (userStorage);
			writer.Write (userWorked);
			writer.Write (userExploreMap.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> entry in userExploreMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
			// The setting map is the last thing written. Any field added after it must be read at
			// the same point at the end of deserialize.
			writer.Write (userSettingMap.Count);
			foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in userSettingMap) {
				writer.Write((int)entry.Key);
				entry.Value.serialize(writer);
			}
		}
		
		/// <summary>
		/// Mirrors serialize read for read. A field added, removed or reordered on only one side
		/// shifts every later read and garbles the rest of the profile. Each map is cleared and
		/// refilled in place, and nothing checks whether the stream has more data after the last
		/// map.
		/// </summary>
		public override void deserialize(BinaryReader reader) {
			base.deserialize(reader);
			// One variable holds every map's count in turn. The for loops compare against it
			// through its implicit conversion to int.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt size;
			
			// ReadBytes throws ArgumentOutOfRangeException for a negative length. If the stream
			// ends early, it returns fewer bytes and the decoded string comes out shorter.
			int userGameIDSize = reader.ReadInt32 ();
			userGameID = Encoding.UTF8.GetString(reader.ReadBytes(userGameIDSize));
			int userDisplayNameSize = reader.ReadInt32 ();
			userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameSize));
			userCreateAccountTime = reader.ReadInt64 ();
			userLastLoginDays = reader.ReadInt64 ();
			// Plain double and int results are stored into the obscured fields through implicit
			// conversion.
			userCoins = reader.ReadDouble ();
			userDiamond = reader.ReadDouble ();
			userFloorRow = reader.ReadInt32 ();
			userFloorLevel = reader.ReadInt32 ();
			userFloorExp = reader.ReadInt64 ();
			// A count of 0 or less skips the loop and leaves the map empty after the Clear below.
			size = reader.ReadInt32 ();
			// Clearing first means a reused profile keeps no entries from its earlier state. It
			// also empties any dictionary a caller passed to setUserFloorBox.
			userFloorBox.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserFloorBox= reader.ReadInt32 ();
				// Each value starts empty and fills itself from the same reader. Wherever it
				// leaves the stream position is where the next key is read.
				UserFloorBox valueUserFloorBox= new UserFloorBox ();
				valueUserFloorBox.deserialize (reader);
				// The int key converts to ObscuredInt implicitly. Add throws ArgumentException if
				// the map already holds that key.
				userFloorBox.Add (keyUserFloorBox, valueUserFloorBox);
			}
			size = reader.ReadInt32 ();
			userItem.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserItem= reader.ReadInt32 ();
				UserItem valueUserItem= new UserItem ();
				valueUserItem.deserialize (reader);
				userItem.Add (keyUserItem, valueUserItem);
			}
			size = reader.ReadInt32 ();
			userActor.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserActor= reader.ReadInt32 ();
				UserActor valueUserActor= new UserActor ();
				valueUserActor.deserialize (reader);
				userActor.Add (keyUserActor, valueUserActor);
			}
			size = reader.ReadInt32 ();
			displayItem.Clear ();
			for (int i = 0; i < size; i++) {
				int keyDisplayItem= reader.ReadInt32 ();
				UserItem valueDisplayItem= new UserItem ();
				valueDisplayItem.deserialize (reader);
				displayItem.Add (keyDisplayItem, valueDisplayItem);
			}
			size = reader.ReadInt32 ();
			userMission.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserMission= reader.ReadInt32 ();
				UserMission valueUserMission= new UserMission ();
				valueUserMission.deserialize (reader);
				userMission.Add (keyUserMission, valueUserMission);
			}
			inCome = reader.ReadDouble ();
			giftCreateTime = reader.ReadInt64 ();
			giftInFloorBoxID = reader.ReadInt32 ();
			// ReadBoolean consumes the single byte that serialize wrote for giftGeted.
			giftGeted = reader.ReadBoolean ();
			tutorialFlag = reader.ReadInt32 ();
			defencePower = reader.ReadInt64 ();
			attackPower = reader.ReadInt64 ();
			lastAdventure = reader.ReadInt32 ();
			size = reader.ReadInt32 ();
			userAdventure.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserAdventure= reader.ReadInt32 ();
				UserAdventure valueUserAdventure= new UserAdventure ();
				valueUserAdventure.deserialize (reader);
				userAdventure.Add (keyUserAdventure, valueUserAdventure);
			}
			// The three times are read between the adventure and gift-package maps, matching the
			// order in serialize.
			freeAdvItemTime = reader.ReadInt64 ();
			luckDropTime = reader.ReadInt64 ();
			freeCoinTime = reader.ReadInt64 ();
			size = reader.ReadInt32 ();
			userGiftPackage.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserGiftPackage= reader.ReadInt32 ();
				UserGiftPackage valueUserGiftPackage= new UserGiftPackage ();
				valueUserGiftPackage.deserialize (reader);
				userGiftPackage.Add (keyUserGiftPackage, valueUserGiftPackage);
			}
			size = reader.ReadInt32 ();
			attributesHouse.Clear ();
			for (int i = 0; i < size; i++) {
				int keyAttributesHouse= reader.ReadInt32 ();
				UserAttributes valueAttributesHouse= new UserAttributes ();
				valueAttributesHouse.deserialize (reader);
				attributesHouse.Add (keyAttributesHouse, valueAttributesHouse);
			}
			size = reader.ReadInt32 ();
			attributesWork.Clear ();
			for (int i = 0; i < size; i++) {
				int keyAttributesWork= reader.ReadInt32 ();
				UserAttributes valueAttributesWork= new UserAttributes ();
				valueAttributesWork.deserialize (reader);
				attributesWork.Add (keyAttributesWork, valueAttributesWork);
			}
			size = reader.ReadInt32 ();
			attributesSoldier.Clear ();
			for (int i = 0; i < size; i++) {
				int keyAttributesSoldier= reader.ReadInt32 ();
				UserAttributes valueAttributesSoldier= new UserAttributes ();
				valueAttributesSoldier.deserialize (reader);
				attributesSoldier.Add (keyAttributesSoldier, valueAttributesSoldier);
			}
			size = reader.ReadInt32 ();
			userMissionRequire.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserMissionRequire= reader.ReadInt32 ();
				UserMissionRequire valueUserMissionRequire= new UserMissionRequire ();
				valueUserMissionRequire.deserialize (reader);
				userMissionRequire.Add (keyUserMissionRequire, valueUserMissionRequire);
			}
			// These two Int64 values come between the mission-requirement map and the explore map,
			// as serialize writes them.
			userStorage = reader.ReadInt64 ();
			userWorked = reader.ReadInt64 ();
			size = reader.ReadInt32 ();
			userExploreMap.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserExploreMap= reader.ReadInt32 ();
				UserFloorBox valueUserExploreMap= new UserFloorBox ();
				valueUserExploreMap.deserialize (reader);
				userExploreMap.Add (keyUserExploreMap, valueUserExploreMap);
			}
			// The setting map is read last, matching the end of serialize.
			size = reader.ReadInt32 ();
			userSettingMap.Clear ();
			for (int i = 0; i < size; i++) {
				int keyUserSettingMap= reader.ReadInt32 ();
				UserItem valueUserSettingMap= new UserItem ();
				valueUserSettingMap.deserialize (reader);
				userSettingMap.Add (keyUserSettingMap, valueUserSettingMap);
			}
		}
		
		/// <summary>
		/// Returns a profile holding only the field defaults; nothing is taken from this instance.
		/// </summary>
		public override IContent NewInstance() {
			return new UserProfile();
		}
		
		#region toString , copyFrom
		/// <summary>
		/// Joins the scalar fields in declaration order with no separators and leaves out every
		/// dictionary, so the text cannot be split back into fields. For example, ID "ab", an empty
		/// name, create time 5 and last-login 0 start the text as "ab50". This method is separate
		/// from object.ToString and does not override it.
		/// </summary>
		public string toString() {
			string sb = string.Empty;
			sb += userGameID;
			sb += userDisplayName;
			sb += userCreateAccountTime;
			sb += userLastLoginDays;
			sb += userCoins;
			sb += userDiamond;
			sb += userFloorRow;
			sb += userFloorLevel;
			sb += userFloorExp;
			sb += inCome;
			sb += giftCreateTime;
			sb += giftInFloorBoxID;
			sb += giftGeted;
			sb += tutorialFlag;
			sb += defencePower;
			sb += attackPower;
			sb += lastAdventure;
			sb += freeAdvItemTime;
			sb += luckDropTime;
			sb += freeCoinTime;
			sb += userStorage;
			sb += userWorked;
			return sb;
		}
		/// <summary>
		/// Copies only when the argument is a UserProfile; any other IContent, or null, leaves this
		/// profile unchanged. Scalars are assigned directly, and each map is rebuilt with new value
		/// objects, so later edits to one profile's entries do not reach the other. Passing this
		/// profile itself clears each map before it is read, which leaves every map empty.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if(copyTarget is UserProfile) {
				UserProfile source = (UserProfile)copyTarget;
				
				userGameID = source.getUserGameID ();
				userDisplayName = source.getUserDisplayName ();
				userCreateAccountTime = source.getUserCreateAccountTime ();
				userLastLoginDays = source.getUserLastLoginDays ();
				userCoins = source.getUserCoins ();
				userDiamond = source.getUserDiamond ();
				userFloorRow = source.getUserFloorRow ();
				userFloorLevel = source.getUserFloorLevel ();
				userFloorExp = source.getUserFloorExp ();
				// Clearing first drops entries that the source does not have, instead of merging
				// the two maps.
				userFloorBox.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> entry in source.getUserFloorBox()) {
					// Each entry gets a new UserFloorBox filled by its own copyFrom, so the two
					// profiles never share value objects. The keys are copied as they are.
					UserFloorBox copyValue = new UserFloorBox();
					copyValue.copyFrom(entry.Value);
					userFloorBox.Add(entry.Key, copyValue);
				}
				userItem.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in source.getUserItem()) {
					UserItem copyValue = new UserItem();
					copyValue.copyFrom(entry.Value);
					userItem.Add(entry.Key, copyValue);
				}
				userActor.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserActor> entry in source.getUserActor()) {
					UserActor copyValue = new UserActor();
					copyValue.copyFrom(entry.Value);
					userActor.Add(entry.Key, copyValue);
				}
				displayItem.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in source.getDisplayItem()) {
					UserItem copyValue = new UserItem();
					copyValue.copyFrom(entry.Value);
					displayItem.Add(entry.Key, copyValue);
				}
				userMission.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMission> entry in source.getUserMission()) {
					UserMission copyValue = new UserMission();
					copyValue.copyFrom(entry.Value);
					userMission.Add(entry.Key, copyValue);
				}
				inCome = source.getInCome ();
				giftCreateTime = source.getGiftCreateTime ();
				giftInFloorBoxID = source.getGiftInFloorBoxID ();
				giftGeted = source.getGiftGeted ();
				tutorialFlag = source.getTutorialFlag ();
				defencePower = source.getDefencePower ();
				attackPower = source.getAttackPower ();
				lastAdventure = source.getLastAdventure ();
				// Adventures follow the same clear-then-rebuild pattern as the maps above, so the
				// copy's adventure objects are independent of the source's.
				userAdventure.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAdventure> entry in source.getUserAdventure()) {
					UserAdventure copyValue = new UserAdventure();
					copyValue.copyFrom(entry.Value);
					userAdventure.Add(entry.Key, copyValue);
				}
				freeAdvItemTime = source.getFreeAdvItemTime ();
				luckDropTime = source.getLuckDropTime ();
				freeCoinTime = source.getFreeCoinTime ();
				userGiftPackage.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserGiftPackage> entry in source.getUserGiftPackage()) {
					UserGiftPackage copyValue = new UserGiftPackage();
					copyValue.copyFrom(entry.Value);
					userGiftPackage.Add(entry.Key, copyValue);
				}
				attributesHouse.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in source.getAttributesHouse()) {
					UserAttributes copyValue = new UserAttributes();
					copyValue.copyFrom(entry.Value);
					attributesHouse.Add(entry.Key, copyValue);
				}
				attributesWork.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in source.getAttributesWork()) {
					UserAttributes copyValue = new UserAttributes();
					copyValue.copyFrom(entry.Value);
					attributesWork.Add(entry.Key, copyValue);
				}
				attributesSoldier.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserAttributes> entry in source.getAttributesSoldier()) {
					UserAttributes copyValue = new UserAttributes();
					copyValue.copyFrom(entry.Value);
					attributesSoldier.Add(entry.Key, copyValue);
				}
				userMissionRequire.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserMissionRequire> entry in source.getUserMissionRequire()) {
					UserMissionRequire copyValue = new UserMissionRequire();
					copyValue.copyFrom(entry.Value);
					userMissionRequire.Add(entry.Key, copyValue);
				}
				userStorage = source.getUserStorage ();
				userWorked = source.getUserWorked ();
				// The explore map is deep-copied into fresh UserFloorBox objects, independent of
				// the ones in userFloorBox.
				userExploreMap.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserFloorBox> entry in source.getUserExploreMap()) {
					UserFloorBox copyValue = new UserFloorBox();
					copyValue.copyFrom(entry.Value);
					userExploreMap.Add(entry.Key, copyValue);
				}
				// The setting map is the last one copied. A field added to serialize and
				// deserialize also needs a line here, or copies will keep its old value.
				userSettingMap.Clear();
				foreach (KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, UserItem> entry in source.getUserSettingMap()) {
					UserItem copyValue = new UserItem();
					copyValue.copyFrom(entry.Value);
					userSettingMap.Add(entry.Key, copyValue);
				}
			}
		}
		#endregion toString , copyFrom
	}
}
