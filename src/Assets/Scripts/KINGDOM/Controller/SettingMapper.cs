/*
 * Drives several home screen widgets: the battle entry button, a multiplied coin reward popup paid
 * after a rewarded video, and a version update box. The last awakened instance is kept as a
 * singleton. Start registers it with GameStartUpManager, and OnReady refreshes the battle button
 * and fills missing entries in the user profile's explore and setting maps. Counters for collect
 * events and active speeches live on the instance and change only through their own methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;


public class SettingMapper : MonoBehaviour, IReadyListener 
{
	public RectTransform GoInBattleBtn;
	public Button GoInBattleBtn_btn;
	public Text GoInBattleBtn_txt;

	public Image GoInBattleBtn_img;
	public Image GoInBattleBtn_Icon_img;
	/// <summary>
	/// Counts collect events toward the next multi-reward offer; see AddCollectTime.
	/// </summary>
	private int missionClearTime = 0;

	[Header("CollectReward")]
	public GameObject CR_GO;
	public Text CR_Content;
	public Text CR_Coin;
	public Button CR_Confirm1;
	public Button CR_Confirm2;
	/// <summary>
	/// Both values are set by CallMultiReward and read in the ad callback, so the payout matches
	/// the last popup shown.
	/// </summary>
	private ObscuredFloat coinMFactor = 0;
	private ObscuredFloat baseReward = 0;

    private static SettingMapper instance;
	
	[Header("VersionBox")]
	public RectTransform VersionBox;
	public RectTransform VersionBox_Whole;
	public Text[] Version_txt;

	/// <summary>
	/// Number of speeches currently allowed, kept between 0 and 5 by Speech_AddOne and
	/// Speech_KillOne.
	/// </summary>
	private int speechTotal = 0;

	/////////////////
	private int CURRENT_VERSION = 2;


	public static SettingMapper GetInstance(){
		return instance;
	}

	/// <summary>
	/// Runs before Start, so GetInstance is available to other objects' Start methods. The button
	/// stays hidden until OnReady decides what to show.
	/// </summary>
	void Awake () {
		GoInBattleBtn.gameObject.SetActive(false);
		instance = this;
	}

	void Start(){
		
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
		
	}

	/// <summary>
	/// Called through the IReadyListener subscription made in Start. It reads the user profile, so
	/// it must run after that profile exists.
	/// </summary>
	public void OnReady(){

		CheckBattleBtn();
		CheckMap();

	}
	public void Setup(){

	}

	public void Opening(){

	}
	public void Closing(){
	}
	public void Exit(){
	}

	/// <summary>
	/// A floor level below 3 hides the button. Levels 3 to 9 show it greyed out and disabled, with
	/// the not-open text. Level 10 and above enables it at full colour. For example, level 5 shows
	/// a grey button with the text.
	/// </summary>
	public void CheckBattleBtn(){

		if (StaticHelper.GetUserProfile().getUserFloorLevel() < 3) {
			GoInBattleBtn.gameObject.SetActive(false);
		} else {

			GoInBattleBtn.gameObject.SetActive(true);
			if (StaticHelper.GetUserProfile().getUserFloorLevel() >= 10) {
				GoInBattleBtn_img.color = new Color (1f, 1f, 1f);
				GoInBattleBtn_Icon_img.color = new Color (1f, 1f, 1f);
				GoInBattleBtn_btn.interactable = true;
				GoInBattleBtn_txt.gameObject.SetActive (false);
			} else {
				GoInBattleBtn_img.color = new Color (0.54901961f, 0.54901961f, 0.54901961f);
				GoInBattleBtn_Icon_img.color = new Color (0.54901961f, 0.54901961f, 0.54901961f);
				GoInBattleBtn_btn.interactable = false;
				GoInBattleBtn_txt.gameObject.SetActive (true);
			}
		}
		
	}

	public void SetLang(){
		GoInBattleBtn_txt.text = GameText.getInstance ().langMap [(int)GameText.Dialog.Dialog_BattleNotOpen];
	}

	/// <summary>
	/// Returns true on every tenth call and resets the counter. Calls 1 to 9 return false, and call
	/// 10 returns true with the counter back at 0.
	/// </summary>
	public bool AddCollectTime(){
		missionClearTime++;
		if (missionClearTime >= 10) {
			missionClearTime = 0;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Random.Range with ints excludes the maximum, so multiple is 2 to 5. Only the extra (multiple
	/// - 1) times the base is shown and paid; for example, base 100 with multiple 4 shows 300
	/// coins.
	/// </summary>
	public void CallMultiReward(ObscuredFloat _baseReward) {
		CR_GO.gameObject.SetActive (true);
		CR_Confirm1.gameObject.SetActive (true);
		CR_Confirm2.gameObject.SetActive (false);
		int multiple = UnityEngine.Random.Range(2,6);

		baseReward = _baseReward;
		coinMFactor = (float)(multiple - 1);

		CR_Content.text = GameText.getInstance ().langMap [(int)GameText.Dialog.Battle_AdviceMultiReward].Replace ("<num>", multiple.ToString ());
		CR_Coin.text = ((float)_baseReward * (multiple - 1)).ToString ();
	}

	/// <summary>
	/// Does nothing when no ad is ready. Coins are granted and saved, and the confirm buttons are
	/// swapped, only inside the reward callback, so the bonus depends on that callback firing.
	/// </summary>
	public void ConfirmGetBonus_CR(){
		if (AdsManager.GetInstance ().isAdsReady ()) {
			AdsManager.GetInstance ().ShowAds_Reward_Video (
			() => {
				CR_Confirm1.gameObject.SetActive (false);
				CR_Confirm2.gameObject.SetActive (true);


				float coins = (float)coinMFactor * (float)baseReward;
				StaticHelper.addUserProfileValue_Coin ((double)coins, false);

				StaticHelper.SaveUserProfile_Locally (true);

				CR_Content.text = GameText.getInstance ().langMap [(int)GameText.Dialog.Battle_EarnedMultiReward];

			}
			
			);

		}

	}
	/// <summary>
	/// Pushes the current coin total to resource listeners before hiding, so displays reflect any
	/// bonus paid.
	/// </summary>
	public void CloseMultiReward() {
		GameStartUpManager.GetInstance ().UpdateResourceListeners(ResourceType.Coins, StaticHelper.GetUserProfile().getUserCoins());
		CR_GO.gameObject.SetActive (false);

	}
	void dataInput(){
	}

	public void PressExit(){
	}

	/// <summary>
	/// Only creates what is missing: null maps become empty dictionaries, and each absent setting
	/// key gets a default. Existing values are never overwritten. BonusStartTime defaults to the
	/// current UnbiasedTime in Java long form, and LastOpenESHDay defaults to a fixed constant.
	/// </summary>
	public void CheckMap(){
		
		DataObject.UserProfile up = StaticHelper.GetUserProfile();

		if (up.getUserExploreMap() == null) {
			Dictionary<ObscuredInt, DataObject.UserFloorBox> map = new Dictionary<ObscuredInt, DataObject.UserFloorBox> ();
			up.setUserExploreMap (map);
		}

		if (up.getUserSettingMap () == null) {
			Dictionary<ObscuredInt, DataObject.UserItem> map = new Dictionary<ObscuredInt, DataObject.UserItem> ();
			up.setUserSettingMap (map);
		}

		if (!up.getUserSettingMap ().ContainsKey ((int)GameText.UserSetting.BonusTimeLeft)) {
			DataObject.UserItem newSetting = new DataObject.UserItem ();
			newSetting.setCount (0);
			up.getUserSettingMap ().Add ((int)GameText.UserSetting.BonusTimeLeft, newSetting);
		}

		if (!up.getUserSettingMap ().ContainsKey ((int)GameText.UserSetting.BonusStartTime)) {
			DataObject.UserItem newSetting = new DataObject.UserItem ();
			DateTime now = UnbiasedTime.Instance.Now();
			newSetting.setCount (StaticHelper.getTimeInJavaLong(now));
			up.getUserSettingMap ().Add ((int)GameText.UserSetting.BonusStartTime, newSetting);

		}


		if (!up.getUserSettingMap ().ContainsKey ((int)GameText.UserSetting.LastOpenESHDay)) {
			DataObject.UserItem newSetting = new DataObject.UserItem ();
			newSetting.setCount (20161128000000);
			up.getUserSettingMap ().Add ((int)GameText.UserSetting.LastOpenESHDay, newSetting);

		}


		// Seeds keys 1100 through 1100 + End inclusive; key 1100 starts at 1 and the rest start at
		// 0. Keys already present, including any added above, are skipped.
		for (int i = 0; i <= (int)GameText.UserSetting.End; i++) {
			if (!up.getUserSettingMap ().ContainsKey (1100 + i)) {
				DataObject.UserItem newSetting = new DataObject.UserItem ();
				if (i == 0) {
					newSetting.setCount (1);
				} else {
					newSetting.setCount (0);
				}
				up.getUserSettingMap ().Add (1100 + i, newSetting);

			}
		}
		
	}
	
	public void VersionCheck(){
		StartCoroutine (WebVersion ());
	}
	/// <summary>
	/// A response that is not an integer, or is not above CURRENT_VERSION, shows nothing. The
	/// request is disposed either way.
	/// </summary>
	IEnumerator WebVersion(){
		WWW www = new WWW ("http://" + GameConfig.SERVER_IP + "/version.html");
		yield return www;
		int webVersion;
		if (int.TryParse (www.text, out webVersion) && webVersion > CURRENT_VERSION) {
			PlayShowVersionBox ();
		}
		www.Dispose ();
	}


	/// <summary>
	/// Version_txt needs at least three entries. Running tweens are cancelled first so that
	/// repeated calls restart from scale 0.9. The box overshoots to 1.05 in 0.2 s and settles to 1
	/// in 0.1 s, then the scale is set to exactly 1.
	/// </summary>
	public void PlayShowVersionBox()
	{
		Version_txt [0].text = GameText.getInstance ().langMap [(int)GameText.Dialog.Dialog_VersionUpdate];
		Version_txt [1].text = GameText.getInstance ().langMap [(int)GameText.Dialog.Dialog_VersionUpdateContent_01];
		Version_txt [2].text = GameText.getInstance ().langMap [(int)GameText.Dialog.Dialog_VersionUpdateContent_02];

		VersionBox.gameObject.SetActive (true);
		RectTransform rectTranBox = VersionBox_Whole;


		LeanTween.pause(rectTranBox.gameObject);
		LeanTween.cancel (rectTranBox.gameObject);
		rectTranBox.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);

		LeanTween.scale(rectTranBox.gameObject,new Vector3(1.05f,1.05f,1.05f),0.2f)
			.setOnComplete (() => {
				LeanTween.scale(rectTranBox.gameObject,new Vector3(1f,1f,1f),0.1f)
					.setOnComplete (() => {
						rectTranBox.transform.localScale = new Vector3 (1f, 1f, 1f);
					});
			});
	}
	/// <summary>
	/// Plays a short pulse from 1 to 1.05 and back, and deactivates the box only when the second
	/// tween completes.
	/// </summary>
	public void PlayHoldVersionBox()
	{
		RectTransform rectTranBox = VersionBox_Whole;


		LeanTween.pause(rectTranBox.gameObject);
		LeanTween.cancel (rectTranBox.gameObject);
		rectTranBox.transform.localScale = new Vector3 (1f, 1f, 1f);

		LeanTween.scale(rectTranBox.gameObject,new Vector3(1.05f,1.05f,1.05f),0.1f)
			.setOnComplete (() => {
				LeanTween.scale(rectTranBox.gameObject,new Vector3(1f,1f,1f),0.1f)
					.setOnComplete (() => {
						VersionBox.gameObject.SetActive (false);
					});
			});
	}

	public void OpenStore(){
		Application.OpenURL ("market://details?id=com.caltano.IslandKingdom");
	}

	/// <summary>
	/// Returns false without counting once 5 speeches are active. Each true result should be
	/// matched by a Speech_KillOne call, which never lets the count go below 0.
	/// </summary>
	public bool Speech_AddOne(){
		if (speechTotal >= 5) {
			return false;
		}
		speechTotal++;
		return true;
	}
	public void Speech_KillOne(){
		speechTotal--;
		if (speechTotal < 0) {
			speechTotal = 0;
		}
	}


}
