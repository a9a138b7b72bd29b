/*
 * Keeps the player's game state in one UserProfile held in a static dictionary, and every gameplay
 * method fetches it through GetUserProfile and changes floor boxes, items, actors, missions,
 * adventures, cooldown timers and currencies in place. A profile must be installed first, by
 * CreateNewProfile or by a successful LoadUserProfile_Locally, because GetUserProfile returns null
 * until then and the accessors call members on its result directly. Loading reads an encrypted ES2
 * byte array, turns it back into a profile with BinaryFormatter and installs it through
 * UpdateUserProfile. Saving is handed to SaveDataManager. Timing rules compare timestamp longs
 * produced by MonkeyTimer. The UI helpers at the end spawn prefabs, cache loaded resources and
 * animate pop-ups with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Derives from MonoBehaviour, so the static InstantiateGameObject and CallTaskBox can call
/// Instantiate without qualifying it. Every member shown is static, so its state is shared by the
/// whole process and not tied to any one component instance.
/// </summary>
public class StaticHelper : MonoBehaviour {
	/// <summary>
	/// Tint colours for each building category. Channels written as n / 255f turn byte values into
	/// Unity's 0–1 range; for example, 48 / 255f is about 0.188.
	/// </summary>
	public static Color Resturant_Color = new Color(48 / 255f, 1, 0);
	public static Color Business_Color = new Color(0, 1.0133333f, 1);
	public static Color Shopping_Color = new Color(1, 144 / 255f, 0);
	public static Color Entertainment_Color = new Color(246 / 255f, 1, 0);
	public static Color Science_Color = new Color(241 / 255f, 88 / 255f, 225 / 255f);

	//=========================================	
	//		Static Data
	//-----------------------------------------

	private const string saveGameKey = "SAVE_GAME_KEY_PLACEHOLDER";

	/// <summary>
	/// Key-to-content store behind PutValue and GetValue. The current profile lives here under
	/// "StaticHelper_UserProfile". Nothing locks this dictionary; locker is taken only in
	/// SaveInternal.
	/// </summary>
	private static Dictionary<string, DataObject.IContent> staticDataDictionary = new Dictionary<string, DataObject.IContent>();
	/// <summary>
	/// Lock object for SaveInternal, so that building the profile bytes and writing them happen as
	/// one step for each caller.
	/// </summary>
	private static object locker = new object();

	/// <summary>
	/// Prefabs loaded by Resources.Load, keyed by resource path. Each path is loaded once, and
	/// every later InstantiateGameObject call for that path makes a new copy of the cached asset.
	/// </summary>
	private static Dictionary<string, GameObject> staticResourcesGameObject = new Dictionary<string, GameObject>();

	/// <summary>
	/// One notification GameObject for each distinct message text. ShowPopUpMessage reuses it, so
	/// repeating the same message restarts its animation instead of stacking copies.
	/// </summary>
	private static Dictionary<string, GameObject> notificationMap = new Dictionary<string, GameObject>();

	/// <summary>
	/// Runs work on the next frame after time seconds, as a coroutine owned by parent. Unity stops
	/// a coroutine when its owner is destroyed or deactivated, and in that case work is never
	/// called.
	/// </summary>
	public static void DispatchAfter(MonoBehaviour parent, Action work, float time) {
		parent.StartCoroutine(RunAfterTime(work, time));
	}

	/// <summary>
	/// WaitForSeconds counts scaled game time. Setting the delegate to null after the call drops
	/// the coroutine's reference to it.
	/// </summary>
	static IEnumerator RunAfterTime(Action work, float waitTime) {

		yield return new WaitForSeconds(waitTime);
		work();
		work = null;
	}


	//=========================================
	//		User Profile Area
	//=========================================
	public static DataObject.UserProfile CreateNewProfile() {
		// Starts a new player with the default coin and gem balances, a generated display name and
		// a generated UID, then registers the profile and saves it. The returned object is the
		// same instance that GetUserProfile will return afterwards.
		DataObject.UserProfile userProfile = new DataObject.UserProfile();

		userProfile.setUserCoins(GameData_Default.NEWPLAYER_COIN);
		userProfile.setUserDiamond(GameData_Default.NEWPLAYER_GEM);

		//製造 displayName
		string displayName = "ISLAND" + StaticHelper.GetGuid();
		// The display name is "ISLAND" followed by up to five hex characters from GetGuid, giving
		// a name such as ISLAND3fa9c.
		userProfile.setUserDisplayName(displayName);
		Debug.Log(displayName);

		// Random.Range with ints excludes the upper bound, so _uid is 0 to 999999 and always fits
		// the six-digit {1:000000} padding. For example, 42 becomes "000042", appended after "IK"
		// and the MonkeyTimer timestamp.
		int _uid = UnityEngine.Random.Range(0, 1000000);
		string UID = string.Format("IK{0}{1:000000}", MonkeyTimer.GetTimeFormatYMDHMSFFF(), _uid);
		userProfile.setUserGameID(UID);
		Debug.Log("UID : " + UID);

		// The profile is registered before saving, so GetUserProfile can see it. Passing false
		// skips the HadTutorial check in SaveUserProfile_Locally, which would otherwise block
		// saving while the tutorial flag is below LAST_TUTORIAL_FLAG.
		StaticHelper.PutValue(userProfile, "StaticHelper_UserProfile");
		StaticHelper.SaveUserProfile_Locally(false);

		UnityAnalyticsManager.UserGameDataEvent(UserGameDataEventType.UserCreateNewAccount);

		return userProfile;
	}

	public static string GetUID() {
		return GetUserProfile().getUserGameID();
	}

	public static string GetIslandName() {
		return GetUserProfile().getUserDisplayName();
	}

	/// <summary>
	/// Returns the live display-slot dictionary. When it is null or empty, it first fills slots 0–3
	/// with wood, wheat, fish and bread and stores them in the profile, so later calls and
	/// SetStoreBoxItem find those keys.
	/// </summary>
	public static Dictionary<ObscuredInt, DataObject.UserItem> GetDisplayItemList() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (userProfile.getDisplayItem() == null || userProfile.getDisplayItem().Count == 0) {
			Dictionary<ObscuredInt, DataObject.UserItem> newUserDisplayItem = new Dictionary<ObscuredInt, DataObject.UserItem>();

			DataObject.UserItem woodItem = new DataObject.UserItem();
			woodItem.setItemID((int)Item.ItemType._MATERIAL_WOOD_11);

			DataObject.UserItem wheatItem = new DataObject.UserItem();
			wheatItem.setItemID((int)Item.ItemType._FOOD_WHEAT_1);

			DataObject.UserItem fishItem = new DataObject.UserItem();
			fishItem.setItemID((int)Item.ItemType._FOOD_FISH_16);

			DataObject.UserItem breadItem = new DataObject.UserItem();
			breadItem.setItemID((int)Item.ItemType._FOOD_BREAD_14);

			newUserDisplayItem.Add(0, woodItem);
			newUserDisplayItem.Add(1, wheatItem);
			newUserDisplayItem.Add(2, fishItem);
			newUserDisplayItem.Add(3, breadItem);

			userProfile.setDisplayItem(newUserDisplayItem);
		}
		return userProfile.getDisplayItem();
	}

	/// <summary>
	/// Counts finished, unlocked buildings. It skips empty boxes (building id 0), buildings still
	/// under construction, locked boxes, and the rubbish, castle, war and luck-drop box types.
	/// </summary>
	public static int GetBuildingCount() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int count = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getBuildingID() == 0)
				continue;
			if (item.Value.getIsBuilding())
				continue;
			if (item.Value.getLock())
				continue;

			// The box category comes from the building data table, looked up by the stored
			// building id.
			FloorBox.FloorBoxType type = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(item.Value.getBuildingID(), GameData_Building.BuildingDataEnum.FloorBoxType);
			if (type == FloorBox.FloorBoxType.RUBBLISH ||
				type == FloorBox.FloorBoxType.CASTLE ||
				type == FloorBox.FloorBoxType.WAR ||
				type == FloorBox.FloorBoxType.LUCKDROP)
				continue;

			count++;
		}
		return count;
	}

	/// <summary>
	/// Unlike the parameterless overload, this counts every finished box with the given building
	/// id, locked or not, and applies no category filter.
	/// </summary>
	public static int GetBuildingCount(int _buildingID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int count = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getBuildingID() == _buildingID) {
				if (!item.Value.getIsBuilding()) {
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the key of the first box holding this building type, in dictionary enumeration
	/// order, or -1 if none holds it. With several matches, which one is returned is not defined.
	/// </summary>
	public static int GetFloorBoxID(Building.BuildingType _buildingType) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int index = (int)_buildingType;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getBuildingID() == index) {
				return (int)item.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Capacity is the default size, plus purchased storage, plus the StoreVal of every finished
	/// building. The total is clamped to 999999999 after each addition, so it can never go above
	/// that. For example, a default of 100, 50 bought and two finished buildings with StoreVal 20
	/// give 190.
	/// </summary>
	public static long GetStorageSize() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long StorageSize = GameData_Default.STARAGE_DEFINE_SIZE;
		StorageSize = Math.Min(999999999L, StorageSize + userProfile.getUserStorage());
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getIsBuilding())
				continue;
			Building.BuildingType _buildingType = (Building.BuildingType)item.Value.getBuildingID();

			StorageSize = Math.Min(999999999L, StorageSize + GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.StoreVal));
		}
		return StorageSize;
	}

	/// <summary>
	/// Adds up the counts of all item stacks, clamped to 999999999 at each step the same way as
	/// GetStorageSize.
	/// </summary>
	public static long GetALLItemCount() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long sum = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserItem> item in userProfile.getUserItem()) {
			sum = Math.Min(999999999L, sum + item.Value.getCount());
		}
		return sum;
	}

	/// <summary>
	/// Storage counts as full once the item total reaches the capacity, not only when it goes past
	/// it.
	/// </summary>
	public static bool StorageIsFull() {
		return StaticHelper.GetALLItemCount() >= StaticHelper.GetStorageSize();
	}

	/// <summary>
	/// Sums CivilVal over finished buildings, capped at 999 after each addition.
	/// </summary>
	public static long GetCivilCount() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long CivilCount = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getIsBuilding())
				continue;
			Building.BuildingType _buildingType = (Building.BuildingType)item.Value.getBuildingID();

			CivilCount = Math.Min(999, CivilCount + GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.CivilVal));
		}
		return CivilCount;
	}

	/// <summary>
	/// This is the current, spendable defence. The ceiling comes from GetMaxDefenceCount.
	/// </summary>
	public static long GetDefenceCount() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return userProfile.getDefencePower();
	}

	/// <summary>
	/// Sums DefenceVal over finished buildings, capped at 99. addUserProfileValue_DefencePower
	/// clamps the current power to this value.
	/// </summary>
	public static long GetMaxDefenceCount() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long DefenceCount = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (item.Value.getIsBuilding())
				continue;
			Building.BuildingType _buildingType = (Building.BuildingType)item.Value.getBuildingID();

			DefenceCount = Math.Min(99, DefenceCount + GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.DefenceVal));
		}
		return DefenceCount;
	}

	/// <summary>
	/// Indexes the display dictionary directly, so a missing slot key throws KeyNotFoundException.
	/// GetDisplayItemList creates slots 0–3.
	/// </summary>
	public static void SetStoreBoxItem(int _storeBoxID, int _itemType) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.getDisplayItem()[_storeBoxID].setItemID(_itemType);
	}

	//---------------------------------------------------------------
	//	Change User Name and Game ID
	//---------------------------------------------------------------
	public static bool SaveIslandName(string _Name) {
		// Checks run in order: empty name, more than 30 characters, same as the current name, then
		// any character that is not a letter or digit. Each failure returns false without changing
		// anything. _Name must not be null, because Length is read before any null check.
		if (_Name == string.Empty) {
			return false;
		}
		if (_Name.Length > 30) {
			return false;
		}
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		if (_Name == userProfile.getUserDisplayName()) {
			return false;
		}
		// Rejects a name if FindInputWithLimitChar finds any character that is not a letter or
		// digit. For example, "My Isle" fails on the space.
		if (StaticHelper.FindInputWithLimitChar(_Name) != string.Empty) {
			return false;
		}
		userProfile.setUserDisplayName(_Name);
		return true;
	}

	/// <summary>
	/// Returns the first character that is neither a Unicode letter nor a digit, as a string. It
	/// returns an empty string for null, empty or fully alphanumeric input.
	/// </summary>
	public static string FindInputWithLimitChar(string _inputTxt) {

		if (!string.IsNullOrEmpty(_inputTxt)) {
			for (int i = 0; i < _inputTxt.Length; i++) {
				if (!Char.IsLetter(_inputTxt[i]) && !Char.IsDigit(_inputTxt[i])) {
					return _inputTxt[i].ToString();
				}
			}
		}
		return string.Empty;
	}




	//---------------------------------------------------------------
	//	Ads Limit
	//---------------------------------------------------------------
	public static bool FinishOneJob() {
		// Counts finished jobs and reports every GET_ADVERTISING_TIME-th one. With a limit of 3,
		// the first two calls store 1 and 2 and return false; the third call resets the counter to
		// 0 and returns true.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long argFinishTimes = userProfile.getUserWorked() + 1;

		if (argFinishTimes >= GameData_Default.GET_ADVERTISING_TIME) {
			userProfile.setUserWorked(0);
			return true;
		} else {
			userProfile.setUserWorked(argFinishTimes);
		}
		return false;
	}


	//---------------------------------------------------------------
	//	Get Luck Drop Times
	//---------------------------------------------------------------

	public static long GetLuckDropTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return userProfile.getLuckDropTime();
	}

	/// <summary>
	/// True once the current MonkeyTimer time reaches the last luck-drop stamp plus LUCK_DROP_TIME.
	/// SetLuckDropTime restarts the wait.
	/// </summary>
	public static bool CanLuckDrop() {
		long _luckDropTime = StaticHelper.GetLuckDropTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.LUCK_DROP_TIME, _luckDropTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		if (_currCreateTime >= _nextCreateTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Stamps the current time, so CanLuckDrop becomes false until LUCK_DROP_TIME has passed again.
	/// </summary>
	public static void SetLuckDropTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setLuckDropTime(MonkeyTimer.GetTimeYMDHMSLong());
	}


	//---------------------------------------------------------------
	//	Get Free Coin Times
	//---------------------------------------------------------------

	public static long GetFreeCoinTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return userProfile.getFreeCoinTime();
	}


	/// <summary>
	/// Same cooldown check as CanLuckDrop, using the free-coin stamp and GET_FREE_COIN_TIME.
	/// </summary>
	public static bool CanGetFreeCoin() {
		long _getFreeCoinTime = StaticHelper.GetFreeCoinTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_COIN_TIME, _getFreeCoinTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		if (_currCreateTime >= _nextCreateTime) {
			return true;
		} else {
			return false;
		}
	}

	public static void SetFreeCoinTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setFreeCoinTime(MonkeyTimer.GetTimeYMDHMSLong());
	}

	/// <summary>
	/// Time remaining until the next free coin, from MonkeyTimer's difference between the next
	/// allowed time and now, for countdown displays.
	/// </summary>
	public static long GetFreeCoinTime_Sec() {
		long _getFreeCoinTime = StaticHelper.GetFreeCoinTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_COIN_TIME, _getFreeCoinTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		return MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(_nextCreateTime, _currCreateTime);
	}


	//---------------------------------------------------------------
	//	Get Free Gem Times
	//---------------------------------------------------------------
	public static long GetFreeGemTime() {
		// The free-gem stamp is kept in the user setting map under key 2000, in the count field of
		// a UserItem. The first call creates that entry with a fixed starting stamp, so a fresh
		// profile has a defined cooldown base.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (!userProfile.getUserSettingMap().ContainsKey(2000)) {
			DataObject.UserItem getFreeGemTimeSetting = new DataObject.UserItem();
			getFreeGemTimeSetting.setCount(20161128000000);
			userProfile.getUserSettingMap().Add(2000, getFreeGemTimeSetting);
		}
		return userProfile.getUserSettingMap()[2000].getCount();
	}


	public static bool CanGetFreeGem() {
		long _getFreeGemTime = StaticHelper.GetFreeGemTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_GEM_TIME, _getFreeGemTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		if (_currCreateTime >= _nextCreateTime) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Writes through the indexer, so entry 2000 must already exist. GetFreeGemTime, which
	/// CanGetFreeGem and GetFreeGemTime_Sec call, creates it.
	/// </summary>
	public static void SetFreeGemTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.getUserSettingMap()[2000].setCount(MonkeyTimer.GetTimeYMDHMSLong());
	}

	/// <summary>
	/// Same countdown as GetFreeCoinTime_Sec, based on the setting-map stamp and GET_FREE_GEM_TIME.
	/// </summary>
	public static long GetFreeGemTime_Sec() {
		long _getFreeGemTime = StaticHelper.GetFreeGemTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_GEM_TIME, _getFreeGemTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		return MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(_nextCreateTime, _currCreateTime);
	}



	//-------------------------------------------------------------
	//
	//-------------------------------------------------------------
	public static long GetFreeAdventureItemTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return userProfile.getFreeAdvItemTime();
	}

	/// <summary>
	/// Same cooldown pattern as free coins and gems, using the adventure-item stamp and
	/// GET_FREE_ADVENTURE_ITEM_TIME.
	/// </summary>
	public static bool CanGetFreeAdventureItem() {
		long _getFreeAdventureItemTime = StaticHelper.GetFreeAdventureItemTime();
		long _nextCreateTime = MonkeyTimer.NextTimeYMDHMSLong(GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME, _getFreeAdventureItemTime);
		long _currCreateTime = MonkeyTimer.GetTimeYMDHMSLong();

		if (_currCreateTime >= _nextCreateTime) {
			return true;
		} else {
			return false;
		}
	}

	public static void SetFreeAdventureTime() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setFreeAdvItemTime(MonkeyTimer.GetTimeYMDHMSLong());
	}


	//---------------------------------------------------------------
	//	Get User Floor Level
	//---------------------------------------------------------------
	public static int GetIslandLevel() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return (int)userProfile.getUserFloorLevel();
	}

	public static double GetIslandInCome() {
		return (double)StaticHelper.GetUserProfile().getInCome();
	}

	/// <summary>
	/// Raises the row level by one with no upper bound and returns the new value.
	/// </summary>
	public static int  UpGradeFloorRowLevel() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setUserFloorRow(userProfile.getUserFloorRow() + 1);
		return userProfile.getUserFloorRow();
	}

	/// <summary>
	/// Only ever raises the row level. With a current row of 4, _row 3 leaves 4 and returns 4, and
	/// _row 6 stores and returns 6.
	/// </summary>
	public static int SetFloorRowLevel(int _row) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (_row >= userProfile.getUserFloorRow()) {
			userProfile.setUserFloorRow(_row);
		}
		return userProfile.getUserFloorRow();
	}

	/// <summary>
	/// Records which box holds the gift and when, and marks it unclaimed. It returns true in every
	/// case.
	/// </summary>
	public static bool AddGiftBox(int _floorBoxID) {

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setGiftInFloorBoxID(_floorBoxID);
		userProfile.setGiftCreateTime(MonkeyTimer.GetTimeYMDHMSLong());
		userProfile.setGiftGeted(false);

		return true;
	}

	/// <summary>
	/// Clears the gift only if it is still unclaimed: it sets the box id to -1, restamps the time
	/// and marks it claimed. A second call does nothing, but still returns true.
	/// </summary>
	public static bool OpenGiftBox() {

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (!userProfile.getGiftGeted()) {
			userProfile.setGiftInFloorBoxID(-1);
			userProfile.setGiftCreateTime(MonkeyTimer.GetTimeYMDHMSLong());
			userProfile.setGiftGeted(true);
		}

		return true;
	}

	//---------------------------------------------------------------
	//	Building Style Enum
	//---------------------------------------------------------------
	public static DataObject.UserFloorBox GetFloorBox(int _floorBoxID) {
		// Get-or-create lookup. A missing box is built from the default layout table and inserted
		// into the profile, so later lookups by key find it. Its work and monster timers start
		// now.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content == null) {
			content = new DataObject.UserFloorBox();
			content.setFBID(_floorBoxID);
			content.setFloorID(GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Floor));
			content.setBuildingID(GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Building));
			content.setEndWorkTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setBuildMonsterTime(MonkeyTimer.GetTimeYMDHMSLong());

			int displayIndex = GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.DisplayIndex);
			// Display index -1 means the box has no parent: it starts unlocked and visible.
			// Otherwise it starts locked and is visible only if its parent box, fetched or created
			// recursively, is unlocked.
			if (displayIndex == -1) {
				content.setLock(false);
				content.setDisplay(true);
			} else {
				content.setLock(true);
				DataObject.UserFloorBox parentContent = StaticHelper.GetFloorBox(displayIndex);
				content.setDisplay(!parentContent.getLock());
			}
			// A Flip value of exactly 1 in the default table means the box is mirrored; any other
			// value means it is not.
			bool flipValue = (GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Flip) == 1);
			content.setFlip(flipValue);

			userProfile.getUserFloorBox().Add(_floorBoxID, content);
		}
		return content;
	}

	/// <summary>
	/// Builds a new box on every call from GameData_Monster's war layout table. The box is not
	/// stored in the profile, so changes to it are not kept.
	/// </summary>
	public static DataObject.UserFloorBox GetWarFloorBox(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		if (content == null) {
			content = new DataObject.UserFloorBox();
			content.setFBID(_floorBoxID);
			content.setFloorID(GameData_Monster.GetWarFloorBox1Value(_floorBoxID, GameData_Monster.WarFloorBox1DataEnum.Floor));
			content.setBuildingID(GameData_Monster.GetWarFloorBox1Value(_floorBoxID, GameData_Monster.WarFloorBox1DataEnum.Building));
		}
		return content;
	}

	/// <summary>
	/// Acts only on boxes already in the profile and creates none; it returns false otherwise.
	/// Unlocking also makes the box visible and resets its work end time to now.
	/// </summary>
	public static bool UnLockFloorBox(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setLock(false);
			content.setDisplay(true);
			content.setEndWorkTime(MonkeyTimer.GetTimeYMDHMSLong());
			return true;
		}

		return false;
	}

	/// <summary>
	/// Makes an existing box visible without unlocking it, and returns false if the key is absent.
	/// </summary>
	public static bool DisplayFloorBox(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setDisplay(true);
			return true;
		}
		return false;
	}

	//---------------------------------------------------------------
	//		Count Region
	//---------------------------------------------------------------
	/*
	 * Count of Building type
	 */
	public static int GetCountOfBuilding(int _buildingType) {
		// Casts the int to the enum and uses the overload below.
		return GetCountOfBuilding((Building.BuildingType)_buildingType);
	}
	/// <summary>
	/// Counts every box holding this building type, including ones under construction and locked
	/// ones, unlike GetBuildingCount.
	/// </summary>
	public static int GetCountOfBuilding(Building.BuildingType _buildingType) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int type = (int)_buildingType;
		int count = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (type == item.Value.getBuildingID()) {
				count++;
			}
		}
		return count;
	}

	/*
	 * Count of Building Total Level
	 */

	public static int GetCountOfBuildingAndLevelOverThat(int _buildingType, int _level) {
		return GetCountOfBuildingAndLevelOverThat((Building.BuildingType)_buildingType, _level);
	}

	/// <summary>
	/// Counts boxes of this building type whose level is at least _level. CheckMissionFinish uses
	/// it for upgrade requirements.
	/// </summary>
	public static int GetCountOfBuildingAndLevelOverThat(Building.BuildingType _buildingType, int _level) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int type = (int)_buildingType;
		int count = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {
			if (type == item.Value.getBuildingID() && (int)item.Value.getLevel() >= _level) {
				count++;
				continue;
			}
		}
		return count;
	}
	//---------------------------------------------------------------
	//		Who Enum
	//---------------------------------------------------------------
	public static void SaveFloorBox_Floor(int _floorBoxID, Floor.FloorType _floorType) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setFloorID((int)_floorType);
		} else {
			content = new DataObject.UserFloorBox();
			content.setFBID(_floorBoxID);
			content.setFloorID((int)_floorType);
			content.setBuildingID(GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Building));
			userProfile.getUserFloorBox().Add(_floorBoxID, content);
		}
	}

	//---------------------------------------------------------------
	//		Building Type Enum
	//---------------------------------------------------------------
	public static DataObject.UserFloorBox NewBuilding(int _floorBoxID, Building.BuildingType _buildingType, bool _withBuildTime) {
		// Places a building and resets its mission, working state, level (to 1), experience,
		// income and worked-time totals. A missing box is created with the default floor but
		// without GetFloorBox's lock and display setup.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setBuildingID((int)_buildingType);
			content.setMissionID(0);
			content.setNextMissionTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setIsWorking(false);
			content.setLevel(1);
			content.setExp(0);
			content.setTotalInCome(0);
			content.setTotalWorkedTime(0);
		} else {
			content = new DataObject.UserFloorBox();
			content.setFBID(_floorBoxID);
			content.setFloorID(GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Floor));
			content.setBuildingID((int)_buildingType);
			content.setMissionID(0);
			content.setNextMissionTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setIsWorking(false);
			content.setLevel(1);
			content.setExp(0);
			content.setTotalInCome(0);
			content.setTotalWorkedTime(0);
			userProfile.getUserFloorBox().Add(_floorBoxID, content);
		}

		//建立開始建建時間
		if (_withBuildTime) {
			// With a build time, the box is flagged under construction and its end stamp is the
			// start plus the building's BuildTime. For example, a BuildTime of 60 ends 60 time
			// units after now, as MonkeyTimer counts them.
			int _buildTime = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.BuildTime);

			content.setIsBuilding(true);
			long _startTime_YYMMDDHHMMSS = MonkeyTimer.GetTimeYMDHMSLong();                                //現在時間
			content.setStartBuildTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setEndBuildTime(MonkeyTimer.NextTimeYMDHMSLong((long)_buildTime, _startTime_YYMMDDHHMMSS));
		} else {
			// Without a build time, start and end are both now and the building counts as finished
			// at once.
			content.setIsBuilding(false);
			content.setStartBuildTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setEndBuildTime(MonkeyTimer.GetTimeYMDHMSLong());
		}

		return content;
	}

	/// <summary>
	/// Clearing a building stores the null building type through SaveFloorBox_Building. The floor
	/// id and the box entry stay in place.
	/// </summary>
	public static DataObject.UserFloorBox DeleteFloorBox_Building(int _floorBoxID) {
		DataObject.UserFloorBox content = null;
		content = StaticHelper.SaveFloorBox_Building(_floorBoxID, Building.BuildingType._0_NULL_0_NULL_0_0);

		return content;
	}

	/// <summary>
	/// Like NewBuilding, but it leaves NextMissionTime and the build start and end stamps
	/// untouched, and always marks the box as not under construction.
	/// </summary>
	public static DataObject.UserFloorBox SaveFloorBox_Building(int _floorBoxID, Building.BuildingType _buildingType) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setBuildingID((int)_buildingType);
			content.setIsBuilding(false);
			content.setMissionID(0);
			content.setIsWorking(false);
			content.setLevel(1);
			content.setExp(0);
			content.setTotalInCome(0);
			content.setTotalWorkedTime(0);
		} else {
			content = new DataObject.UserFloorBox();
			content.setFBID(_floorBoxID);
			content.setFloorID(GameData_Default.GetDefaultFloorBoxValue(_floorBoxID, GameData_Default.DefaultFBDataEnum.Floor));
			content.setBuildingID((int)_buildingType);
			content.setIsBuilding(false);
			content.setMissionID(0);
			content.setIsWorking(false);
			content.setLevel(1);
			content.setExp(0);
			content.setTotalInCome(0);
			content.setTotalWorkedTime(0);
			userProfile.getUserFloorBox().Add(_floorBoxID, content);
		}
		return content;
	}



	/// <summary>
	/// If the box is under construction, restarts its build from now with the building's full
	/// BuildTime. Note that GetFloorBox creates the box if it is missing.
	/// </summary>
	public static DataObject.UserFloorBox UpdateBuildDetail(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null && content.getIsBuilding()) {
			int _buildTime = GameData_Building.GetBuildingValue((Building.BuildingType)content.getBuildingID(), GameData_Building.BuildingDataEnum.BuildTime);

			content.setStartBuildTime(MonkeyTimer.GetTimeYMDHMSLong());                       //現在時間
			content.setEndBuildTime(MonkeyTimer.NextTimeYMDHMSLong(_buildTime));
		}
		return content;
	}


	/// <summary>
	/// Marks construction done. The box is created through GetFloorBox if it did not exist, so this
	/// returns true whenever GetFloorBox returns an object.
	/// </summary>
	public static bool BuildedBuilding(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null ) {
			content.setIsBuilding(false);
			return true;
		}
		return false;
	}



	/// <summary>
	/// Swaps the building data of two boxes while each position keeps its own floor. Both boxes are
	/// fetched or created first, so the dictionary indexers below find both keys.
	/// </summary>
	public static bool MoveBuildingTo(int _floorBoxID, int _targetFloorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox _Content = GetFloorBox(_floorBoxID);
		DataObject.UserFloorBox _TargetContent = GetFloorBox(_targetFloorBoxID);

		if (_Content != null && _TargetContent != null) {
			// _tmp keeps the target's object before its key is overwritten. Both floor ids are
			// read before the swap so they can be written back to the positions they came from.
			DataObject.UserFloorBox _tmp = _TargetContent;

			int _oriFloorID = (int)_Content.getFloorID();
			int _tarFloorID = (int)_TargetContent.getFloorID();

			// Key _targetFloorBoxID now holds the moved object. Renumbering its FBID and floor,
			// and pointing each of its workers' WorkIn at the new key, keeps the actor side
			// consistent. For example, moving a house from box 3 to box 7 leaves the house at key
			// 7 with FBID 7 and box 7's floor.
			userProfile.getUserFloorBox()[_targetFloorBoxID] = userProfile.getUserFloorBox()[_floorBoxID];
			userProfile.getUserFloorBox()[_targetFloorBoxID].setFBID(_targetFloorBoxID);
			userProfile.getUserFloorBox()[_targetFloorBoxID].setFloorID(_tarFloorID);
			foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in userProfile.getUserFloorBox()[_targetFloorBoxID].getUserWorker()) {
				DataObject.UserActor actor = StaticHelper.GetActor((int)item.Key);
				if (actor != null) {
					actor.setWorkIn(_targetFloorBoxID);
				}
			}

			// The old target object goes to the source key with that key's id and original floor,
			// and its workers are re-pointed the same way.
			userProfile.getUserFloorBox()[_floorBoxID] = _tmp;
			userProfile.getUserFloorBox()[_floorBoxID].setFBID(_floorBoxID);
			userProfile.getUserFloorBox()[_floorBoxID].setFloorID(_oriFloorID);
			foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in userProfile.getUserFloorBox()[_floorBoxID].getUserWorker()) {
				DataObject.UserActor actor = StaticHelper.GetActor((int)item.Key);
				if (actor != null) {
					actor.setWorkIn(_floorBoxID);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets the mirror flag, creating the box through GetFloorBox if needed.
	/// </summary>
	public static void FlipBuilding(int _floorBoxID, bool _flip) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);
		if (content != null) {
			content.setFlip(_flip);
		}
	}


	//---------------------------------------------------------------
	//		Floor Item Area
	//---------------------------------------------------------------
	public static Dictionary<ObscuredInt, DataObject.UserItem> GetBuildingItem(int _floorBoxID) {
		// Returns the live item dictionary of the box, so callers' edits change the profile
		// directly.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null) {
			return content.getUserItem();
		}
		return null;
	}

	public static bool Building_AddItem(int _floorBoxID, int _itemID, long _count) {
		// An item id of -1 or lower is treated as no item and reported as success without changing
		// anything.
		if (_itemID <= -1) {
			return true;
		}

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null) {
			DataObject.UserItem userItem = new DataObject.UserItem();
			userItem.setItemID(_itemID);
			userItem.setCount(_count);

			// The key starts at the current entry count. If that key is taken, a random key is
			// drawn between the current key and 999999999 (upper bound excluded) until a free one
			// is found. For example, with keys {0, 1, 3} the first try is 3, which is taken, so a
			// random key of 3 or more is drawn.
			int _arrayIndex = content.getUserItem().Count;
			while (content.getUserItem().ContainsKey(_arrayIndex)) {
				_arrayIndex = UnityEngine.Random.Range(_arrayIndex, 999999999);
			}
			content.getUserItem().Add(_arrayIndex, userItem);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes the first stack matching both the item id and the exact count. It returns right
	/// after Remove, so the foreach never continues over a changed dictionary; continuing would
	/// throw InvalidOperationException.
	/// </summary>
	public static bool Building_RemoveItem(int _floorBoxID, int _itemID, long _count) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null) {

			foreach (KeyValuePair<ObscuredInt, DataObject.UserItem> item in content.getUserItem()) {
				DataObject.UserItem userItem = item.Value;
				if (_itemID == (int)userItem.getItemID() && _count == userItem.getCount()) {
					content.getUserItem().Remove(item.Key);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces the box's item dictionary with an empty one. Other holders of the old dictionary
	/// keep its contents.
	/// </summary>
	public static bool Building_RemoveALLItem(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = GetFloorBox(_floorBoxID);

		if (content != null) {

			content.setUserItem(new Dictionary<ObscuredInt, DataObject.UserItem>());
			return true;
		}
		return false;
	}


	//---------------------------------------------------------------
	//	For ResourceType
	//---------------------------------------------------------------

	public static int GetResourceType(ResourceType _resType) {
		return GetResourceType((int)_resType);
	}

	/// <summary>
	/// These helpers strip the category base from a combined resource code. For example, code Item
	/// + 14 gives item id 14.
	/// </summary>
	public static int GetResourceType_ItemID(int _resType) {
		return _resType - (int)ResourceType.Item;
	}

	public static int GetResourceType_BuildingID(int _resType) {
		return _resType - (int)ResourceType.Building;
	}

	public static int GetResourceType_FloorBoxTypeID(int _resType) {
		return _resType - (int)ResourceType.FloorBoxType;
	}

	public static int GetResourceType_ActionID(int _resType) {
		return _resType - (int)ResourceType.Action;
	}

	//任務表的編號  到 對應類型
	public static int GetResourceType(int _resType) {
		// Thresholds are tested from Action down to Building, so a code belongs to the highest
		// base it reaches. This relies on the bases ascending as Building, Item, FloorBoxType,
		// Action. Codes below Building are returned unchanged, as their own category.
		if (_resType >= (int)ResourceType.Action) {
			return (int)ResourceType.Action;//action
		}
		if (_resType >= (int)ResourceType.FloorBoxType) {
			return (int)ResourceType.FloorBoxType;//floorBoxType
		}
		if (_resType >= (int)ResourceType.Item) {
			return (int)ResourceType.Item; // item
		}
		if (_resType >= (int)ResourceType.Building) {
			return (int)ResourceType.Building; //building
		}
		return _resType; //star ,coins, gems, islandExp, buildingExp, civil , defence , action
	}


	/// <summary>
	/// Assumes _resType carries the Item base; it subtracts the base and casts the rest to the item
	/// enum.
	/// </summary>
	public static Item.ItemType GetItemType(int _resType) {
		return (Item.ItemType)(_resType - (int)ResourceType.Item);
	}

	//GetResourceTypeCount
	public static double GetResourceTypeCount(int _resType) {
		// Reads the current amount for a combined resource code. Building codes count finished
		// buildings of that id, Item codes read the stored stack, and the other cases read profile
		// totals. Categories with no case here, such as BuildingExp, FloorBoxType and Action, give
		// 0.
		ResourceType _type = (ResourceType)GetResourceType(_resType);
		switch (_type) {
			case ResourceType.Building:
			return GetBuildingCount(_resType - (int)ResourceType.Building);
			case ResourceType.Item:
			return GetUserItem(_resType - (int)ResourceType.Item);
			case ResourceType.Coins:
			return GetUserProfile().getUserCoins();
			case ResourceType.Gems:
			return GetUserProfile().getUserDiamond();
			case ResourceType.Star:
			return GetIslandLevel();
			case ResourceType.IslandExp:
			return GetUserProfile().getUserFloorExp();
			case ResourceType.MaxPeople:
			return GetUserProfile().getUserActor().Count;
			case ResourceType.Civil:
			return GetCivilCount();
			case ResourceType.Defence:
			return GetDefenceCount();
			case ResourceType.MaxDefence:
			return GetMaxDefenceCount();
		}
		return 0;
	}

	public static bool UseResourceType(int _resType, long _count) {
		// Spends a resource by category. Building codes and any category without a case return
		// false and change nothing. Item codes have the Item base stripped before the spend.
		ResourceType _type = (ResourceType)GetResourceType(_resType);
		switch (_type) {
			case ResourceType.Building:
			break;
			case ResourceType.Item:
			return UserProfileValue_UseItem(_resType - (int)ResourceType.Item, _count);
			case ResourceType.Coins:
			return UserProfileValue_UseCoin(_count);
			case ResourceType.Gems:
			return UserProfileValue_UseGem(_count);
			case ResourceType.Defence:
			return UserProfileValue_UseDefencePower(_count);
		}
		return false;
	}

	//OwnRescoureType
	public static bool IsRescoureTypeCountMoreThat(int _resType, long _count) {
		// Compares the double amount from GetResourceTypeCount with _count, so an amount equal to
		// _count passes.
		if (GetResourceTypeCount(_resType) >= _count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for any code at or above the Item base. Under the base ordering GetResourceType relies
	/// on, this also covers FloorBoxType and Action codes.
	/// </summary>
	public static bool IsItem(int _resType) {
		return _resType >= (int)ResourceType.Item;
	}

	/// <summary>
	/// Decodes a building id from a mission requirement code by subtracting the Action base plus
	/// the action type's offset. For example, Action + type + 12 gives 12, or Building + 12 when
	/// _resHead is set.
	/// </summary>
	public static int GetBuildingIDWithMissionActionID(int _missionID, MissionListController.MissionActionType _actionType, bool _resHead) {
		int _buildingID = -1;
		if (_resHead) {
			_buildingID = (int)ResourceType.Building + (_missionID - ((int)ResourceType.Action + (int)_actionType));
		} else {
			_buildingID = (_missionID - ((int)ResourceType.Action + (int)_actionType));
		}
		return _buildingID;
	}



	//---------------------------------------------------------------
	//		UserItemContent Region
	//---------------------------------------------------------------

	public static long GetUserItem(Item.ItemType _itemType) {
		return GetUserItem((int)_itemType);
	}

	/// <summary>
	/// Accepts either a raw item id or a code with the Item base, stripping the base when present.
	/// It returns 0 for items the player has never held.
	/// </summary>
	public static long GetUserItem(int _itemID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserItem content = null;

		if (_itemID >= (int)ResourceType.Item) {
			_itemID = StaticHelper.GetResourceType_ItemID(_itemID);
		}

		userProfile.getUserItem().TryGetValue(_itemID, out content);
		if (content != null) {
			return userProfile.getUserItem()[_itemID].getCount();
		}
		return 0;
	}

	public static bool HadMoreUserItem(int _itemID, long _count) {
		return GetUserItem(_itemID) >= _count;
	}

	/// <summary>
	/// Expects a raw item id; unlike GetUserItem it does not strip the Item base. It fails and
	/// changes nothing when the item is absent or the stack is too small. For example, holding 5
	/// and spending 7 returns false.
	/// </summary>
	public static bool UserProfileValue_UseItem(int _itemID, long _count) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserItem content = null;
		userProfile.getUserItem().TryGetValue(_itemID, out content);
		if (content != null) {
			long _val = content.getCount() - _count;
			if (_val >= 0) {
				content.setCount(_val);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The cast to long truncates, so 2.9 is added as 2.
	/// </summary>
	public static bool addUserProfileValue_Item(int _itemID, ObscuredDouble _count) {
		return addUserProfileValue_Item(_itemID, (long)_count);
	}

	/// <summary>
	/// Adds to an existing stack unless the result would go below zero, in which case it returns
	/// false with the stack unchanged. A missing item gets a new stack holding _count as given.
	/// </summary>
	public static bool addUserProfileValue_Item(int _itemID, long _count) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserItem content = null;
		if (_itemID >= (int)ResourceType.Item) {
			_itemID = StaticHelper.GetResourceType_ItemID(_itemID);
		}

		userProfile.getUserItem().TryGetValue(_itemID, out content);
		if (content != null) {
			long _val = userProfile.getUserItem()[_itemID].getCount() + _count;

			if (_val >= 0) {
				userProfile.getUserItem()[_itemID].setCount(_val);
				return true;
			}
		} else {
			content = new DataObject.UserItem();
			content.setItemID(_itemID);
			content.setCount(_count);

			userProfile.getUserItem().Add(_itemID, content);
			return true;
		}
		return false;
	}




	//---------------------------------------------------------------
	//		Building Work Detail Content
	//---------------------------------------------------------------

	public static bool SaveFloorBox_Working(int _floorBoxID, bool _working, long _endTime = 0, long _inCome = 0) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setIsWorking(_working);
			if (_working) {
				long currTime_YYMMDDHHMMSS = MonkeyTimer.GetTimeYMDHMSLong();
				long _workTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(_endTime, currTime_YYMMDDHHMMSS);

				content.setStartWorkTime(currTime_YYMMDDHHMMSS);
				content.setEndWorkTime(_endTime);
				content.setInCome(_inCome);
				content.setWorkedTime(_workTime);
			} else {
				RemoveJobByFloorBox(_floorBoxID);
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Pulls the end time to now and releases the workers. IsWorking is left as it was, so
	/// finishing still goes through SaveFloorBox_WorkingFinish.
	/// </summary>
	public static bool SaveFloorBox_WorkingSpeedUp(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setEndWorkTime(MonkeyTimer.GetTimeYMDHMSLong()); //让任务直接结束

			RemoveJobByFloorBox(_floorBoxID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the last job's income and worked time to the box's running totals, clears the working
	/// flag, then credits and releases the workers. For example, totals of 100 and a job income of
	/// 40 give 140.
	/// </summary>
	public static bool SaveFloorBox_WorkingFinish(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setIsWorking(false);
			double _tmp_income = content.getInCome() + content.getTotalInCome();
			double _tmp_worktime = content.getWorkedTime() + content.getTotalWorkedTime();
			content.setTotalInCome(_tmp_income);
			content.setTotalWorkedTime(_tmp_worktime);

			RemoveJobByFloorBox(_floorBoxID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Answers only for boxes flagged as working. The job counts as done once
	/// MonkeyTimer.SubTimeYMDHmsInvert on the end stamp gives zero or less.
	/// </summary>
	public static bool IsFinishWorking(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null && content.getIsWorking()) {
			long startTime = content.getStartWorkTime();
			long endTime = content.getEndWorkTime();

			long subTime = MonkeyTimer.SubTimeYMDHmsInvert(endTime);
			if (subTime <= 0) {
				return true;
			}
		}
		return false;
	}

	//---------------------------------------------------------------
	//		Building Mission Content
	//---------------------------------------------------------------

	public static bool SaveFloorBox_Mission(int _floorBoxID, int _islandLevel = 0, int _missionID = 0, bool _waitTime = true) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			content.setMissionLevel(_islandLevel);
			content.setMissionID(_missionID);


			ObscuredLong _time = GameData_MissionData.NEXT_MISSION_CREATE_TIME;
			int _MainCount = 0;
			foreach (DataObject.UserFloorBox frontContent in userProfile.getUserFloorBox().Values) {
				if (GameData_Building.GetBuildingValue(frontContent.getBuildingID(), GameData_Building.BuildingDataEnum.FloorBoxType) == (int)FloorBox.FloorBoxType.MAIN) {
					_MainCount++;
				}
			}

			if (_MainCount < 6) {
				// The division happens before the multiplication, so truncation applies. For
				// example, a delay of 600 with 2 main boxes gives 200, a delay of 100 with 2 gives
				// 16 × 2 = 32, and 0 main boxes give a delay of 0.
				_time = (long)_time / 6 * _MainCount;
			}

			if (_waitTime) {
				content.setNextMissionTime(MonkeyTimer.NextTimeYMDHMSLong(_time));
			} else {
				content.setNextMissionTime(MonkeyTimer.GetTimeYMDHMSLong());
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks a random mission for the box's building type at the player's island level. With
	/// _repeat false, the box's current mission id is excluded from the draw. The stored mission
	/// level is the island level minus one.
	/// </summary>
	public static bool NewFloorBox_Mission(int _floorBoxID, bool _repeat = true, bool _waitTime = true) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			int _exceptMissionID = -1;
			if (!_repeat) {
				_exceptMissionID = (int)content.getMissionID();
			}
			Building.BuildingType _buildingType = (Building.BuildingType)content.getBuildingID();
			int _islandLevel = StaticHelper.GetIslandLevel() - 1;

			int _missionType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
			int _openMissionCount = GameData_MissionData.GetMissionData(_missionType, _islandLevel);
			int _missionID = GameData_MissionData.GetRandomMissionSetDataSubID(StaticHelper.GetIslandLevel(), _missionType, false, _exceptMissionID);
			if (SaveFloorBox_Mission(_floorBoxID, _islandLevel, _missionID, _waitTime)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps the current mission and makes the next one available now, by calling
	/// SaveFloorBox_Mission with _waitTime false.
	/// </summary>
	public static bool SkipFloorBox_MissionTime(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			int _islandLevel = StaticHelper.GetIslandLevel() - 1;
			int _missionID = (int)content.getMissionID();

			if (SaveFloorBox_Mission(_floorBoxID, _islandLevel, _missionID, false)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only MAIN-type boxes with a mission id other than -1 can pass. Each requirement type/count
	/// pair must be met by the current resource amount; one shortfall gives false.
	/// </summary>
	public static bool CheckFloorBox_MissionFinish(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null && (int)content.getMissionID() != -1) {
			Building.BuildingType _buildingType = (Building.BuildingType)content.getBuildingID();
			FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
			if (_floorBoxType == FloorBox.FloorBoxType.MAIN) {
				bool _checkFinish = true;

				int _islandLevel = (int)content.getMissionLevel();
				int _missionType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
				int _openMissionCount = GameData_MissionData.GetMissionData(_missionType, _islandLevel);
				int _missionID = (int)content.getMissionID();
				// Requirement columns are read as adjacent type/count pairs, stepping by two from
				// Require1Type to Require5Type. A type of -1 marks an unused slot and is skipped.
				int start = (int)GameData_MissionData.MissionSetDataEnum.Require1Type;
				int step = 2;
				int end = (int)GameData_MissionData.MissionSetDataEnum.Require5Type;
				for (int reqIndex = start; reqIndex <= end; reqIndex += step) {
					int _reqTypeID = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)reqIndex);
					int _reqCount = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)(reqIndex + 1));
					if (_reqTypeID == -1) {
						continue;
					}
					double _missionCount = StaticHelper.GetResourceTypeCount(_reqTypeID);

					if (_reqCount > _missionCount) {
						_checkFinish = false;
						break;
					}
				}

				return _checkFinish;
			}
		}
		return false;
	}

	public static Dictionary<ObscuredInt, DataObject.UserMissionRequire> GetMissionRequireList() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return userProfile.getUserMissionRequire();
	}

	//---------------------------------------------------------------
	//		Worker Monster Creator
	//---------------------------------------------------------------
	public static int GetCountOfMonster(int _floorBoxID) {

		// Monsters build up over time, up to five per box. Reading the count also stores newly
		// grown monsters. At five or more, nothing accrues and the timer is left alone.
		int _monsterCount = 0;
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			_monsterCount = (int)content.getMonsterCount();
			if (_monsterCount < 5) {


				long _buildTime = MonkeyTimer.SubTimeYMDHms(content.getBuildMonsterTime());
				if (_buildTime > 0) {
					// Whole intervals elapsed become monsters, and the timer then restarts from
					// now, so the partial interval is dropped. For example, with an interval of 60
					// and 150 elapsed, two monsters are added and the remaining 30 are lost.
					int _createMonsterCount = (int)(_buildTime / GameData_Default.BUILDING_BUILD_MONSTER_TIME);
					if (_createMonsterCount >= 1) {
						_monsterCount = Math.Min(5, _monsterCount + _createMonsterCount);
						content.setMonsterCount(_monsterCount);

						content.setBuildMonsterTime(MonkeyTimer.GetTimeYMDHMSLong());
					}
				}
			}
		}
		return _monsterCount;
	}

	/// <summary>
	/// Calls GetCountOfMonster first so time-based growth is included, then takes one monster and
	/// restarts the growth timer. It returns 1, or 0 if none were ready.
	/// </summary>
	public static int BuildOneMonster(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			long _monsterCount = StaticHelper.GetCountOfMonster(_floorBoxID);
			if (_monsterCount > 0) {
				content.setMonsterCount((int)_monsterCount - 1);
				content.setBuildMonsterTime(MonkeyTimer.GetTimeYMDHMSLong());

				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Takes every ready monster at once, restarts the growth timer, and returns how many were
	/// taken.
	/// </summary>
	public static int BuildALLMonster(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			int _monsterCount = StaticHelper.GetCountOfMonster(_floorBoxID);
			if (_monsterCount > 0) {
				content.setMonsterCount(0);
				content.setBuildMonsterTime(MonkeyTimer.GetTimeYMDHMSLong());

				return _monsterCount;
			}
		}
		return 0;
	}


	public static bool SetFightMonsterCoin(int _actorID, int _coin) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserActor _userActor = StaticHelper.GetActor(_actorID);
		if (_userActor != null) {

			// A _coin of zero or less settles the fight: the pending fight coin, floored at 0, is
			// added to the actor's total income, and -1 is stored to mark that nothing is pending.
			// For example, a pending 30 adds 30, and a pending -1 adds 0.
			if (_coin <= 0) {
				int _CoinValue = Math.Max(0, (int)_userActor.getFightCoin());
				double _tmp_income = (double)_userActor.getTotalInCome() + _CoinValue;
				_userActor.setTotalInCome(_tmp_income);

				_userActor.setFightCoin(-1);
			} else {
				_userActor.setFightCoin(_coin);
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns a countdown only when no monsters are waiting. It shows the interval length minus
	/// the elapsed time, formatted by MonkeyTimer; otherwise it returns an empty string.
	/// </summary>
	public static string GetNextMonsterCreateTime(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = null;
		userProfile.getUserFloorBox().TryGetValue(_floorBoxID, out content);
		if (content != null) {
			int _monsterCount = (int)content.getMonsterCount();
			if (_monsterCount <= 0) {
				long subTime = MonkeyTimer.SubTimeYMDHms(content.getBuildMonsterTime());
				long subTimeNext = GameData_Default.BUILDING_BUILD_MONSTER_TIME - subTime;
				return MonkeyTimer.TimeFormatYYMMDDHHMMSS_long(subTimeNext, true);
			}
		}
		return string.Empty;
	}

	//---------------------------------------------------------------
	//		Worker Content Region
	//---------------------------------------------------------------
	public static DataObject.UserActor AddActor(int _modeID, Building.BuildingType _buildingType = 0) {
		// The new actor's id is the current actor count, so ids are expected to be dense from 0.
		// If that key is already taken, Dictionary.Add throws ArgumentException.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		DataObject.UserActor actor = new DataObject.UserActor();
		int _arrayIndex = userProfile.getUserActor().Count;
		actor.setActorID(_arrayIndex);
		actor.setModeID(_modeID);
		actor.setBirthDay(MonkeyTimer.GetTimeYMDHMSLong());
		actor.setBuildingID((int)_buildingType);
		userProfile.getUserActor().Add(_arrayIndex, actor);

		return actor;
	}

	/// <summary>
	/// Returns null for an unknown id; callers check for null before using the result.
	/// </summary>
	public static DataObject.UserActor GetActor(int _index) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserActor content = null;
		userProfile.getUserActor().TryGetValue(_index, out content);

		return content;
	}

	/// <summary>
	/// WorkIn -1 marks an actor with no assigned box. RemoveJobByFloorBox tests that value.
	/// </summary>
	public static void ClearActorJob(int _index) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserActor content = null;
		userProfile.getUserActor().TryGetValue(_index, out content);
		if (content != null) {
			content.setWorkIn(-1);
		}
	}

	//---------------------------------------------------------------
	//		Get LB Floor Box Status Region
	//---------------------------------------------------------------

	public static int GetCountOfActorBuildIn(Building.BuildingType _buildingType) {
		return GetCountOfActorBuildIn((int)_buildingType);
	}

	/// <summary>
	/// Counts actors by the building id they were created for, not by the box they currently work
	/// in.
	/// </summary>
	public static int GetCountOfActorBuildIn(int _buildingID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int count = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in userProfile.getUserActor()) {
			if ((int)item.Value.getBuildingID() == _buildingID) {
				count++;
			}
		}
		return count;
	}



	//---------------------------------------------------------------
	//		LB Floor Box Job Detail Content
	//---------------------------------------------------------------
	public static bool SetJobDetail(int _floorBoxID, long _endTime) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = StaticHelper.GetFloorBox(_floorBoxID);
		if (content != null) {

			content.setStartWorkTime(MonkeyTimer.GetTimeYMDHMSLong());
			content.setEndWorkTime(_endTime);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the actor to the box's workers and points its WorkIn at the box. An actor already
	/// listed there is rejected with false. Membership in other boxes is not checked.
	/// </summary>
	public static bool AddJobByFloorBoxAndActor(int _floorBoxID, int _actorID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = StaticHelper.GetFloorBox(_floorBoxID);
		DataObject.UserActor _userActor = StaticHelper.GetActor(_actorID);
		if (content != null && _userActor != null) {
			if (!content.getUserWorker().ContainsKey(_actorID)) {
				content.getUserWorker().Add(_actorID, _userActor);
				_userActor.setWorkIn(_floorBoxID);
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Credits each worker still assigned (WorkIn not -1) with the box's current job income and
	/// worked time, unassigns it, then replaces the worker dictionary. The new dictionary is set
	/// after the loop, so the foreach never runs over a modified collection.
	/// </summary>
	public static void RemoveJobByFloorBox(int _floorBoxID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserFloorBox content = StaticHelper.GetFloorBox(_floorBoxID);

		foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> item in content.getUserWorker()) {
			DataObject.UserActor _userActor = StaticHelper.GetActor((int)item.Key);
			int _workIn = _userActor.getWorkIn();
			if (_userActor != null && _workIn != -1) {
				_userActor.setWorkIn(-1);
				double _tmp_income = (double)_userActor.getTotalInCome() + content.getInCome();
				double _tmp_worktime = (double)_userActor.getTotalWorkedTime() + content.getWorkedTime();
				_userActor.setTotalInCome(_tmp_income);
				_userActor.setTotalWorkedTime(_tmp_worktime);
			}
		}
		content.setUserWorker(new Dictionary<ObscuredInt, DataObject.UserActor>());
	}

	//---------------------------------------------------------------
	//		Mission Content
	//---------------------------------------------------------------

	public static DataObject.UserMission GetMission(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;

		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content == null) {
			content = new DataObject.UserMission();
			content.setMissionID(_missionID);
			content.setCount1(0);
			content.setCount2(0);
			content.setCount3(0);

			int _unLockMissionID = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLock);
			int _missionReqType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLockReq);
			// A mission with an unlock prerequisite or a resource requirement is shown only if the
			// prerequisite mission, fetched or created recursively, is finished and the resource
			// amount reaches UnLockCount.
			if ((_unLockMissionID != -1 || _missionReqType != -1)) {
				DataObject.UserMission _unLockMission = StaticHelper.GetMission(_unLockMissionID);
				bool _canDisplay = true;
				if (_missionReqType != -1) {
					int _missionReqCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.UnLockCount);
					double _missionCount = StaticHelper.GetResourceTypeCount(_missionReqType);
					if (_missionReqCount > _missionCount) {
						_canDisplay = false;
					}
				}

				if (_unLockMission.getFinish() && _canDisplay) {
					content.setDisplay(true);
					content.setDisplayDay(MonkeyTimer.GetTimeYMDHMSLong());
				} else {
					content.setDisplay(false);
				}

			} else {
				content.setDisplay(true);
				content.setDisplayDay(MonkeyTimer.GetTimeYMDHMSLong());
			}

			content.setShowed(false);
			content.setFinish(false);

			content.setGeted(false);

			userProfile.getUserMission().Add(_missionID, content);
		}

		return content;
	}

	/// <summary>
	/// Adds progress to requirement slot 0, 1 or 2, capped at the slot's target. For example, a
	/// target of 10 with 7 done plus 5 stores 10. A slot whose requirement type is -1, or an index
	/// outside 0–2, returns false.
	/// </summary>
	public static bool UpdateMission(int _missionID, int _reqIndex, long _count) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {

			switch (_reqIndex) {
				case 0: {
						int _missionReqType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.Requirement1);
						if (_missionReqType != -1) {
							long _setCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqCount1);
							// For requirement type 31000 in slot 0, progress does not build up:
							// the slot is set to the target only when _count equals the target
							// exactly.
							if (_missionReqType == 31000) {
								if (_count == _setCount) {
									content.setCount1(_setCount);
								}
							} else {
								long _newCount = (long)Mathf.Min(content.getCount1() + _count, _setCount);
								content.setCount1(_newCount);
							}

							return true;
						}
					}
					break;
				case 1: {
						int _missionReqType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.Requirement2);
						if (_missionReqType != -1) {
							long _setCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqCount2);
							long _newCount = (long)Mathf.Min(content.getCount2() + _count, _setCount);
							content.setCount2(_newCount);

							return true;
						}
					}
					break;
				case 2: {
						int _missionReqType = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.Requirement3);
						if (_missionReqType != -1) {
							long _setCount = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqCount3);
							long _newCount = (long)Mathf.Min(content.getCount3() + _count, _setCount);
							content.setCount3(_newCount);

							return true;
						}
					}
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Requires all three slots to pass. Unused slots (type -1) count as passed, so a mission with
	/// one requirement depends only on slot 0.
	/// </summary>
	public static bool CheckMissionFinish(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {
			return CheckMissionFinish(_missionID, 0)
				   && CheckMissionFinish(_missionID, 1)
				   && CheckMissionFinish(_missionID, 2);
		}
		return false;
	}

	/// <summary>
	/// Checks one requirement slot. An index outside 0–2 keeps the slot-1 columns chosen in the
	/// defaults. Slots that use the stored counters need the mission entry to exist already, which
	/// GetMission ensures.
	/// </summary>
	public static bool CheckMissionFinish(int _missionID, int _index) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		bool _checkFinish = false;
		GameData_MissionListData.MissionListDataEnum _missionTypeEnum = GameData_MissionListData.MissionListDataEnum.Requirement1;
		GameData_MissionListData.MissionListDataEnum _reqCountEnum = GameData_MissionListData.MissionListDataEnum.ReqCount1;
		GameData_MissionListData.MissionListDataEnum _subValEnum = GameData_MissionListData.MissionListDataEnum.ReqSubVal1;
		switch (_index) {
			case 0:
			_missionTypeEnum = GameData_MissionListData.MissionListDataEnum.Requirement1;
			_reqCountEnum = GameData_MissionListData.MissionListDataEnum.ReqCount1;
			_subValEnum = GameData_MissionListData.MissionListDataEnum.ReqSubVal1;
			break;
			case 1:
			_missionTypeEnum = GameData_MissionListData.MissionListDataEnum.Requirement2;
			_reqCountEnum = GameData_MissionListData.MissionListDataEnum.ReqCount2;
			_subValEnum = GameData_MissionListData.MissionListDataEnum.ReqSubVal2;
			break;
			case 2:
			_missionTypeEnum = GameData_MissionListData.MissionListDataEnum.Requirement3;
			_reqCountEnum = GameData_MissionListData.MissionListDataEnum.ReqCount3;
			_subValEnum = GameData_MissionListData.MissionListDataEnum.ReqSubVal3;
			break;
		}

		int _missionReqType = GameData_MissionListData.GetMissionListValue(_missionID, _missionTypeEnum);
		if (_missionReqType == -1) {
			_checkFinish = true;
		} else {
			long _setCount = GameData_MissionListData.GetMissionListValue(_missionID, _reqCountEnum);
			long _missionCount = 0;
			// Requirement types are tested from the highest threshold down, so a code falls into
			// the first range it reaches. Any type at or above 40000 compares the stored counter
			// with the target.
			if (_missionReqType >= 44000 || _missionReqType >= 40000) {
				switch (_index) {
					case 0:
					_missionCount = content.getCount1();
					break;
					case 1:
					_missionCount = content.getCount2();
					break;
					case 2:
					_missionCount = content.getCount3();
					break;
					default:
					break;
				}
				_checkFinish = _missionCount >= _setCount;
			} else if (_missionReqType >= 36000) {
				// For upgrade requirements, ReqCount holds the minimum level and ReqSubVal holds
				// how many buildings must reach it. For example, ReqCount 3 and ReqSubVal 2 need
				// two buildings of that id at level 3 or higher.
				int _buildingID = StaticHelper.GetBuildingIDWithMissionActionID(_missionReqType, MissionListController.MissionActionType.UpgradeBuilding, false);
				int _buildingLevel = GameData_MissionListData.GetMissionListValue(_missionID, _subValEnum);

				int _setLevel = (int)_setCount;
				_missionCount = StaticHelper.GetCountOfBuildingAndLevelOverThat(_buildingID, _setLevel);
				_checkFinish = (_missionCount >= _buildingLevel);

			} else if (_missionReqType >= 32000) {
				// Building-count requirements compare how many boxes hold the decoded building id,
				// whether finished or not, with the target.
				int _building = StaticHelper.GetBuildingIDWithMissionActionID(_missionReqType, MissionListController.MissionActionType.CountOfBuilding, false);
				_missionCount = StaticHelper.GetCountOfBuilding(_building);
				_checkFinish = _missionCount >= _setCount;
			} else {
				switch (_index) {
					case 0:
					_missionCount = content.getCount1();
					break;
					case 1:
					_missionCount = content.getCount2();
					break;
					case 2:
					_missionCount = content.getCount3();
					break;
					default:
					break;
				}
				// Below 32000 the stored counter is used. Types from 31000 upward need an exact
				// match with the target; lower types pass at or above it.
				if (_missionReqType >= 31000) {
					_checkFinish = (_missionCount == _setCount);
				} else {
					_checkFinish = (_missionCount >= _setCount);
				}
			}
		}
		return _checkFinish;
	}

	/// <summary>
	/// Makes a hidden mission visible and stamps when it appeared. This is the only shown path that
	/// shows a mission after it was created hidden.
	/// </summary>
	public static void DisplayMission(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {
			content.setDisplay(true);
			content.setDisplayDay(MonkeyTimer.GetTimeYMDHMSLong());
		}
	}

	public static void ShowedMission(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {
			content.setShowed(true);
		}
	}

	/// <summary>
	/// Moves a mission from shown to finished. It fails if the mission is hidden, already finished
	/// or already claimed, which prevents a second finish.
	/// </summary>
	public static bool FinishMission(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {
			if (content.getDisplay() && !content.getFinish() && !content.getGeted()) {
				content.setFinish(true);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Claims the reward once: the mission must be shown, finished and unclaimed. Claiming also
	/// hides it, so a second call returns false.
	/// </summary>
	public static bool GetMissionGift(int _missionID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserMission content = null;
		userProfile.getUserMission().TryGetValue(_missionID, out content);
		if (content != null) {
			if (content.getDisplay() && content.getFinish() && !content.getGeted()) {
				content.setGeted(true);
				content.setDisplay(false);
				return true;
			}
		}
		return false;
	}

	//---------------------------------------------------------------
	//		Tutorial Area
	//---------------------------------------------------------------
	public static int GetTutorialFlag() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return (int)userProfile.getTutorialFlag();
	}


	public static void SetTutorialFlag(int _flag) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setTutorialFlag(_flag);
	}

	/// <summary>
	/// True while the tutorial flag is below LAST_TUTORIAL_FLAG, that is, while the tutorial is
	/// still running. SaveUserProfile_Locally skips saving in that state.
	/// </summary>
	public static bool HadTutorial() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		return (int)userProfile.getTutorialFlag() < TutorialController.LAST_TUTORIAL_FLAG;
	}

	//---------------------------------------------------------------
	//		Adventure Area
	//---------------------------------------------------------------
	public static DataObject.UserAdventure GetAdventure(int _adventureID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserAdventure content = null;

		if (userProfile.getUserAdventure() == null) {
			userProfile.setUserAdventure(new Dictionary<ObscuredInt, DataObject.UserAdventure>());
		}
		userProfile.getUserAdventure().TryGetValue(_adventureID, out content);
		if (content == null) {
			content = new DataObject.UserAdventure();
			content.setAdventureID(_adventureID);
			content.setStar(0);
			content.setTotalWinedTime(0);
			content.setTotalLosedTime(0);
			if (_adventureID != 0) {
				// The recursion creates every earlier stage that is missing. For example, calling
				// GetAdventure(3) on an empty map inserts stages 0, 1, 2 and 3 in that order.
				DataObject.UserAdventure parentContent = StaticHelper.GetAdventure(_adventureID - 1);
				bool isLock = (double)parentContent.getTotalWinedTime() <= 0;
				content.setLock(isLock);
			} else {
				content.setLock(false);
				content.setDisplay(true);
			}

			userProfile.getUserAdventure().Add(_adventureID, content);
		}
		return content;
	}


	/// <summary>
	/// A win adds to the win count and keeps the best star result. On the first win, the next stage
	/// is unlocked and its id returned; that path returns before PlayDay is stamped. Losses add to
	/// the loss count. Any other outcome returns -1.
	/// </summary>
	public static int UpdateAdventure(int _adventureID, bool _win, int _star) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserAdventure content = null;
		userProfile.getUserAdventure().TryGetValue(_adventureID, out content);
		if (content != null) {
			if (_win) {
				content.setTotalWinedTime(content.getTotalWinedTime() + 1);
				if (_star > content.getStar()) {
					content.setStar(_star);
				}
				// The next stage can be unlocked only if it is already in the adventure map.
				// UnLockAdventure does not create it.
				if ((double)content.getTotalWinedTime() == 1 && StaticHelper.UnLockAdventure(_adventureID + 1)) {
					return _adventureID + 1;
				}
			} else {
				content.setTotalLosedTime(content.getTotalLosedTime() + 1);
			}

			content.setPlayDay(MonkeyTimer.GetTimeYMDHMSLong());
		}
		return -1;
	}

	public static bool CheckAdventureFinish(int _adventureID, int _star) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserAdventure content = null;
		userProfile.getUserAdventure().TryGetValue(_adventureID, out content);
		if (content != null) {
			return content.getStar() >= _star;
		}
		return false;
	}

	/// <summary>
	/// Unlocks an existing stage and sets its display flag to false. It returns false if the stage
	/// entry does not exist.
	/// </summary>
	public static bool UnLockAdventure(int _adventureID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserAdventure content = null;
		userProfile.getUserAdventure().TryGetValue(_adventureID, out content);
		if (content != null) {
			content.setLock(false);
			content.setDisplay(false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// An adventure with no entry is reported as locked.
	/// </summary>
	public static bool IsLockedAdventure(int _adventureID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		DataObject.UserAdventure content = null;
		userProfile.getUserAdventure().TryGetValue(_adventureID, out content);
		if (content != null) {
			return content.getLock();
		}
		return true;
	}

	//---------------------------------------------------------------
	//		BUY Area
	//---------------------------------------------------------------
	public static bool IsBuyedGiftPackage(int _giftPackageID) {
		// Creates the package map on first use. A package counts as bought if its purchase count
		// is above zero.
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		if (userProfile.getUserGiftPackage() == null) {
			userProfile.setUserGiftPackage(new Dictionary<ObscuredInt, DataObject.UserGiftPackage>());
		}

		DataObject.UserGiftPackage content = null;
		userProfile.getUserGiftPackage().TryGetValue(_giftPackageID, out content);
		if (content != null) {
			return content.getBuyed() > 0;
		}
		return false;
	}


	/// <summary>
	/// The return value tells whether a record already existed: false when this call created it
	/// with a count of 1, true when it added to an existing count.
	/// </summary>
	public static bool BuyGiftPackage(int _giftPackageID) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		if (userProfile.getUserGiftPackage() == null) {
			userProfile.setUserGiftPackage(new Dictionary<ObscuredInt, DataObject.UserGiftPackage>());
		}

		DataObject.UserGiftPackage content = null;
		userProfile.getUserGiftPackage().TryGetValue(_giftPackageID, out content);
		if (content == null) {
			content = new DataObject.UserGiftPackage();
			content.setBuyed(1);

			userProfile.getUserGiftPackage().Add(_giftPackageID, content);
		} else {
			content.setBuyed(content.getBuyed() + 1);
			return true;
		}

		return false;
	}


	//=========================================
	//	Island Exp
	//=========================================
	public static bool addUserProfileValue_IslandExp(double _exp) {
		// The cast to long truncates fractional experience before it is added.
		return addUserProfileValue_IslandExp((long)_exp);
	}

	/// <summary>
	/// Adds island experience with at most one level-up per call. On reaching the current level's
	/// threshold, the level rises and experience resets to 0, dropping any excess; at
	/// MAX_ISLAND_LEVEL, experience is pinned at the threshold instead. For example, 90 + 30
	/// against a threshold of 100 gives the next level with 0. It returns true only on a level-up.
	/// </summary>
	public static bool addUserProfileValue_IslandExp(long _exp) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		long _UserExp = userProfile.getUserFloorExp() + _exp;

		int _UserLevel = (int)userProfile.getUserFloorLevel();
		long _currLevelTotalExp = GameData_Default.GetIslandLevelValue(_UserLevel, GameData_Default.IslandLevelEnum.Exp);
		bool _UpgradeIsland = false;
		if (_UserExp >= _currLevelTotalExp) {

			if (_UserLevel + 1 > GameData_Default.MAX_ISLAND_LEVEL) {
				userProfile.setUserFloorLevel(_UserLevel);
				userProfile.setUserFloorExp(_currLevelTotalExp);
			} else {
				userProfile.setUserFloorLevel(_UserLevel + 1);
				userProfile.setUserFloorExp(0);
				_UpgradeIsland = true;
			}
		} else {
			userProfile.setUserFloorExp(_UserExp);
		}

		return _UpgradeIsland;
	}

	public static bool addUserProfileValue_FloorExp(int _floorBoxID = -1, long _exp = 0) {
		return addUserProfileValue_BuildingExp(_floorBoxID, _exp);
	}

	/// <summary>
	/// A box id of -1 means the box currently selected in GameManager. Otherwise the box is fetched
	/// or created by id.
	/// </summary>
	public static bool addUserProfileValue_BuildingExp(int _floorBoxID = -1, long _exp = 0) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		DataObject.UserFloorBox content = null;
		if (_floorBoxID == -1) {
			FloorBox _floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
			content = StaticHelper.GetFloorBox(_floorBox.GetID());
		} else {
			content = StaticHelper.GetFloorBox(_floorBoxID);
		}

		if (content != null) {
			// Same single-step level-up rule as island experience. The threshold comes from the
			// building's upgrade table at its current level, and the cap is MAX_BUILDING_LEVEL. It
			// returns true only when the level rises.
			long _UserExp = content.getExp() + _exp;

			int _UserLevel = (int)content.getLevel();//玩家自己的資料
			Building.BuildingType _buildingType = (Building.BuildingType)content.getBuildingID();
			int _UpGradeType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UpGradeType);

			long _currLevelTotalExp = GameData_Building.GetUpgradeTypeValue(_UpGradeType, (int)content.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
			if (_UserExp >= _currLevelTotalExp) {
				if (_UserLevel + 1 > GameData_Building.MAX_BUILDING_LEVEL) {
					content.setLevel(_UserLevel);
					content.setExp(_currLevelTotalExp);
				} else {
					content.setLevel(_UserLevel + 1);
					content.setExp(0);
					return true;
				}
			} else {
				content.setExp(_UserExp);
			}
		}

		return false;
	}

	/// <summary>
	/// Adds purchased storage, which GetStorageSize adds to the base capacity. The value is not
	/// clamped here, and the call always reports success.
	/// </summary>
	public static bool addUserProfileValue_Storage(int _storeVal) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		userProfile.setUserStorage(userProfile.getUserStorage() + _storeVal);
		return true;
	}
	//---------------------------------------------------------------
	//	Gets the User value.
	//---------------------------------------------------------------
	/*
	通過島嶼中建造起來的房屋算容納的人
	*/
	public static int GetUserProfileValue_MaxPeople() {
		int _peopleMAX = 0;
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> item in userProfile.getUserFloorBox()) {

			Building.BuildingType _buildingType = (Building.BuildingType)item.Value.getBuildingID();
			FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
			if (_floorBoxType == FloorBox.FloorBoxType.MAIN) {
				_peopleMAX += GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.StoreVal);
			}
		}
		return _peopleMAX;
	}



	//---------------------------------------------------------------
	//		bebug
	//---------------------------------------------------------------
	public static void DebugLog(string _msg) {
	}

	/// <summary>
	/// Looks up a display name for a combined resource code by category. Categories with no case
	/// here, such as MaxPeople and MaxDefence, give "?".
	/// </summary>
	public static string GetResTypeName(int _resType) {
		ResourceType _type = (ResourceType)StaticHelper.GetResourceType(_resType);
		switch (_type) {
			case ResourceType.Action:
			return GameText.getInstance().GetActionType(StaticHelper.GetResourceType_ActionID(_resType));
			case ResourceType.FloorBoxType:
			return GameText.getInstance().GetFloorBoxType(StaticHelper.GetResourceType_FloorBoxTypeID(_resType));
			case ResourceType.Item:
			return GameText.getInstance().GetItem(StaticHelper.GetResourceType_ItemID(_resType));
			case ResourceType.Building:
			return GameText.getInstance().GetBuilding(StaticHelper.GetResourceType_BuildingID(_resType));
			case ResourceType.Star:
			case ResourceType.Coins:
			case ResourceType.Gems:
			case ResourceType.IslandExp:
			case ResourceType.BuildingExp:
			case ResourceType.Civil:
			case ResourceType.Defence:
			return GameText.getInstance().GetResType(_resType);
		}
		return "?";
	}


	/// <summary>
	/// Logs each active requirement of the box's current mission to the Unity console. Only
	/// MAIN-type boxes are logged.
	/// </summary>
	public static void PrintHouseMssion(int _floorBoxID) {
		DataObject.UserFloorBox content = StaticHelper.GetFloorBox(_floorBoxID);

		Building.BuildingType _buildingType = (Building.BuildingType)content.getBuildingID();
		FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
		if (_floorBoxType == FloorBox.FloorBoxType.MAIN) {

			int _islandLevel = (int)content.getMissionLevel();
			int _missionType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
			int _openMissionCount = GameData_MissionData.GetMissionData(_missionType, _islandLevel);
			int _missionID = (int)content.getMissionID();
			int _count = 0;

			for (int reqIndex = (int)GameData_MissionData.MissionSetDataEnum.Require1Type; reqIndex <= (int)GameData_MissionData.MissionSetDataEnum.Require5Type; reqIndex += 2) {
				int _reqTypeID = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)reqIndex);
				int _reqCount = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)(reqIndex + 1));
				if (_reqTypeID == -1) {
					continue;
				}
				Debug.Log("<color=magenta>FloorBox " + _floorBoxID + " Mission : " + StaticHelper.GetResTypeName(_reqTypeID) + " " + _reqCount + "</color>");
			}
		}
	}

	/// <summary>
	/// Pushes the current gem and coin balances to the UI listeners, for example after the profile
	/// has been replaced.
	/// </summary>
	public static void CallUpdateResourceListeners() {
		GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Gems, StaticHelper.GetUserProfile().getUserDiamond());
		GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Coins, StaticHelper.GetUserProfile().getUserCoins());
	}



	//---------------------------------------------------------------
	//		Phone
	//---------------------------------------------------------------
	public static void CallPhoneMessage(string _title, string _msg) {
		// Shows a native pop-up on iOS and Android. On any other platform, such as the editor, the
		// message goes to the console.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IOSNativePopUpManager.showMessage(_title, _msg);
		} else if (Application.platform == RuntimePlatform.Android) {
			AndroidMessage.Create(_title, _msg);
		} else {
			Debug.Log("<color=blue>" + _title + " : " + _msg + "</color>");
		}
	}


	public static string GetGuid() {
		long i = 1;
		// Multiplies (byte + 1) over the 16 GUID bytes in a long. Unchecked overflow wraps
		// silently by C#'s default, and the result minus the current tick count is printed as hex.
		// Negative values print as 16 two's-complement digits, and only the first five characters
		// are kept, for example "abcde" from 0xABCDEF12.
		foreach (byte b in Guid.NewGuid().ToByteArray()) {
			i *= ((int)b + 1);
		}
		string _guid = string.Format("{0:x}", i - DateTime.Now.Ticks);
		_guid = _guid.Length > 5 ? _guid.Substring(0, 5) : _guid;
		return _guid;
	}

	//---------------------------------------------------------------
	//		Data Util
	//---------------------------------------------------------------
	public static void PutValue(DataObject.IContent value, string key) {
		// Adds the key or replaces its value, so exactly one entry exists per key afterwards.
		if (!staticDataDictionary.ContainsKey(key)) {
			staticDataDictionary.Add(key, value);
		} else {
			staticDataDictionary.Remove(key);
			staticDataDictionary.Add(key, value);
		}
	}

	/// <summary>
	/// Returns null for unknown keys. GetUserProfile relies on this before any profile is
	/// installed.
	/// </summary>
	public static DataObject.IContent GetValue(string key) {
		if (staticDataDictionary.ContainsKey(key)) {
			return staticDataDictionary[key];
		}

		return null;
	}

	//---------------------------------------------------------------
	//		Exp
	//---------------------------------------------------------------
	public static void addUserProfileValue_Exp(ObscuredDouble value) {
		addUserProfileValue_Exp(value, true);
	}

	public static void addUserProfileValue_Exp(ObscuredDouble value, bool needUpdate) {
		if (value < 0) {
			return;
		}
	}

	//---------------------------------------------------------------
	//		Gem
	//--------------------------------------------------------------- 
	public static bool addUserProfileValue_Gem(ObscuredDouble value) {
		return addUserProfileValue_Gem(value, true);
	}

	/// <summary>
	/// Rejects any change that would push gems below zero. The amounts are cast to int before
	/// adding, so fractions are truncated: 2.7 adds 2. Listeners are refreshed unless needUpdate is
	/// false.
	/// </summary>
	public static bool addUserProfileValue_Gem(ObscuredDouble value, bool needUpdate) {
		if (GetUserProfile().getUserDiamond() + value < 0) {
			return false;
		}
		GetUserProfile().setUserDiamond(Mathf.Max((int)GetUserProfile().getUserDiamond() + (int)value, 0));
		if (needUpdate) {
			GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Gems, GetUserProfile().getUserDiamond());
		}
		return true;
	}

	/// <summary>
	/// Checks the balance first, then subtracts by adding the negated amount through
	/// addUserProfileValue_Gem, which refreshes the gem listeners.
	/// </summary>
	public static bool UserProfileValue_UseGem(long _val) {
		if (GetUserProfile().getUserDiamond() >= _val) {
			if (addUserProfileValue_Gem((-1 * _val))) {
				return true;
			}
		}
		return false;
	}

	//---------------------------------------------------------------
	//		Coin
	//---------------------------------------------------------------
	public static bool addUserProfileValue_Coin(ObscuredDouble value) {
		return addUserProfileValue_Coin(value, true);
	}

	/// <summary>
	/// Same rules as gems, and positive amounts are also added to lifetime income through
	/// addUserProfileValue_InCome. Spending coins never lowers that income.
	/// </summary>
	public static bool addUserProfileValue_Coin(ObscuredDouble value, bool needUpdate) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (userProfile.getUserCoins() + value < 0) {
			return false;
		}
		userProfile.setUserCoins(Mathf.Max((int)GetUserProfile().getUserCoins() + (int)value, 0));
		addUserProfileValue_InCome(value);
		if (needUpdate) {
			GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Coins, userProfile.getUserCoins());
		}
		return true;
	}

	/// <summary>
	/// Spends coins after the same balance check that gems use. The negative amount passes through
	/// addUserProfileValue_InCome, which ignores it.
	/// </summary>
	public static bool UserProfileValue_UseCoin(long _val) {
		if (GetUserProfile().getUserCoins() >= _val) {
			if (addUserProfileValue_Coin((-1 * _val))) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only positive amounts are counted, so income is a running total of coins earned.
	/// </summary>
	public static void addUserProfileValue_InCome(ObscuredDouble _value) {
		if (_value > 0) {
			DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.setInCome(userProfile.getInCome() + _value);
		}
	}

	//---------------------------------------------------------------
	//		Power
	//---------------------------------------------------------------
	public static bool addUserProfileValue_DefencePower(ObscuredDouble _value) {
		return StaticHelper.addUserProfileValue_DefencePower((long)_value);
	}

	/// <summary>
	/// Rejects any change that would make defence negative. Otherwise the new value is clamped to
	/// the range from 0 to GetMaxDefenceCount. For example, 95 + 10 with a maximum of 99 stores 99.
	/// </summary>
	public static bool addUserProfileValue_DefencePower(long _value) {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		if (userProfile.getDefencePower() + _value < 0) {
			return false;
		}
		long maxPower = StaticHelper.GetMaxDefenceCount();
		userProfile.setDefencePower((long)Mathf.Min(Mathf.Max(userProfile.getDefencePower() + _value, 0), maxPower));
		return true;
	}

	/// <summary>
	/// Spends defence after checking there is enough. The Defence case of UseResourceType uses
	/// this.
	/// </summary>
	public static bool UserProfileValue_UseDefencePower(long _val) {
		if (GetUserProfile().getDefencePower() >= _val) {
			if (StaticHelper.addUserProfileValue_DefencePower(-1 * _val)) {
				return true;
			}
		}
		return false;
	}



	//---------------------------------------------------------------
	//		User Profile - Proxy
	//---------------------------------------------------------------
	public static DataObject.UserProfile GetUserProfile() {
		DataObject.UserProfile userProfile = (DataObject.UserProfile)GetValue("StaticHelper_UserProfile");
		if (userProfile == null) {
			return null;
		}
		return userProfile;
	}

	/// <summary>
	/// BinaryFormatter writes the whole object graph of the current profile. Every type it reaches
	/// must be marked serializable, or Serialize throws SerializationException.
	/// </summary>
	public static byte[] UserProfileToByteArray() {
		BinaryFormatter formatter = new BinaryFormatter();
		using (MemoryStream ms = new MemoryStream()) {
			formatter.Serialize(ms, GetUserProfile());
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Any failure, such as corrupt bytes or a type mismatch, gives null. The loaders treat null as
	/// a failed load and move on, from the main file to the backup.
	/// </summary>
	public static DataObject.UserProfile ByteArrayToUserProfile(byte[] arrBytes) {
		try {
			using (var memStream = new MemoryStream()) {
				var binForm = new BinaryFormatter();
				memStream.Write(arrBytes, 0, arrBytes.Length);
				memStream.Seek(0, SeekOrigin.Begin);
				return (DataObject.UserProfile)binForm.Deserialize(memStream);
			}
		} catch (System.Exception) {
			return null; //NULL返回並重新建立一個
		}
	}

	/// <summary>
	/// Replaces the installed profile, then notifies the settings listeners so the UI reads the new
	/// one.
	/// </summary>
	public static void UpdateUserProfile(DataObject.UserProfile UserProfile) {
		StaticHelper.PutValue(UserProfile, "StaticHelper_UserProfile");
		GameStartUpManager.GetInstance().UpdateUserSettingListener();
	}

	//---------------------------------------------------------------
	//		Local Files
	//---------------------------------------------------------------
	/// <summary>
	/// Gets the save file path.
	/// </summary>
	/// <returns>The save file path.</returns>
	public static string SaveFilePath() {
		if (Application.platform == RuntimePlatform.Android) {
			return Application.persistentDataPath + "/";  //get android local data path
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return Application.persistentDataPath + "/";//get iphone local data path
		} else {
			return Application.streamingAssetsPath + "/";//get local data path
		}
	}

	/// <summary>
	/// With _check true, saving is skipped while the tutorial runs. Save errors are logged and not
	/// passed to the caller.
	/// </summary>
	public static void SaveUserProfile_Locally(bool _check = true) {
		if (_check && StaticHelper.HadTutorial()) {
			return;
		}
		try {
			SaveDataManager.SaveGame_Now();
		} catch (System.Exception ex) {
			Debug.LogError(ex);
		}
	}

	/// <summary>
	/// Backup save with no tutorial check. Errors are logged the same way.
	/// </summary>
	public static void SaveUserProfile_Locally_For_BackUp() {
		try {
			SaveDataManager.SaveGame_Now(true);
		} catch (System.Exception ex) {
			Debug.LogError(ex);
		}
	}


	/// <summary>
	/// Writes the serialized profile to "savedGames" through ES2, with encryption and the password
	/// given as path parameters. The lock stops two callers from writing the file at the same time.
	/// </summary>
	static void SaveInternal(string password, string filePath) {
		lock (locker) {
			ES2.Save<byte>(UserProfileToByteArray(), filePath + "savedGames?encrypt=true&password=" + password);
		}
	}

	/// <summary>
	/// Tries the main save file first and falls back to the backup file with the same key. It
	/// returns true if either one installs a profile.
	/// </summary>
	public static bool LoadUserProfile_Locally() {
		if (!LoadUserProfile_Locally_Password(saveGameKey)) {
			return LoadUserProfile_Locally_Password_Backup(saveGameKey);
		}
		return true;

	}

	/// <summary>
	/// Returns false if the backup file is missing, cannot be deserialized, or any ES2 call throws.
	/// Errors in the account-time conversion are only logged and do not fail the load.
	/// </summary>
	private static bool LoadUserProfile_Locally_Password_Backup(string password) {
		try {
			if (ES2.Exists(SaveFilePath() + "savedGamesBackup?encrypt=true&password=" + password)) {
				DataObject.UserProfile _savedProfile = ByteArrayToUserProfile(ES2.LoadArray<byte>(SaveFilePath() + "savedGamesBackup?encrypt=true&password=" + password));
				if (_savedProfile == null) {
					return false;
				}
				StaticHelper.UpdateUserProfile(_savedProfile);

				try {
					DateTime _accTime = StaticHelper.getTimeFromJavaLong(_savedProfile.getUserCreateAccountTime());
					DateTime _currTime = StaticHelper.getTimeNow();
				} catch (System.Exception ex) {
					Debug.Log(ex);
				}

				return true;
			}
			return false;
		} catch (System.Exception) {
			return false;
		}
	}
	/// <summary>
	/// Same load steps as the backup reader, using the main "savedGames" file.
	/// </summary>
	private static bool LoadUserProfile_Locally_Password(string password) {
		try {
			if (ES2.Exists(SaveFilePath() + "savedGames?encrypt=true&password=" + password)) {
				DataObject.UserProfile _savedProfile = ByteArrayToUserProfile(ES2.LoadArray<byte>(SaveFilePath() + "savedGames?encrypt=true&password=" + password));
				if (_savedProfile == null) {
					return false;
				}
				StaticHelper.UpdateUserProfile(_savedProfile);

				try {
					DateTime _accTime = StaticHelper.getTimeFromJavaLong(_savedProfile.getUserCreateAccountTime());
					DateTime _currTime = StaticHelper.getTimeNow();
				} catch (System.Exception ex) {
					Debug.Log(ex);
				}

				return true;
			}
			return false;
		} catch (System.Exception) {
			return false;
		}
	}

	//---------------------------------------------------------------
	//		Get Time
	//--------------------------------------------------------------- 
	public static ObscuredLong getTimeNowInJavaLong() {
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return (long)(System.DateTime.UtcNow - epochStart).TotalMilliseconds;
	}

	/// <summary>
	/// Counts from 08:00 on the epoch day, so the result is UTC+8 wall-clock time even though its
	/// Kind is Utc. For example, 3,600,000 ms gives 09:00.
	/// </summary>
	public static DateTime getTimeFromJavaLong(long javaTime) {
		DateTime _dt = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		_dt = _dt.AddMilliseconds(javaTime);
		return _dt;
	}

	/// <summary>
	/// Current UTC time shifted forward eight hours, matching the offset used by
	/// getTimeFromJavaLong.
	/// </summary>
	public static DateTime getTimeNow() {
		DateTime _currTime = new DateTime();
		_currTime = DateTime.UtcNow.AddHours(8);

		return _currTime;
	}

	/// <summary>
	/// Inverse of getTimeFromJavaLong: it removes the eight-hour shift before measuring from the
	/// epoch. For example, 09:00 on the epoch day gives 3,600,000.
	/// </summary>
	public static ObscuredLong getTimeInJavaLong(DateTime _dt) {
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return (long)((_dt - new TimeSpan(8, 0, 0)) - epochStart).TotalMilliseconds;
	}

	//---------------------------------------------------------------
	//	Paticle Adjust
	//	--------------------------------------------------------------- 
	public static void ActiveEmployeeSkill(ParticleSystem skill_PE, float emissionBase, float skillLv) {
		skill_PE.gameObject.SetActive(true);
		// MinMaxCurve is a struct, so the edited copy has to be assigned back to em.rate for the
		// change to apply. The emission maximum becomes base × level; for example, 5 × 3 gives 15.
		ParticleSystem.EmissionModule em = skill_PE.emission;
		ParticleSystem.MinMaxCurve mmCur = em.rate;
		mmCur.constantMax = emissionBase * skillLv;
		em.rate = mmCur;
		skill_PE.Play();
	}

	//=========================================
	// Call Task Box
	//=========================================
	public static void CallTaskBox(string taskDescibe, Action _confirmAction) {
		// The short overloads pass no left-side parts and, where no cancel action is given, an
		// empty cancel action.
		CallTaskBox(null, taskDescibe, _confirmAction, () => { });
	}

	public static void CallTaskBox(string taskDescibe, Action _confirmAction, Action _cancelAction) {
		CallTaskBox(null, taskDescibe, _confirmAction, _cancelAction);
	}

	public static void CallTaskBox(GameObject[] LeftParts, string taskDescibe, Action _confirmAction, Action _cancelAction) {
		// Loads and copies the task box prefab on every call, without using the
		// InstantiateGameObject cache. It is parented to the middle canvas, starts at scale zero,
		// grows to 1.2 over 0.35 s, then settles to 1 over 0.15 s.
		GameObject TaskBox = (GameObject)Instantiate(Resources.Load("UIPrefab/TaskBox_Pf"));
		TaskBox.transform.parent = BigUIScript.GetInstance().MiddleCanvas_Transform;
		TaskBox.transform.localPosition = new Vector3(0, 0, 0);
		TaskBox.transform.localScale = new Vector3(0, 0, 0);
		TaskBox.GetComponent<TaskBox>().SetupTask(LeftParts, taskDescibe, _confirmAction, _cancelAction);

		LeanTween.scale(TaskBox.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.35f).setOnComplete(() => {
			LeanTween.scale(TaskBox.gameObject, new Vector3(1f, 1f, 1f), 0.15f);
		});
	}


	/// <summary>
	/// Loads each prefab path once and then copies the cached asset on every call.
	/// </summary>
	public static GameObject InstantiateGameObject(string path) {
		if (!staticResourcesGameObject.ContainsKey(path)) {
			staticResourcesGameObject.Add(path, (GameObject)Resources.Load(path));
		}
		return Instantiate(staticResourcesGameObject[path]);
	}

	public static void ShowPopUpMessage(string Message) {
		// The first time a message appears, a notification object is created under the canvas
		// root, cached under the message text and kept inactive until it is positioned.
		if (!notificationMap.ContainsKey(Message)) {
			
		GameObject _notification = StaticHelper.InstantiateGameObject("Dana/NotificationText");
		_notification.transform.parent = BigUIScript.GetInstance().MiddleCanvas_Transform.parent;
		notificationMap.Add (Message, _notification);
		notificationMap [Message].gameObject.SetActive (false);
		_notification.GetComponent<TextInputter>().TextItems[0].GetComponent<Text>().text = Message;
		}
		// Cancels any running tween on a reused notification, then resets its colour, scale and
		// position, so a repeated message restarts cleanly.
		if (LeanTween.isTweening (notificationMap [Message].gameObject)) {
			LeanTween.cancel (notificationMap [Message].gameObject);
		}
		notificationMap [Message].GetComponent<TextInputter> ().TextItems [0].GetComponent<Text> ().color = new Color (1, 1, 1);
		notificationMap[Message].transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		notificationMap[Message].transform.localPosition = new Vector3(0, -100, 0);
		notificationMap [Message].gameObject.SetActive (true);
		// Chained animation: scale to 1 over 0.3 s, drift up to y -50 over 2 s, fade the text over
		// 1 s, then deactivate. The object stays cached for reuse.
		LeanTween.scale(notificationMap [Message].gameObject, new Vector3(1, 1, 1), 0.3f).setEase(LeanTweenType.linear).setOnComplete(() =>
			{
				LeanTween.moveLocalY(notificationMap[Message].gameObject, -50, 2f).setEase(LeanTweenType.linear).setOnComplete(()=>{
					LeanTween.textAlpha(notificationMap[Message].GetComponent<TextInputter>().TextItems[0].GetComponent<RectTransform>(), 0, 1f).setOnComplete(()=>{
						notificationMap [Message].gameObject.SetActive (false);
					});
				});
			}
		);
	}


	/// <summary>
	/// Collects the distinct resource codes that any placed building can produce. It reads output
	/// columns GetResType1 to GetResType5 in steps of two and skips -1 and the currency, star and
	/// experience codes. The list keeps the order in which codes are first found.
	/// </summary>
	public static List<int> ProducingItemId() {
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		List<int> _list = new List<int>();
		const int _workSchudleBase = (int)GameData_Building.BuildingDataEnum.GetResType1;
		const int _workSchudleTop = (int)GameData_Building.BuildingDataEnum.GetResType5;
		foreach (DataObject.UserFloorBox item in userProfile.getUserFloorBox().Values) {
			Building.BuildingType _buildingType = (Building.BuildingType)item.getBuildingID();
			for (int workIndex = _workSchudleBase; workIndex <= _workSchudleTop; workIndex += 2) {
				int _workReq = GameData_Building.GetBuildingValue (_buildingType, (GameData_Building.BuildingDataEnum)workIndex);
				if (_workReq != (int)ResourceType.BuildingExp 
					&& _workReq != (int)ResourceType.Star 
					&& _workReq != (int)ResourceType.Coins
					&& _workReq != (int)ResourceType.Gems
					&& _workReq != (int)ResourceType.IslandExp
					&& _workReq != -1 
					&& !_list.Contains(_workReq)) {
					_list.Add (_workReq);
				}
			}
		}

		return _list;
	}
}
