/*
 * Builds one mission-requirement box for a floor box. It fits the building icon into a mask, shows
 * that mission's first resource requirement, and picks success or fail sprites depending on
 * whether the player holds enough of it and the mission check passes. Rows added through
 * AddItemRow are kept in resObjs, so the next Init destroys them. Clicking plays a squash
 * animation and hands boxID to the mission require list box. MissionRequireData pairs a FloorBox
 * with its user floor box record.
 */
using UnityEngine;

public class MissionRequireBoxObj : MonoBehaviour {

	public Transform tranSelf;

	public RectTransform tranChild;
	public RectTransform tranNull;
	public RectTransform tranMask;
	public RectTransform tranBuilding;
	public RectTransform tranRequireLayer;

	public UnityEngine.UI.Button btnClick;
	public UnityEngine.UI.Image imgBG;
	public UnityEngine.UI.Image imgBarBG;
	public UnityEngine.UI.Image imgBuilding;

	public MainFont txtEmpty;
	public MainFont txtFinish;
	
	[Header("RowObject")]
	public ResTypeAndValueRowObj reqItemObject;

	[Header("Setting")]
	public float spaceX = -10;
	public float spaceY = -20;

	[Space(5)]
	public ResTypeAndValueRowObj requireItem;
	public System.Collections.Generic.List<ResTypeAndValueRowObj> resObjs;

	public Color colorSuccess;
	public Color colorFail;

	public Sprite[] sprSuccess;
	public Sprite[] sprFail;

	[Header("State")]
	public int boxID = -1;
	public int floorBoxID = -1;

	/// <summary>
	/// Starts true in Init and can only be lowered by Init or AddItemRow, never raised back by a
	/// row.
	/// </summary>
	public bool canSubmit = false;

	#region Init
	private void Start () {}
	
	/// <summary>
	/// Marks the pressed button as selected for any button, but plays sound, animates and notifies
	/// the list only when it is btnClick.
	/// </summary>
	public void ClickButton(UnityEngine.UI.Button _btn) {
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnClick) {
			SoundController.Instance().PlayButtonSound();
			PlayClickAnim();
			MainGame2DUI.Instance().GetMissionRequireListBox().ClickMissionRequireListBox(boxID, true);
		}
	}

	public void Init() {
		txtEmpty.SetText(GameText.getInstance().GetOther(40));
		txtFinish.SetText(GameText.getInstance().GetOther(41));
	}

	/// <summary>
	/// Destroys rows from the previous call first, so a box can be re-initialised for another floor
	/// box without piling up rows.
	/// </summary>
	public void Init (int _fbID, bool _updateUI = true) {
		floorBoxID = _fbID;
		
		if(resObjs != null) {
			for(int i = 0 ; i < resObjs.Count; i++) {
				UnityEngine.Object.Destroy(resObjs[i].gameObject);
			}
		}
		
		resObjs = new System.Collections.Generic.List<ResTypeAndValueRowObj>();


		DataObject.UserFloorBox userFloorBox = StaticHelper.GetFloorBox(_fbID);

		imgBuilding.sprite = IconLoader.GetBuildingIcon((Building.BuildingType)userFloorBox.getBuildingID());
		
		// SetNativeSize runs before the fit below, which reads tranBuilding's sizeDelta.
		imgBuilding.SetNativeSize();
		
		// Fits the building into the mask shrunk by the spacing and keeps its aspect by taking the
		// smaller ratio; with mask 200x160, building 380x140 and spacing -10/-20, scaleX = 190/380
		// = 0.5 and scaleY = 140/140 = 1, so scale is 0.5.
		float scaleX = (tranMask.sizeDelta.x + spaceX) / tranBuilding.sizeDelta.x;
		float scaleY = (tranMask.sizeDelta.y + spaceY) / tranBuilding.sizeDelta.y;
		
		float scale = scaleX < scaleY ? scaleX : scaleY;
		
		tranBuilding.localScale = new Vector3(scale, scale, scale);
	

	
		canSubmit = true;

		int reqID = (int)userFloorBox.getMissionID();

		
		// Entries startIndex and startIndex+1 of the mission set data are read as a resource type
		// and its required count.
		int startIndex = 0;
		
		int resType = GameData_MissionData.GetMissionSetData(reqID, (GameData_MissionData.MissionSetDataEnum) startIndex);
		int resCount = GameData_MissionData.GetMissionSetData(reqID, (GameData_MissionData.MissionSetDataEnum) (startIndex + 1));
		
		// A type of -1 means no resource requirement, and only the mission finish check below
		// decides canSubmit.
		if(resType != -1) {
			double haveCount = StaticHelper.GetResourceTypeCount(resType);
			
			bool isEnough = (haveCount >= resCount);

			// With _updateUI false the row is left untouched, but canSubmit is still worked out.
			if(_updateUI) {
				requireItem.SetLockFontColor("white");
				requireItem.Init(resType, resCount, (long)haveCount);
			}
			
			if(!isEnough) {
				canSubmit = false;
			}
		}
		canSubmit = canSubmit && StaticHelper.CheckFloorBox_MissionFinish(_fbID);
		
		// Index 0 of each sprite array is the background, and index 1 is the bar.
		imgBG.sprite = canSubmit ? sprSuccess[0] : sprFail[0];
		imgBarBG.sprite = canSubmit ? sprSuccess[1] : sprFail[1];

		txtFinish.gameObject.SetActive(canSubmit);
	}

	/// <summary>
	/// Adds a clone of reqItemObject under _tranLayer; a type of -1 adds nothing. With _checkCount
	/// the held amount is shown, the icon is locked when short and canSubmit is cleared; otherwise
	/// -1 is passed as the held amount.
	/// </summary>
	public void AddItemRow(Transform _tranLayer, int _resType, int _count, bool _checkCount = false) {
		if(_resType == -1) return;

		GameObject obj = Instantiate(reqItemObject.gameObject, Vector3.zero, Quaternion.identity);
		obj.name = string.Format("{0}", "_BtnRow");
		
		obj.transform.SetParent(_tranLayer);
		
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		
		ResTypeAndValueRowObj rowItemObj = obj.GetComponent<ResTypeAndValueRowObj>();

		if(_checkCount) {
			double haveCount = StaticHelper.GetResourceTypeCount(_resType);
			
			bool isEnough = (haveCount >= _count);
			
			rowItemObj.Init(_resType, _count, (long)haveCount);
			
			rowItemObj.LockIcon(!isEnough);

			if(!isEnough) {
				canSubmit = false;
			}
		}else {
			rowItemObj.Init(_resType, _count, -1);
		}

		
		// Tracking the row here lets the next Init destroy it.
		resObjs.Add(rowItemObj);

		rowItemObj.PlayInitAnim();
	}

	/// <summary>
	/// Exactly one of tranChild and tranNull is active afterwards.
	/// </summary>
	public void Show(bool _show) {
		tranChild.gameObject.SetActive(_show);
		tranNull.gameObject.SetActive(!_show);
	}
	#endregion

	#region anim
	/// <summary>
	/// Cancels any running tween on tranChild, then after _delay grows it 0 to 1 in 0.2 s, dips to
	/// 0.9 and back in 0.1 s each, and finally snaps the scale to one.
	/// </summary>
	public void PlayAnim(float _delay = 0.0f) {
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		LeanTween.delayedCall(tranChild.gameObject, _delay, delegate() {
			LeanTween.value(tranChild.gameObject, ScaleSize, 0f, 1.0f, 0.2f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
				LeanTween.value(tranChild.gameObject, ScaleSize, 1f, 0.9f, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
					LeanTween.value(tranChild.gameObject, ScaleSize, 0.9f, 1.0f, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
						tranChild.localScale = Vector3.one;
					});
				});
			});
		});
	}

	/// <summary>
	/// Squash chain 1, 0.8, 1, 0.9, 1 at 0.1 s per step (0.4 s in all), restarted from scale 1 so
	/// repeated clicks don't stack.
	/// </summary>
	public void PlayClickAnim() {
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		LeanTween.value(tranChild.gameObject, ScaleSize, 1, 0.8f, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
			LeanTween.value(tranChild.gameObject, ScaleSize, 0.8f, 1, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
				LeanTween.value(tranChild.gameObject, ScaleSize, 1, 0.9f, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
					LeanTween.value(tranChild.gameObject, ScaleSize, 0.9f, 1, 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate(){
						tranChild.localScale = Vector3.one;
					});
				});
			});
		});
	}

	/// <summary>
	/// Tween callback that applies one value to all three axes.
	/// </summary>
	public void ScaleSize(float _val) {
		tranChild.localScale = new Vector3(_val, _val, _val);
	}
	#endregion

	public int GetBoxID() {
		return boxID;
	}

	public int GetFloorBoxID() {
		return floorBoxID;
	}
}

[System.Serializable]
public class MissionRequireData {
	public FloorBox floorBox;
	public DataObject.UserFloorBox userFloorBox;

	public MissionRequireData() {}
	
	/// <summary>
	/// Looks the user floor box up by the floor box ID; the other overload takes both objects as
	/// given.
	/// </summary>
	public void Init (FloorBox _floorBox) {
		floorBox = _floorBox;
		userFloorBox = StaticHelper.GetFloorBox(floorBox.GetID());
	}
	
	public void Init (FloorBox _floorBox, DataObject.UserFloorBox _userFloorBox) {
		floorBox = _floorBox;
		userFloorBox = _userFloorBox;
	}
}
