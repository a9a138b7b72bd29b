/*
 * Shows a horizontally scrolling list of actor boxes and builds it lazily. All actors are sorted,
 * four boxes are created up front, and each scroll past tailPoint adds one more. Show rebuilds
 * only when no boxes exist and otherwise refreshes the existing ones. Hold(true) destroys them, so
 * the next Show rebuilds from fresh actor data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowActorBox2DUI : MonoBehaviour {

	[Header("UI")]
	public UnityEngine.UI.Image imgBG;
	public MainFont txtActorCount;

	[Header("ScrollView")]
	public UnityEngine.UI.ScrollRect scrollRect;
	public RectTransform tranContent;

	[Header("State")]
	public List<ActorBoxObj> actorBoxObjs;
	private List<ActorObject> allActor;

	[Header("ActorBoxObj")]
	public GameObject actorBoxObj;

	public float buildingBoxWidth = 250f;
	/// <summary>
	/// Scroll distance at which the next box is created; it grows by buildingBoxWidth for each
	/// added box.
	/// </summary>
	public float tailPoint = 250f;

	#region Init
	private void Start () {}
	public void Init () {
		
	}
	#endregion
	
	public void Show (bool _show, bool _firstTime = false) {

		if(_show) {			
			if(actorBoxObjs == null || actorBoxObjs.Count == 0) {
				CreateActorBoxListObj();
			}else {
				for(int i = 0; i < actorBoxObjs.Count; i++) {
					actorBoxObjs[i].UpdateBox();
				}
			}
		}else {
		}
	}

	public void Hold(bool _clean) {
		if(_clean) {
			CleanActorBoxList();
		}
	}

	#region ScrollView
	[ContextMenu("CreateActorBoxListObj")]
	private void CreateActorBoxListObj() {
		CleanActorBoxList();
		
		ActorController actorController = ActorController.Instance();

		allActor = new List<ActorObject>();
		for(int i = 0; i < actorController.GetActorCount(); i++) {
			allActor.Add(actorController.GetActor(i));
		}


		// Working actors come first. Among working ones, the earlier end-work time wins, with the
		// difference clamped to -1..1 before the cast. Among idle ones, more total worked time
		// comes first.
		allActor.Sort(delegate(ActorObject a, ActorObject b) {
			int isWokrInt_A = a.IsWorking() ? 0 : 1;
			int isWokrInt_B = b.IsWorking() ? 0 : 1;
			if(isWokrInt_A - isWokrInt_B == 0) { 
				if(a.IsWorking() && b.IsWorking()) {
					return (int)Mathf.Clamp(a.GetEndWorkTime() - b.GetEndWorkTime(), -1, 1);
				}else {
					if(a.GetTotalWorkedTime() > b.GetTotalWorkedTime()) {
						return -1;
					}else if (a.GetTotalWorkedTime() < b.GetTotalWorkedTime()) {
						return 1;
					}else {
						return 0;
					}
				}
			}else {
				return isWokrInt_A - isWokrInt_B;
			}
		});

		for(int i = 0; i < allActor.Count && i < 4; i++) {
			CreateActorBox(allActor[i]);
		}

		// Shows the total number of actors, not how many boxes exist yet.
		txtActorCount.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(1), allActor.Count));
	}

	private void CreateActorBox(ActorObject _actor) {
		GameObject obj = Instantiate(actorBoxObj, Vector3.zero, Quaternion.identity);

		// Named by its index, read before the box is added.
		obj.name = string.Format("{0}", actorBoxObjs.Count);
		obj.transform.SetParent(tranContent);
	
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		
		ActorBoxObj rowObj = obj.GetComponent<ActorBoxObj>();
		rowObj.Init(_actor);
		
		actorBoxObjs.Add(rowObj);
	}

	/// <summary>
	/// Resets the scroll position and tailPoint together so the lazy-load thresholds line up with
	/// an empty list; null entries are skipped when destroying.
	/// </summary>
	private void CleanActorBoxList() {
		tranContent.anchoredPosition = new Vector2(0, 0);
		tailPoint = buildingBoxWidth;

		if(actorBoxObjs != null) {
			for(int i = 0; i < actorBoxObjs.Count; i++) {
				if(actorBoxObjs[i] != null) Destroy(actorBoxObjs[i].gameObject);
			}
		}
		
		actorBoxObjs = new List<ActorBoxObj>();
	}

	/// <summary>
	/// Content x goes negative when scrolled left. With width 250, passing x = -260 creates box
	/// index 4 and moves tailPoint to 500, so each call adds at most one box.
	/// </summary>
	public void OnValueChange() {
		if(tranContent.anchoredPosition.x < 0 && allActor.Count > actorBoxObjs.Count) {
			if(Mathf.Abs(tranContent.anchoredPosition.x) > tailPoint) {
				tailPoint += buildingBoxWidth;
				CreateActorBox(allActor[actorBoxObjs.Count]);
			}
		}
	}
	#endregion
}
