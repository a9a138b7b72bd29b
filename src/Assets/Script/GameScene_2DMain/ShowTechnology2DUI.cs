/*
 * Builds a technology table. Each upcoming island level gets a title row and then a group of the
 * buildings whose build count rises at that level, with the amount added. Outside debug mode the
 * next three levels are shown, capped at the maximum; debug mode shows every level. Every created
 * transform is kept in rowObjs so ClearTable can destroy them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowTechnology2DUI : MonoBehaviour {

	[Header("UI")]
	public Transform tranScrollView;
	public UnityEngine.UI.ScrollRect scrollRect;
	public List<Transform> rowObjs;

	[Header("RowObj")]
	public GameObject rowItemLevel;
	public GameObject rowItemGroup;
	public GameObject rowItemObj;


	#region Init
	private void Start () {}
	public void Init () {
		
	}
	#endregion


	public void Show (bool _show) {
		if(_show) {
			InitTechTable();
		}else {
			ClearTable();
		}
	}
	
	#region Action
	public void InitTechTable() { 
		ClearTable();

		// In a Unity ScrollRect, 0 is the bottom of the vertical range.
		scrollRect.verticalNormalizedPosition = 0.0f;
		int nowIslandLevel = StaticHelper.GetIslandLevel();
		// With island level 5 and a maximum of 20 this gives levels 6..8; at level 19 it gives
		// 20..20.
		int startLevel = Mathf.Min(GameData_Default.MAX_ISLAND_LEVEL, nowIslandLevel + 1);
		int endLevel = Mathf.Min(GameData_Default.MAX_ISLAND_LEVEL, nowIslandLevel + 3);

		if(GameConfig.debug) {	
			startLevel = 1;
			endLevel = GameData_Default.MAX_ISLAND_LEVEL;
		}else {
			// At the maximum level both ends equal the current level, so the table stays empty.
			if(nowIslandLevel == endLevel) return;
		}

		for(int levelIndex = startLevel; levelIndex <= endLevel; levelIndex++) {
			CreateLevelTitle(levelIndex);

			Transform tranLayer = CreateTechGroup();
			
			List<ItemTempData> all = new List<ItemTempData>();

			for (int i = 0; i < GameData_Building.BuildingData.GetLength(0); i++) {
				int buildLevel = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel);

				if(levelIndex >= buildLevel) {
					int maxCount = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount);

					if (maxCount > 0){	
						int startIndex = 0;
						int endIndex = 4;
						int count = 0;

						// Reads three (level, count) pairs at enum indices 0/1, 2/3 and 4/5, and
						// sums the counts whose level matches; pairs (3,1), (5,2), (3,1) give 2 at
						// level 3.
						for(int m = startIndex; m <= endIndex; m+=2) {
							int level = GameData_Building.GetBuildingResLevelCountValue(i, (GameData_Building.BuildingResLevelCountDataEnum) m);
							int resCount = GameData_Building.GetBuildingResLevelCountValue(i, (GameData_Building.BuildingResLevelCountDataEnum) (m + 1));

							if(level == levelIndex) {
								count += resCount;
							}
						}

						if(count > 0) {
							ItemTempData addBuild = new ItemTempData();
							addBuild._id = i;
							addBuild._count = count;
							all.Add(addBuild);
						}
					}
				}
			}

			// Ascending sort order, and for ties the smaller count first.
			all.Sort(delegate(ItemTempData a, ItemTempData b) {
				int aOrder = GameData_Building.GetSortOrder(a._id);	
				int bOrder = GameData_Building.GetSortOrder(b._id);
				if(aOrder - bOrder == 0) return a._count - b._count;
				return aOrder - bOrder;
			});

			for(int i = 0; i < all.Count; i++) {
				// Outside debug mode startLevel is above the current level, so this flag is false;
				// only debug listings mark already reached levels true.
				CreateBuilding(tranLayer, all[i]._id, nowIslandLevel >= levelIndex, all[i]._count);
			}
		}
	}

	public void CreateLevelTitle(int _level) {
		GameObject obj = Instantiate(rowItemLevel, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(tranScrollView);

		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		
		obj.GetComponent<TechnologyLevelRowObj>().Init(_level);
		
		rowObjs.Add(obj.transform);
	}

	public Transform CreateTechGroup() {
		GameObject obj = Instantiate(rowItemGroup, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(tranScrollView);
		
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		rowObjs.Add(obj.transform);

		return obj.transform;
	}

	public void CreateBuilding(Transform _layer, int _buildingID, bool _overLevel, int _count) {
		GameObject obj = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(_layer);
		
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		
		obj.GetComponent<TechnologyBuildingRowObj>().Init(_buildingID, _overLevel, _count, false);
		
		rowObjs.Add(obj.transform);
	}
	
	/// <summary>
	/// Destroys every title, group and building row and leaves an empty list for the next build.
	/// </summary>
	public void ClearTable() { 
		if(rowObjs != null) {
			for(int i = 0; i < rowObjs.Count; i++) {
				Destroy(rowObjs[i].gameObject);
			}

			rowObjs = null;
		}

		rowObjs = new List<Transform>();
	}
	#endregion

}
