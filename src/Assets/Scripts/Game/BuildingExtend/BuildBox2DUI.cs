/*
 * Drives a 2D panel that shows a floor box's build progress and lets the player pay to finish the
 * build at once. Init picks the floor box, falling back to the selected one, reads its stored
 * build data and calls InitTimeBar, which fills the labels and, for a Build_Building job, starts a
 * coroutine. The coroutine polls every 0.1 s until floorBox.ALLWorkerReady() and
 * StartedBuildTimer() both return true. After that it refreshes the bar, percent, remaining time
 * and speed-up cost each frame until the end time passes, then calls HoldFuncationBox. Exit stops
 * the coroutine.
 */
#region

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class BuildBox2DUI : MonoBehaviour{
	[Header("BuildBox")]
	public	Transform	tranSelf;
	public	MainFont	txtTitle;
	public	MainFont	txtStart;
	public	MainFont	txtTime;
	public	MainFont	txtPercent;
	public	Image		imgWorkBar;
	public	Button		btnStart;
	public	Scale3DUI	animBtnStart;

	[Space(5)]
	public	ResTypeAndValueRowObj	resVal;

	[Header("State")]
	public	TimerState	workTimerState;
	public	FloorBox	floorBox; 
	/// <summary>
	/// Time.time of the last Show call, read back through GetActiveTime.
	/// </summary>
	public	float	activeTime;

	void Start () {
	
	}

	#region Button

	public void ButtonClick(Button _btn){
		
		GameManager.Instance().SetSelectedButton(_btn);
		SoundController.Instance().PlayButtonSound();

		if(_btn == btnStart){
			// The function box is held only when the purchase succeeds; on failure an error box is
			// shown and this panel stays as it is.
			if(SpeedUpBuild()){
				MainGame2DUI.Instance().HoldFuncationBox();
			}
		}
	}
	#endregion

	
	public void Show(bool _show){

		activeTime	= Time.time;
		
		tranSelf.gameObject.SetActive(_show);
	}

	public void Init(FloorBox _floorBox){
		
		txtStart.SetText(string.Empty);
		txtTime.SetText("00:00:00");
		txtPercent.SetText("0%");
		txtTitle.SetText(GameText.getInstance().GetOther(20));

		if(_floorBox == null){
			floorBox	=	GameManager.Instance().GetSelectionActiveFloorBox();
		}else{
			floorBox	=	_floorBox;
		}
		
		var _dataObj    =   StaticHelper.GetFloorBox(floorBox.GetID());
        // When the box is not building, workTimerState keeps its previous value.
        if (!_dataObj.getIsBuilding())
        {
        }
        else if (MonkeyTimer.SubTimeYMDHms(_dataObj.getEndBuildTime()) >= 0)
        {
            // 套用工作完成
            workTimerState = TimerState.FINISH;
            
        }
        else
        {
            workTimerState = TimerState.RUNNING;
        }
        
		// InitTimeBar sets workTimerState again for a building box, so the state chosen above can
		// be replaced.
		InitTimeBar();
        
		
	}

	public void InitTimeBar(){

		txtStart.SetText(GameText.getInstance().GetButton(15));

		var _dataObj    =   StaticHelper.GetFloorBox(floorBox.GetID());
		workStartTime	=	_dataObj.getStartBuildTime();
		workEndTime		=	_dataObj.getEndBuildTime();
		// The speed-up cost is derived from the time left until workEndTime, so it shrinks as the
		// build proceeds; the coroutine recomputes it every frame.
		resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount( MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)), -1);
		UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, workStartTime, true));

		txtPercent.SetText("0%");
		imgWorkBar.fillAmount = 0.0f;

		if(_dataObj.getIsBuilding()){
			
			if(floorBox.GetWorkingType() == ActorWorker.WorkingType.Build_Building){
				StartWorkTimer(workStartTime, workEndTime);
				workTimerState	= TimerState.RUNNING;
				btnStart.enabled			= true;
			}else{
				// With zeros, StartWorkTimer only stops any running coroutine and returns, so no
				// progress is animated and the button is disabled.
				StartWorkTimer(0, 0);
				workTimerState	= TimerState.FINISH;
				btnStart.enabled			= false;
			}
		}

		


	}


	public bool SpeedUpBuild(){

		// The cost is recomputed at click time from the remaining time rather than taken from the
		// label.
		var _dia	=	GameData_WorkData.GetSpeedUpDimaondCount( MonkeyTimer.SubTimeYMDHmsInvert(workEndTime) );
		
		
		switch (GameData_WorkData.SPEED_UP_RES_TYPE){
			case ResourceType.Coins:
				if (StaticHelper.UserProfileValue_UseCoin( _dia)){
					
					// The currency is already spent at this point; if BuildedBuilding returns
					// false, the method falls through to return false without saving or finishing
					// the build.
					if (StaticHelper.BuildedBuilding(floorBox.GetID())){
						StaticHelper.SaveUserProfile_Locally (true);
						floorBox.FinishBuild();

						UnityAnalyticsManager.UserBuyDataEvent ("SpeedUp_Build");
						return true;
					}
					
				}else{
					ShowErrorBox( GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
					
				}
				
				break;

			case ResourceType.Gems:
				if (StaticHelper.UserProfileValue_UseGem( _dia)){
					
					if (StaticHelper.BuildedBuilding(floorBox.GetID())){
						StaticHelper.SaveUserProfile_Locally (true);
						floorBox.FinishBuild();

						UnityAnalyticsManager.UserBuyDataEvent ("SpeedUp_Build");
						return true;
					}
					
				}else{
					ShowErrorBox( GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
						
				}


				break;
			// Star and any other resource type buy nothing and return false.
			case ResourceType.Star:
				break;
			default:
				break;
		}

		return false;
	}
	
	public void ShowErrorBox(string _msg, Sprite _sprite = null){
		MainGame2DUI.Instance().ShowErrorMsgBox (_msg, _sprite, null, null, null);
	}


	public void Exit(){
		StopALLTimer();
	}

	public void StopALLTimer(){
		
		StopWorkTimer();
	}

	#region Work Timer

	[ContextMenu("StartWorkTimer")]
	public void StartWorkTimer(long _startTime, long _endTime){
		
		StopWorkTimer();
		
		// The 0,0 pair means stop only; the state and the stored times stay unchanged.
		if(_startTime == 0 && _endTime == 0){
			return;
		}
		
		workTimerState	= TimerState.RUNNING;
		
		workStartTime	= _startTime;
		workEndTime		= _endTime;
		
		// The reference is kept so StopWorkTimer can stop exactly this coroutine.
		ienumWorkTimer			= IEnumWorkTimer();
		StartCoroutine(ienumWorkTimer );
	}
    
	
	
	private IEnumerator ienumWorkTimer;
	private long  workStartTime, workEndTime;
	private IEnumerator IEnumWorkTimer(){

		while(true){
			// The times given to StartWorkTimer are replaced by the floor box's own once it
			// reports ready.
			if(floorBox.ALLWorkerReady() && floorBox.StartedBuildTimer() ){
				workStartTime	= floorBox.GetStartBuildTime();
				workEndTime		= floorBox.GetEndBuildTime();
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}

		StaticHelper.DebugLog(string.Format("Start Timer!!!  StartTime : {0} EndTime : {1} NowTime : {2}", workStartTime, workEndTime, MonkeyTimer.GetTimeFormatYMDHMS()));
		
		
		while(true){
			
			var _nowTime	=	MonkeyTimer.GetTimeYMDHMSLong();
			
			// Both spans are in seconds. For example, with start 10:00:00, end 10:10:00 and now
			// 10:04:00, the values are 360 and 600, so the percent is 1 - 0.6 = 0.4, shown as 40%;
			// the result is clamped to 0..1.
			float ICurrRangeTime	= MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, _nowTime);
			float IDefineRangeTime	= MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
			var IPercent		= 1.0f;
			
			// A zero-length build range would divide by zero, so it shows as 100%.
			if(IDefineRangeTime != 0){
				IPercent = Mathf.Max(0, Mathf.Min(1, 1.0f - (ICurrRangeTime / IDefineRangeTime) ));
			}


			imgWorkBar.fillAmount = IPercent;
    		UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, _nowTime, true));
			
			txtPercent.SetText("" + (IPercent * 100).ToString("0") + "%");
			
			resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount( MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)), -1);
			

			if (_nowTime >= workEndTime){

				UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, true));
				txtPercent.SetText("" + 100.ToString("0") + "%");
				break;
			}
			
			
			yield return new WaitForEndOfFrame();
			
		}

		// Reached only after the end time passes; stopping the coroutine skips this call.
		MainGame2DUI.Instance().HoldFuncationBox();
	}

    public	void	UpdateTimerText(string _time){
		
		txtTime.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), _time));
    }
    
	public void StopWorkTimer(){
		
		// The null check makes repeated stops harmless.
		if(ienumWorkTimer != null){    
			StopCoroutine(ienumWorkTimer);
            ienumWorkTimer                  =   null;
        }
	}
	
	#endregion
    
	public bool IsShow(){
		return tranSelf.gameObject.activeSelf;
	}

	public bool IsSameFloorBox(FloorBox _floorBox){
		
		// Boxes match by ID, and the result is false when either box is null.
		if(floorBox != null && _floorBox != null && floorBox.GetID() == _floorBox.GetID()){
			return true;
		}
		
		return false;
	}
    
	public float	GetActiveTime(){
		return activeTime;
	}

	public Button GetMainButton(){
		return btnStart;
	}

	public enum TimerState {
		WAIT,
		RUNNING,
		FINISH
	}
	
}
