/*
 * Loads sprites and textures from Unity Resources by joining a folder prefix with a name pattern
 * filled from an enum name or id. Each loader returns null when Resources.Load finds nothing of
 * the requested type. The integer overloads route packed ids to typed loaders. GetMissionIcon
 * subtracts the base of the first ResourceType range the id reaches and hands off to the action,
 * floor box, item or building loader. Ids below those bases fall back to GetResourceTypeIcon(int),
 * which dispatches in a similar way through StaticHelper.GetResourceType.
 */
using UnityEngine;
using System;

using CodeStage.AntiCheat.ObscuredTypes;
using Esprit;
using UnityEngine.UI;


public class IconLoader : MonoBehaviour
{
	public IconLoader(){
	}

	/// <summary>
	/// Folder prefixes under a Resources directory; each pairs with a NAME_ pattern below, and the
	/// load path is prefix + string.Format(pattern, key). Both actor material folders are the same,
	/// so the alpha variant differs only by its name suffix.
	/// </summary>
	public static string PATH_RESOURCETYPE_ICON = "Sprites/Icon/ResourceType/";
	public static string PATH_RESOURCETYPE_BIG_ICON = "Sprites/Icon/ResourceType_Big/";
	public static string PATH_RESOURCETYPE_LOCK_ICON = "Sprites/Icon/ResourceType_Lock/";
	public static string PATH_FLOOR_ICON = "Sprites/Floor/";
	public static string PATH_BUILDING_ICON = "Sprites/Building_Icon/";
	public static string PATH_BUILDING_BOX = "Sprites/BuildingBGBox/";
	public static string PATH_ITEM_ICON = "Sprites/Icon/Item/";
	public static string PATH_FLOORBOXTYPE_ICON = "Sprites/Icon/FloorBoxType/";
	public static string PATH_ACTION_ICON = "Sprites/Icon/Action/";
	public static string PATH_ACTOR_IMAGE = "Sprites/Icon/Actor/";
	public static string PATH_WORKING_ICON = "Sprites/Icon/Working/";
	public static string PATH_ACTOR_MATERIAL_TEXTURE = "Sprites/ActorMaterial/";
	public static string PATH_ACTOR_MATERIAL_ALPHA_TEXTURE = "Sprites/ActorMaterial/";
	/// <summary>
	/// Resource type icons add an "_Icon" suffix, so Coins loads
	/// "Sprites/Icon/ResourceType/Coins_Icon"; the other patterns use the key unchanged.
	/// </summary>
	public static string NAME_RESOURCETYPE_ICON = "{0}_Icon";
	public static string NAME_FLOOR_ICON = "{0}";
	public static string NAME_BUILDING_ICON = "{0}";
	public static string NAME_BUILDING_BOX = "{0}";
	public static string NAME_ITEM_ICON = "{0}";
	public static string NAME_FLOORBOXTYPE_ICON = "{0}";
	public static string NAME_ACTION_ICON = "{0}";
	public static string NAME_ACTOR_IMAGE = "{0}";
	public static string NAME_WORKING_ICON = "{0}";
	public static string NAME_ACTOR_MATERIAL_TEXTURE = "{0}";
	public static string NAME_ACTOR_MATERIAL_ALPHA_TEXTURE = "{0}alpha";

	/// <summary>
	/// Looks up the sprite by the enum's name. The truth check uses Unity's object bool conversion,
	/// so a missing asset yields null.
	/// </summary>
	public static Sprite GetResourceTypeIcon(ResourceType _resType)
	{
		Sprite tempSpr = Resources.Load(PATH_RESOURCETYPE_ICON + string.Format (NAME_RESOURCETYPE_ICON, _resType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

	/// <summary>
	/// Same naming as GetResourceTypeIcon, but read from the big-icon folder.
	/// </summary>
	public static Sprite GetResourceTypeIcon_Big(ResourceType _resType)
	{
		Sprite tempSpr = Resources.Load(PATH_RESOURCETYPE_BIG_ICON + string.Format (NAME_RESOURCETYPE_ICON, _resType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}
	
	public static Sprite GetResourceTypeIcon_Lock(ResourceType _resType)
	{
		Sprite tempSpr = Resources.Load(PATH_RESOURCETYPE_LOCK_ICON + string.Format (NAME_RESOURCETYPE_ICON, _resType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

	/// <summary>
	/// Takes a packed id; StaticHelper.GetResourceType picks the category. Item and building ids
	/// have their category base subtracted to get the typed enum value. Action ids and any category
	/// not listed return null. Stat and material categories cast the whole id back to ResourceType
	/// and load the sprite by that name.
	/// </summary>
	public static Sprite GetResourceTypeIcon(int _resType)
	{
		switch(StaticHelper.GetResourceType(_resType))
		{
			case (int)ResourceType.Action:
				return null;
			case (int)ResourceType.Item:
				return GetItemIcon((Item.ItemType)(_resType-(int)ResourceType.Item));
			case (int)ResourceType.Building:
				return GetBuildingIcon((Building.BuildingType)(_resType-(int)ResourceType.Building));
			case (int)ResourceType.Star:
			case (int)ResourceType.Coins:
			case (int)ResourceType.Gems:
			case (int)ResourceType.IslandExp:
			case (int)ResourceType.BuildingExp:
			case (int)ResourceType.Civil:
			case (int)ResourceType.Defence:
			case (int)ResourceType.MaxPeople:
			case (int)ResourceType.MaxDefence:
				return GetResourceTypeIcon((ResourceType)_resType);
			case (int)ResourceType.Food:
			case (int)ResourceType.Wood:
			case (int)ResourceType.Iron:
				return GetResourceTypeIcon((ResourceType)_resType);
		}
		return null;
	}

	public static Sprite GetFloorIcon(Floor.FloorType _floorType)
	{
		Sprite tempSpr = Resources.Load(PATH_FLOOR_ICON + string.Format (NAME_FLOOR_ICON, _floorType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

	public static Sprite GetBuildingIcon(Building.BuildingType _buildingType)
	{
		Sprite tempSpr = Resources.Load(PATH_BUILDING_ICON + string.Format (NAME_BUILDING_ICON, _buildingType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

	/// <summary>
	/// Folds floor box types into five background sprites named 0 to 4; for example, FOOD and FARM
	/// both load "Sprites/BuildingBGBox/2". Types not listed keep index 0, the same as NULL and
	/// MAIN.
	/// </summary>
	public static Sprite GetBuildingBG(FloorBox.FloorBoxType _floorBoxType)
	{
		int boxIndex = 0;

		switch (_floorBoxType) {
			case FloorBox.FloorBoxType.NULL:
			case FloorBox.FloorBoxType.MAIN:
				boxIndex = 0;
				break;
			case FloorBox.FloorBoxType.TREE:
				boxIndex = 1;
				break;
			case FloorBox.FloorBoxType.FOOD:
			case FloorBox.FloorBoxType.FARM:
				boxIndex = 2;
				break;
			case FloorBox.FloorBoxType.STORE:
			case FloorBox.FloorBoxType.SHOP:
				boxIndex = 3;
				break;
			case FloorBox.FloorBoxType.MONSTER:
			case FloorBox.FloorBoxType.DEFENCE:
				boxIndex = 4;
				break;
		}
		Sprite tempSpr = Resources.Load(PATH_BUILDING_BOX + string.Format (NAME_BUILDING_BOX, boxIndex), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}
	
	public static Sprite GetItemIcon(Item.ItemType _itemType)
	{
		Sprite tempSpr = Resources.Load(PATH_ITEM_ICON + string.Format (NAME_ITEM_ICON, _itemType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}
		
	public static Sprite GetFloorBoxType(FloorBox.FloorBoxType _floorBoxType)
	{
		Sprite tempSpr = Resources.Load(PATH_FLOORBOXTYPE_ICON + string.Format (NAME_FLOORBOXTYPE_ICON, _floorBoxType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}
	
	/// <summary>
	/// Casts the raw int straight to MissionActionType, so the caller must pass a value already
	/// relative to that enum.
	/// </summary>
	public static Sprite GetActionType(int _actionType)
	{
		return IconLoader.GetActionType ((MissionListController.MissionActionType)_actionType);
	}

	public static Sprite GetActionType(MissionListController.MissionActionType _actionType)
	{
		Sprite tempSpr = Resources.Load(PATH_ACTION_ICON + string.Format (NAME_ACTION_ICON, _actionType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

	/// <summary>
	/// Tests the ranges in the order Action, FloorBoxType, Item, Building. The first base the id
	/// reaches wins, and the id minus that base becomes the enum value. For example, an id of
	/// (int)ResourceType.Item + 3 that stays below the FloorBoxType and Action bases loads
	/// GetItemIcon((Item.ItemType)3). Ids below every tested base go to GetResourceTypeIcon(int).
	/// </summary>
	public static Sprite GetMissionIcon(int _missionType)
	{
		Sprite tmpSpr = null;

		if (_missionType >= (int)ResourceType.Action) {
			tmpSpr = IconLoader.GetActionType (_missionType - (int)ResourceType.Action);
		} else if (_missionType >= (int)ResourceType.FloorBoxType) {
			tmpSpr = IconLoader.GetFloorBoxType ((FloorBox.FloorBoxType)(_missionType-(int)ResourceType.FloorBoxType));
		}else if (_missionType >= (int)ResourceType.Item) {
			tmpSpr = IconLoader.GetItemIcon ((Item.ItemType)(_missionType - (int)ResourceType.Item));
		}else if (_missionType >= (int)ResourceType.Building) {
			tmpSpr = IconLoader.GetBuildingIcon ((Building.BuildingType)(_missionType - (int)ResourceType.Building));
		}else {
			tmpSpr = GetResourceTypeIcon (_missionType);
		}
		if (tmpSpr) {
			return tmpSpr;
		}
		return null;
	}

	/// <summary>
	/// The int is cast as is to ActorType, including the default of 0.
	/// </summary>
	public static Sprite GetActorImage(ActorSpriteAnimation.ActionType _action,int _modeID = 0)
	{
		return IconLoader.GetActorImage (_action, (GameData_Actor.ActorType)_modeID);
	}

	public static Sprite GetActorImage(ActorSpriteAnimation.ActionType _action,GameData_Actor.ActorType _actorType)
	{
		Sprite tmpSpr = null;
		String _type = String.Empty;
		// IDLE, MOVE, JUMP and any unlisted action share the WORK_IN_BUILDING image; each other
		// action uses a folder of its own name.
		switch (_action) {
			case ActorSpriteAnimation.ActionType.IDLE:
			case ActorSpriteAnimation.ActionType.MOVE:
			case ActorSpriteAnimation.ActionType.JUMP:
			case ActorSpriteAnimation.ActionType.WORK_IN_BUILDING:
				_type = "WORK_IN_BUILDING";
				break;
			case ActorSpriteAnimation.ActionType.BUILD_BUILDING:
				_type = "BUILD_BUILDING";
				break;
			case ActorSpriteAnimation.ActionType.WORK_IN_FIELD:
				_type = "WORK_IN_FIELD";
				break;
			case ActorSpriteAnimation.ActionType.CUT_TREE:
				_type = "CUT_TREE";
				break;
			case ActorSpriteAnimation.ActionType.FEED_THE_CHICKEN:
				_type = "FEED_THE_CHICKEN";
				break;
			case ActorSpriteAnimation.ActionType.FIGHT_SWORD:
				_type = "FIGHT_SWORD";
				break;
			default:
				_type = "WORK_IN_BUILDING";
				break;
		}
		// Builds "ActorType/Action"; for example, FIGHT_SWORD for actor type T loads
		// "Sprites/Icon/Actor/T/FIGHT_SWORD".
		_type = String.Format ("{0}/{1}", _actorType.ToString(),_type);

		tmpSpr = Resources.Load(PATH_ACTOR_IMAGE + string.Format (NAME_ACTOR_IMAGE, _type), typeof(Sprite)) as Sprite;
		if (tmpSpr) {
			return tmpSpr;
		}
		return null;
	}

	public static Texture GetActorMaterialTexture(int _modeID = 0,string _special = "")
	{
		Texture tmpTexture = null;
		// Adding an int to a string concatenates them, so mode 3 with no suffix loads
		// "Sprites/ActorMaterial/3".
		tmpTexture = Resources.Load(PATH_ACTOR_MATERIAL_TEXTURE + string.Format (NAME_ACTOR_MATERIAL_TEXTURE, _modeID+_special), typeof(Texture)) as Texture;
		if (tmpTexture) {
			return tmpTexture;
		}
		return null;
	}

	public static Texture GetActorMaterialAlphaTexture(int _modeID = 0,string _special = "")
	{
		Texture tmpTexture = null;
		// The pattern appends "alpha" after the id and the suffix, so mode 3 with special "b"
		// loads "Sprites/ActorMaterial/3balpha".
		tmpTexture = Resources.Load(PATH_ACTOR_MATERIAL_ALPHA_TEXTURE + string.Format (NAME_ACTOR_MATERIAL_ALPHA_TEXTURE, _modeID+_special), typeof(Texture)) as Texture;
		if (tmpTexture) {
			return tmpTexture;
		}
		return null;
	}

	/// <summary>
	/// Casts the int to BuildingWorkType and loads the working icon by that enum's name.
	/// </summary>
	public static Sprite GetWorkingType(int _workType)
	{
		return IconLoader.GetWorkingType ((FloorBox.BuildingWorkType)_workType);
	}
	
	public static Sprite GetWorkingType(FloorBox.BuildingWorkType _workType)
	{
		Sprite tempSpr = Resources.Load(PATH_WORKING_ICON + string.Format (NAME_WORKING_ICON, _workType.ToString ()), typeof(Sprite)) as Sprite;
		if (tempSpr) {
			return tempSpr;
		}
		return null;
	}

}
