/*
 * Shows a horizontally scrolling list of building boxes, filled lazily the same way as the actor
 * list. Only editable, unlocked floor boxes are kept, minus four excluded types. Four boxes are
 * created at first, and each scroll past tailPoint adds the next one in sorted order. Show
 * refreshes existing boxes instead of rebuilding them, and Hold(true) clears them for a full
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowBuildingBox2DUI : MonoBehaviour {

	[Header("UI")]
	public UnityEngine.UI.Image imgBG;
	public MainFont txtBuldingCount;

	[Header("ScrollView")]
	public UnityEngine.UI.ScrollRect scrollRect;
	public RectTransform tranContent;

	[Header("State")]
	public List<BuildingBoxObj> buildingBoxObjs;
	private List<FloorBox> allFloorBox;

	[Header("BuildingBoxObj")]
	public GameObject buildingBoxObj;

	public float buildingBoxWidth = 250f;
	public float tailPoint = 250f;

	#region Init
	private void Start () {}
	public void Init () {
		
	}
	#endregion
	
	public void Show (bool _show, bool _firstTime = false) {

		if(_show) {			
			if(buildingBoxObjs == null || buildingBoxObjs.Count == 0) {
				CreateBuildingBoxListObj();
			}else {
				for(int i = 0; i < buildingBoxObjs.Count; i++) {
					buildingBoxObjs[i].UpdateBox();
				}
			}
		}else {
		}
	}

	public void Hold(bool _clean) {
		if(_clean) {
			CleanBuildingBoxList();
		}
	}

	#region ScrollView
	[ContextMenu("CreateBuildingBoxListObj")]
	private void CreateBuildingBoxListObj() {
		CleanBuildingBoxList();

		FloorController floorController = FloorController.Instance();

		allFloorBox = new List<FloorBox>();

		for(int i = 0; i < floorController.GetFloorBoxCount(); i++) {
			FloorBox fb = floorController.GetFloorBox(i);
			
			if(fb == null) {
				continue;
			}

			//沒開啟的不放
			if(!fb.CanEdit() || fb.IsLocked()) {
				continue;
			}

			//不放這個的建築物
			if(fb.GetFloorBoxType() == FloorBox.FloorBoxType.RUBBLISH || 
			   fb.GetFloorBoxType() == FloorBox.FloorBoxType.CASTLE ||
			   fb.GetFloorBoxType() == FloorBox.FloorBoxType.WAR ||
			   fb.GetFloorBoxType() == FloorBox.FloorBoxType.LUCKDROP) {
				continue;
			}

			allFloorBox.Add(fb);
		}


		// Working buildings come first, ordered by earlier end time, then higher level, then lower
		// type index. Idle ones with IsEndWorking true come next, ordered by higher level, then
		// lower type index.
		allFloorBox.Sort(delegate(FloorBox a, FloorBox b) {
			int isWokrInt_A = a.IsWorking() ? 0 : 1;
			int isWokrInt_B = b.IsWorking() ? 0 : 1;
			if(isWokrInt_A - isWokrInt_B == 0) { 
				if(a.IsWorking() && b.IsWorking()) {
					if(a.GetEndWorkTime() - b.GetEndWorkTime() == 0) {
						if(b.GetLevel() - a.GetLevel() == 0) {
							return a.GetBuilding().GetFloorBoxTypeIndex() - b.GetBuilding().GetFloorBoxTypeIndex();
						}else {
							return b.GetLevel() - a.GetLevel();
						}
					}else {
						// The end-time difference is clamped to -1..1 before the cast to an int
						// result.
						return (int)Mathf.Clamp(a.GetEndWorkTime() - b.GetEndWorkTime(), -1, 1);
					}
				}else {
					int isEndWokrInt_A = a.IsEndWorking() ? 0 : 1;
					int isEndWokrInt_B = b.IsEndWorking() ? 0 : 1;

					if(isEndWokrInt_A - isEndWokrInt_B == 0) { 
						if(b.GetLevel() - a.GetLevel() == 0) {
							return a.GetBuilding().GetFloorBoxTypeIndex() - b.GetBuilding().GetFloorBoxTypeIndex();
						}else {
							return b.GetLevel() - a.GetLevel();
						}
					}else {
						return isEndWokrInt_A - isEndWokrInt_B;
					}
				}

			}else {
				return isWokrInt_A - isWokrInt_B;
			}
		});

		for(int i = 0; i < allFloorBox.Count && i < 4; i++) {
			CreateBuildingBox(allFloorBox[i]);
		}
		

		// Counts every building that passed the filter, including those whose box hasn't been
		// created yet.
		txtBuldingCount.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(15), allFloorBox.Count));
	}

	private void CreateBuildingBox(FloorBox _floorBox) {
		GameObject obj = Instantiate(buildingBoxObj, Vector3.zero, Quaternion.identity);
		
		obj.name = string.Format("{0}", buildingBoxObjs.Count);
		obj.transform.SetParent(tranContent);
		
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		
		BuildingBoxObj bBoxObj = obj.GetComponent<BuildingBoxObj>();
		bBoxObj.Init(_floorBox);
		
		buildingBoxObjs.Add(bBoxObj);
	}

	/// <summary>
	/// Resets the scroll position and tailPoint so the lazy creation in OnValueChange starts over
	/// from the first threshold.
	/// </summary>
	private void CleanBuildingBoxList() {
		tranContent.anchoredPosition = new Vector2(0, 0);
		tailPoint = buildingBoxWidth;
		
		if(buildingBoxObjs != null) {
			for(int i = 0; i < buildingBoxObjs.Count; i++) {
				if(buildingBoxObjs[i] != null) Destroy(buildingBoxObjs[i].gameObject);
			}
		}
		
		buildingBoxObjs = new List<BuildingBoxObj>();
	}

	/// <summary>
	/// Once content has scrolled left past tailPoint, tailPoint advances one box width and the next
	/// unbuilt FloorBox, at index buildingBoxObjs.Count, gets its box; this stops once every
	/// filtered box exists.
	/// </summary>
	public void OnValueChange() {
		if(tranContent.anchoredPosition.x < 0 && allFloorBox.Count > buildingBoxObjs.Count) {
			if(Mathf.Abs(tranContent.anchoredPosition.x) > tailPoint) {
				tailPoint += buildingBoxWidth;
				CreateBuildingBox(allFloorBox[buildingBoxObjs.Count]);
			}
		}
	}
	#endregion

}
