/*
 * Drives the player's top info bar. It shows the name, level, experience bar and count of free
 * people, passes storage and sub-info updates to two child boxes, and runs the coin and diamond
 * purchase lists along with rewarded-ad free grants. Init must run before the rest, since it
 * initializes the child boxes and fills labels and cooldown masks. ButtonClick routes every click,
 * and opening one currency list closes the other; each time a list opens, its entries are rebuilt
 * from the GameData_CoinDiamond tables. Purchases go through PaymentScript with this object's name
 * and a callback method name, and the callbacks add the bought amount and save the profile
 * locally.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Actor infor bar2 dui.
/// </summary>
public class ActorInforBar2DUI : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranMain;
	public Transform tranChild;
	public Transform tranCenterPoint;
	public Button btnMainInfor;
	public Button btnStorage;

	[Header ("ActorInforBox")]
	public Transform tranActorBox;
	public MainFont txtName;
	public MainFont txtLevel;
	public MainFont txtPeople;
	public MainFont txtPeopleCount;

	[Header ("ExpBar")]
	public RectTransform tranExpTailPoint;
	/// <summary>
	/// Length of the bar in local units; the tail marker's x is this times the fill, e.g. fill 0.5
	/// gives 130.
	/// </summary>
	public float expBarLength = 260f;
	public Image imgExpBar;

	[Header ("BG")]
	public Transform tranBGClose;
	public Button btnBGClose;

	[Header("SubInforBox")]
	public ActorSubInforBar2DUI subInforBox;

	[Header("StorageBox")]
	public StorageInforBox2DUI storageBox;

	[Header("CoinGoldBar")]
	public CanvasGroup canvasCoinBar;
	public CanvasGroup canvasGoldBar;
	public ResourcLabel resLabCoin;
	public ResourcLabel resLabDiamond;
	public MainFont txtCoinTitle;
	public MainFont txtDiamondTitle;
	public Button btnCoinPage;
	public Button btnDiamondPage;
	public Button btnShowCoinPage;
	public Button btnShowDiamondPage;
	public UnityEngine.UI.Image imgBtnCoin;
	public UnityEngine.UI.Image imgBtnDiamond;

	[Header("SellCoinList")]
	public Transform tranCoinList;
	public Transform tranCoinListTail;
	public Button btnFreeCoin;
	public RectTransform btnFreeCoin_Mask;
	public UnityEngine.UI.Text btnFreeCoin_txt;
	public Button btnFreeGem;
	public RectTransform btnFreeGem_Mask;
	public UnityEngine.UI.Text btnFreeGem_txt;
    public Button btnTestGooglePlay;
	/// <summary>
	/// Entries are rebuilt every time the coin list is shown; InitSellCoinList destroys the old
	/// ones and refills this list.
	/// </summary>
	public List<BuyCoinButtonObj> sellCoinBoxs;
	/// <summary>
	/// Shared open/closed flag read by the toggle in ButtonClick and by CallHoldCoinGoldBar through
	/// IsShowCoinGoldBar.
	/// </summary>
	public bool isShowCoinList = false;
	public MainFont txtFreeCoin;

	[Header("SellDiamond")]
	public Transform tranDiamondList;
	public Transform tranDiamondListTail;
	public List<BuyCoinButtonObj> sellDiamondBoxs;
	public bool isShowDiamondList = false;

	[Header("ButtonObject")]
	public GameObject buttonObject;


	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Child boxes are initialized before the Init* calls below, because those calls ask them to
	/// refresh their values.
	/// </summary>
	public void Init ()
	{
		if (storageBox == null) {
			Debug.Log("<color=red>Miss Init StorageInforBox2DUI!!!</color>");
		} else {
			storageBox.Init();
		}
		if (subInforBox == null) {
			Debug.Log("<color=red>Miss Init SubInforBox!!!</color>");
		} else {
			subInforBox.Init();
		}
		InitActorInforBox();
		InitStorageBox();
		InitSubInforeBox();
		InitCoinDiamondBar();

		SetFreeCoinBtn();
		SetFreeGemBtn();
	}

	public void ButtonClick(Button _btn)
	{
		// Any active GameManager state blocks every button on this bar, including the close
		// background.
		if (GameManager.Instance().HadState()) { return; }

		GameManager.Instance().SetSelectedButton(_btn);

		// The background button closes both currency lists and hands the touch to the camera.
		if (_btn == btnBGClose) {
			HoldCoinGoldBar();
			CameraMove.Instance().SetTouchDown();
			return;
		} 
		// If the main info box was left on its STORE page, it reopens on INFOR; otherwise it opens
		// on its default page.
		if (_btn == btnMainInfor) {
			SoundController.Instance().PlayButtonSound();
			CallHoldCoinGoldBar();
			MainGame2DUI.Instance().HoldALL(true);

			if (MainGame2DUI.Instance().GetMainInforBox().GetPageState() == MainInforBox2DUI.PageState.STORE) {
				MainGame2DUI.Instance().ShowMainInforBox(MainInforBox2DUI.PageState.INFOR);
			} else {
				MainGame2DUI.Instance().ShowMainInforBox();
			}
			return;
		} 
		if (_btn == btnStorage) {
			SoundController.Instance().PlayButtonSound();
			CallHoldCoinGoldBar();
			MainGame2DUI.Instance().HoldALL(true);
			MainGame2DUI.Instance().ShowMainInforBox(MainInforBox2DUI.PageState.STORE);
			return;
		}



		// Currency is granted only inside the ad-completion callback; the click is ignored while
		// the cooldown runs or no ad is ready. The free and test branches do not return, so they
		// fall through to the state check and button sound below.
		if (_btn == btnFreeCoin)
        {
            // 免費coin
            if (StaticHelper.CanGetFreeCoin() && AdsManager.GetInstance().isAdsReady())
            {
                // 廣告增加coin
                AdsManager.GetInstance().ShowAds_Reward_Video(() =>
                {
                    GetFreeCoin();
                });

				// Analysis
				UnityAnalyticsManager.UserGameDataEvent(UserGameDataEventType.UserCreatedVideoCount);
            }
        }
        else if (_btn == btnFreeGem)
        {
            // 免費gem
            if (StaticHelper.CanGetFreeGem() && AdsManager.GetInstance().isAdsReady())
            {
                // 廣告增加gem
                AdsManager.GetInstance().ShowAds_Reward_Video(() =>
                {
                    GetFreeGem();
                });

                // Analysis
                UnityAnalyticsManager.UserGameDataEvent(UserGameDataEventType.UserCreatedVideoCount);
            }
        }
		else if (_btn == btnTestGooglePlay) {
			PaymentScript.identity().CallPayment(transform.name, "BuyCoin_CallBack", PaymentScript.GameProductIdentifier.TestPurchasedSuccess, string.Empty);
		}






		// Page toggles are blocked while a building is being moved.
		if (GameManager.Instance().GetState() == GameManager.State.MOVE_BUILDING) { return; }
		SoundController.Instance().PlayButtonSound();
		// Toggle: the old state is read first, the other list is closed, then this one is flipped,
		// so a second click on an open coin list closes it.
		if (_btn == btnCoinPage || _btn == btnShowCoinPage) {
			bool holdbool = IsShowedCoinList();
			ShowSellDiamondList(false);
			ShowSellCoinList(!holdbool);
			ShowBGButton(!holdbool);
			return;
		} else if (_btn == btnDiamondPage || _btn == btnShowDiamondPage) {
			bool holdbool = IsShowedDiamondList();
			ShowSellCoinList(false);
			ShowSellDiamondList(!holdbool);
			ShowBGButton(!holdbool);
			return;
		} 
	}

	/// <summary>
	/// The product ID is Coin1 or Gold1 plus the button's order ID, so row i of the sell tables
	/// must line up with the i-th product after that base; the callbacks map Coin1–Coin3 and
	/// Gold1–Gold4 back to rows 0–2 and 0–3.
	/// </summary>
	public void ClickBuyCoinButton(BuyCoinButtonObj _btnObj)
	{
		SoundController.Instance().PlayButtonSound();
		GameManager.Instance().SetSelectedButton(_btnObj.GetButton());
		ResourceType _resType = _btnObj.GetResourceType();
		switch (_resType) {
		case ResourceType.Coins:
			// Buy Coin
			// GameObject.name, callback func, 0
			PaymentScript.identity().CallPayment(transform.name, "BuyCoin_CallBack",
				(PaymentScript.GameProductIdentifier)(PaymentScript.GameProductIdentifier.Coin1 + _btnObj.GetOrderID()), string.Empty);
			break;
		case ResourceType.Gems:
			// Buy Gems
			// GameObject.name, callback func, 0
			PaymentScript.identity().CallPayment(transform.name, "BuyGems_CallBack",
				(PaymentScript.GameProductIdentifier)(PaymentScript.GameProductIdentifier.Gold1 + _btnObj.GetOrderID()), string.Empty);
			break;
		default:
			break;
		}

		// Saved as soon as the payment is requested; the currency itself is only added later in
		// the callback.
		StaticHelper.SaveUserProfile_Locally(true);
	}

	/// <summary>
	/// Called by name through PaymentScript with a "status,product" string; only status 1 grants. A
	/// product not listed leaves the amount at 0, so 0 coins are added and the profile is still
	/// saved.
	/// </summary>
	public void BuyCoin_CallBack(string _res)
	{
		// The amount is held in the anti-cheat ObscuredInt type rather than a plain int.
		ObscuredInt _value = 0;
		string[] _resArr = _res.Split(',');
		if (int.Parse(_resArr[0]) == 1)
		{
			switch ((PaymentScript.GameProductIdentifier)(int.Parse(_resArr[1]))) {
			case PaymentScript.GameProductIdentifier.TestPurchasedSuccess:
				_value = GameData_CoinDiamond.GetSellCoinValue(0, GameData_CoinDiamond.SellCoinEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Coin1:
				_value = GameData_CoinDiamond.GetSellCoinValue(0, GameData_CoinDiamond.SellCoinEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Coin2:
				_value = GameData_CoinDiamond.GetSellCoinValue(1, GameData_CoinDiamond.SellCoinEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Coin3:
				_value = GameData_CoinDiamond.GetSellCoinValue(2, GameData_CoinDiamond.SellCoinEnum.Count);
				break;
			default:
				break;
			}
			StaticHelper.addUserProfileValue_Coin(_value);
			StaticHelper.SaveUserProfile_Locally(true);
		}
	}

	/// <summary>
	/// Same flow as BuyCoin_CallBack, but for diamonds: Gold1–Gold4 read diamond rows 0–3 and add
	/// gems.
	/// </summary>
	public void BuyGems_CallBack(string _res)
	{
		ObscuredInt _value = 0;
		string[] _resArr = _res.Split(',');
		if (int.Parse(_resArr[0]) == 1)
		{
			switch ((PaymentScript.GameProductIdentifier)(int.Parse(_resArr[1]))) {
			case PaymentScript.GameProductIdentifier.Gold1:
				_value = GameData_CoinDiamond.GetSellDiamondValue(0, GameData_CoinDiamond.SellDiamondEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Gold2:
				_value = GameData_CoinDiamond.GetSellDiamondValue(1, GameData_CoinDiamond.SellDiamondEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Gold3:
				_value = GameData_CoinDiamond.GetSellDiamondValue(2, GameData_CoinDiamond.SellDiamondEnum.Count);
				break;
			case PaymentScript.GameProductIdentifier.Gold4:
				_value = GameData_CoinDiamond.GetSellDiamondValue(3, GameData_CoinDiamond.SellDiamondEnum.Count);
				break;
			default:
				break;
			}
			StaticHelper.addUserProfileValue_Gem(_value);
			StaticHelper.SaveUserProfile_Locally(true);
		}
	}



	public void InitActorInforBox ()
	{
		txtPeople.SetText(GameText.getInstance().GetOther(1));
		UpdateActorInforBox();
	}
	/// <summary>
	/// The children are always refreshed with false, so at most one pop plays, and it plays on the
	/// actor box.
	/// </summary>
	public void UpdateActorInforBox (bool _anim = false)
	{
		if (_anim) {
			PlayAnim();
		}
		UpdateActorInforBox_Name(false);
		UpdateActorInforBox_Level(false);
		UpdateActorInforBox_People(false);

		UpdateStorageBox(false);
		UpdateSubInforBox(false);
	}

	public void UpdateActorInforBox_Name (bool _anim = false)
	{
		if (_anim) {
			PlayAnim();
		}
		DataObject.UserProfile _userProfile = StaticHelper.GetUserProfile();
		string _name = FontFilter.Filte(_userProfile.getUserDisplayName());
		// The name is filtered first and then cut to 15 by SubStringLength.
		_name = FontFilter.SubStringLength(_name, 15);
		txtName.SetText(_name);
	}

	public void UpdateActorInforBox_Level (bool _anim = false)
	{
		if (_anim) {
			PlayAnim();
		}
		DataObject.UserProfile _userProfile = StaticHelper.GetUserProfile();
		int _level = _userProfile.getUserFloorLevel();
		long _exp = _userProfile.getUserFloorExp();
		// next exp
		long _expMax = GameData_Default.GetIslandLevelValue(_level, GameData_Default.IslandLevelEnum.Exp);

		txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), _level));
		// Fill is exp divided by that amount and clamped to 0–1, e.g. 50 of 200 gives 0.25, which
		// places the tail marker at 260 × 0.25 = 65.
		imgExpBar.fillAmount = Mathf.Max(0f, Mathf.Min(1f, _userProfile.getUserFloorExp() * 1f / _expMax));
		tranExpTailPoint.anchoredPosition3D = new Vector3(expBarLength * imgExpBar.fillAmount, 0, 0);
	}

	public void UpdateActorInforBox_People (bool _anim = false)
	{
		if (_anim) {
			PlayAnim();
		}
		DataObject.UserProfile _userProfile = StaticHelper.GetUserProfile();
		// Free people are all actors minus those with a workIn other than -1 or a fightCoin above
		// 0; else-if counts each actor once, e.g. 10 actors, 3 working and 1 with fightCoin shows
		// "6/10".
		int _allPeopleCount = _userProfile.getUserActor().Count;
		int _subPeopleCount = 0;
		foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> _userActor in _userProfile.getUserActor()) {
			if (_userActor.Value.getWorkIn() != -1) {
				// buildin
				_subPeopleCount++;
			} else if (_userActor.Value.getFightCoin() > 0) {
				// in sent store or buy man
				_subPeopleCount++;
			}
		}
		txtPeopleCount.SetText(string.Format("{0}/{1}", (_allPeopleCount - _subPeopleCount), _allPeopleCount));
	}



	public void InitStorageBox ()
	{
		UpdateStorageBox();
	}
	public void UpdateStorageBox (bool _anim = false)
	{
		storageBox.UpdateStorageBox(_anim);
	}



	public void InitSubInforeBox ()
	{
		UpdateSubInforBox();
	}
	public void UpdateSubInforBox (bool _anim = false)
	{
		subInforBox.UpdateSubValue(_anim);
	}



	public void InitCoinDiamondBar ()
	{
		// The button text template is filled with the coin amount a watched video grants.
		txtFreeCoin.SetText(string.Format(GameText.getInstance().GetButton(10), GameData_Default.GetWatchVideoCoin()));
		txtCoinTitle.SetText(GameText.getInstance().GetOther(14));
		txtDiamondTitle.SetText(GameText.getInstance().GetOther(13));
	}

	/// <summary>
	/// The tail, free-coin and test buttons are detached while the entries are made, then
	/// reparented; SetParent adds each as the last child, so they end up after the new entries in
	/// that order.
	/// </summary>
	public void InitSellCoinList ()
	{
		if (sellCoinBoxs != null) {
			for (int i = 0; i < sellCoinBoxs.Count; i++) {
				Destroy(sellCoinBoxs[i].gameObject);
			}
		}
		sellCoinBoxs = new List<BuyCoinButtonObj>();

		// One button is made per row of the SellCoin table, and each is named by its row index.
		int sellCoinLength = GameData_CoinDiamond.SellCoin.GetLength(0);
		tranCoinListTail.SetParent(null);
		btnFreeCoin.transform.SetParent(null);
		btnTestGooglePlay.transform.SetParent(null);
		for (int i = 0; i < sellCoinLength; i++) {
			GameObject _obj = (Instantiate(buttonObject, Vector3.zero, Quaternion.identity) as GameObject);
			_obj.name = string.Format("{0}", i);
			_obj.transform.SetParent(tranCoinList);
			_obj.transform.localPosition = Vector3.zero;
			_obj.transform.localEulerAngles = Vector3.zero;
			_obj.transform.localScale = Vector3.one;
			_obj.gameObject.SetActive(true);

			BuyCoinButtonObj _btnObj = _obj.GetComponent<BuyCoinButtonObj>();
			// The row index is passed as the order ID that ClickBuyCoinButton later adds to Coin1.
			_btnObj.Init(i, ResourceType.Coins,
				GameData_CoinDiamond.GetSellCoinValue(i, GameData_CoinDiamond.SellCoinEnum.Count),
				GameData_CoinDiamond.GetSellCoinValue_String(i, GameData_CoinDiamond.SellCoinEnum.Dollar));
			sellCoinBoxs.Add(_btnObj);
		}
		btnFreeCoin.transform.SetParent(tranCoinList);
		btnTestGooglePlay.transform.SetParent(tranCoinList);
		tranCoinListTail.SetParent(tranCoinList);
	}

	/// <summary>
	/// Same rebuild as InitSellCoinList for diamonds; afterwards the free-gem button and then the
	/// tail follow the entries.
	/// </summary>
	public void InitSellDiamondList ()
	{
		if (sellDiamondBoxs != null) {
			for (int i = 0; i < sellDiamondBoxs.Count; i++) {
				Destroy(sellDiamondBoxs[i].gameObject);
			}
		}
		sellDiamondBoxs = new List<BuyCoinButtonObj>();

		btnFreeGem.transform.SetParent(null);

		int sellDiamondLength = GameData_CoinDiamond.SellDiamond.GetLength(0);
		tranDiamondListTail.SetParent(null);
		for (int i = 0; i < sellDiamondLength; i++) {
			GameObject _obj = (Instantiate(buttonObject, Vector3.zero, Quaternion.identity) as GameObject);
			_obj.name = string.Format("{0}", i);
			_obj.transform.SetParent(tranDiamondList);
			_obj.transform.localPosition = Vector3.zero;
			_obj.transform.localEulerAngles = Vector3.zero;
			_obj.transform.localScale = Vector3.one;
			_obj.gameObject.SetActive(true);

			BuyCoinButtonObj _btnObj = _obj.GetComponent<BuyCoinButtonObj>();
			_btnObj.Init(i, ResourceType.Gems,
				GameData_CoinDiamond.GetSellDiamondValue(i, GameData_CoinDiamond.SellDiamondEnum.Count),
				GameData_CoinDiamond.GetSellDiamondValue_String(i, GameData_CoinDiamond.SellDiamondEnum.Dollar));
			sellDiamondBoxs.Add(_btnObj);
		}
		btnFreeGem.transform.SetParent(tranDiamondList);
		tranDiamondListTail.SetParent(tranDiamondList);
	}

	/// <summary>
	/// Showing hides the other main panels, refreshes the cooldown mask, rebuilds the entries and
	/// fades the bar in; the coin icon stays hidden while the list is open. The test button is only
	/// turned on for Android or the Windows editor, following GameConfig.debug.
	/// </summary>
	public void ShowSellCoinList (bool _show)
	{
		isShowCoinList = _show;
		if (_show) {
			MainGame2DUI.Instance().HoldFuncationBox();
			MainGame2DUI.Instance().HoldMainInforBox();
			MainGame2DUI.Instance().HoldMainBuildingBox();
			MainGame2DUI.Instance().HoldSelectStoreBox();
			MainGame2DUI.Instance().HoldMissionListBox();

			btnFreeCoin.gameObject.SetActive(true);
			SetFreeCoinBtn();
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
				btnTestGooglePlay.gameObject.SetActive(GameConfig.debug);
			}

			InitSellCoinList();
			PlayShowCoinBarAnim();
		} else {
			btnFreeCoin.gameObject.SetActive(false);
			btnTestGooglePlay.gameObject.SetActive(false);
		}

		imgBtnCoin.gameObject.SetActive(!_show);
		// When showing, this runs after the rebuild and turns on the new entries; when hiding, it
		// turns off the ones already there.
		for (int i = 0; i < sellCoinBoxs.Count; i++) {
			sellCoinBoxs[i].gameObject.SetActive(_show);
		}
	}

	public void ShowSellDiamondList (bool _show)
	{
		isShowDiamondList = _show;
		if (_show) {
			MainGame2DUI.Instance().HoldFuncationBox();
			MainGame2DUI.Instance().HoldMainInforBox();
			MainGame2DUI.Instance().HoldMainBuildingBox();
			MainGame2DUI.Instance().HoldSelectStoreBox();
			MainGame2DUI.Instance().HoldMissionListBox();

			btnFreeGem.gameObject.SetActive(true);
			SetFreeGemBtn();
			InitSellDiamondList();
			PlayShowGoldBarAnim();
		} else {
			btnFreeGem.gameObject.SetActive(false);
		}

		imgBtnDiamond.gameObject.SetActive(!_show);
		for (int i = 0; i < sellDiamondBoxs.Count; i++) {
			sellDiamondBoxs[i].gameObject.SetActive(_show);
		}
	}

	public void HoldCoinGoldBar ()
	{
		ShowSellCoinList(false);
		ShowSellDiamondList(false);
		ShowBGButton(false);
	}

	/// <summary>
	/// Unlike HoldCoinGoldBar, this only closes the lists when one of them is open.
	/// </summary>
	public void CallHoldCoinGoldBar ()
	{
		if (IsShowCoinGoldBar()) {

			ShowSellCoinList(false);
			ShowSellDiamondList(false);
			ShowBGButton(false);

		}
	}

	public void ShowBGButton (bool _show)
	{
	}

	/// <summary>
	/// Order: start the cooldown, add the coins, save, then refresh the button so its mask shows
	/// the new wait.
	/// </summary>
	public void GetFreeCoin ()
	{
		// 計算任務牆時間
		StaticHelper.SetFreeCoinTime();

		// 增加金額
		StaticHelper.addUserProfileValue_Coin(GameData_Default.GetWatchVideoCoin());

		// 儲存
		StaticHelper.SaveUserProfile_Locally(true);

		SetFreeCoinBtn();
	}
	/// <summary>
	/// With seconds left, a mask covers the button and shows a label plus the time as hours and
	/// minutes; at 0 or below the mask is hidden. In this class it is only refreshed by Init, by
	/// opening the list and after a grant.
	/// </summary>
	public void SetFreeCoinBtn ()
	{
		long _freeTime = StaticHelper.GetFreeCoinTime_Sec();
		if (_freeTime > 0) {
			btnFreeCoin_Mask.gameObject.SetActive(true);
			btnFreeCoin_txt.text = GameText.getInstance()
				.langMap[201023] + ":" + MelsatixUtils.secondToHrMin(_freeTime);
		} else {
			btnFreeCoin_Mask.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same order as GetFreeCoin, but it grants the fixed FREE_GEM_COUNT gems.
	/// </summary>
	public void GetFreeGem ()
	{
		// 計算任務牆時間
		StaticHelper.SetFreeGemTime();

		// 增加金額
		StaticHelper.addUserProfileValue_Gem(GameData_Default.FREE_GEM_COUNT);

		// 儲存
		StaticHelper.SaveUserProfile_Locally(true);

		SetFreeGemBtn();
	}
	public void SetFreeGemBtn ()
	{
		long _freeTime = StaticHelper.GetFreeGemTime_Sec();
		if (_freeTime > 0) {
			btnFreeGem_Mask.gameObject.SetActive(true);
			btnFreeGem_txt.text = GameText.getInstance()
				.langMap[201023] + ":" + MelsatixUtils.secondToHrMin(_freeTime);
		} else {
			btnFreeGem_Mask.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Running tweens on the box are cancelled and its scale reset, then three 0.05 s steps go 0.9
	/// → 1.1 → 1 (0.15 s in all); the last callback pins the scale to exactly 1.
	/// </summary>
	[ContextMenu("PlayAnim")]
	public void PlayAnim() 
	{
		LeanTween.pause(tranActorBox.gameObject);
		LeanTween.cancel(tranActorBox.gameObject);
		tranActorBox.localScale = Vector3.one;
		LeanTween.scale(tranActorBox.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.05f)
			.setOnComplete(() => {
				LeanTween.scale(tranActorBox.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.05f)
					.setOnComplete(() => {
						LeanTween.scale(tranActorBox.gameObject, new Vector3(1, 1, 1), 0.05f)
							.setOnComplete(() => {
								tranActorBox.localScale = new Vector3(1, 1, 1);
							});
					});
			});
	}


	/// <summary>
	/// Opening fade: the alpha jumps to 0.8 and rises to 1 over 0.2 s through SetCoinBarAlpha, then
	/// is pinned to 1.
	/// </summary>
	public void PlayShowCoinBarAnim() 
	{
		LeanTween.pause(canvasCoinBar.gameObject);
		LeanTween.cancel(canvasCoinBar.gameObject);
		canvasCoinBar.alpha = 0.8f;
		LeanTween.value(canvasCoinBar.gameObject, SetCoinBarAlpha, canvasCoinBar.alpha, 1, 0.2f)
			.setOnComplete(() => {
				canvasCoinBar.alpha = 1;
			});
	}

	public void PlayShowGoldBarAnim() 
	{
		LeanTween.pause(canvasGoldBar.gameObject);
		LeanTween.cancel(canvasGoldBar.gameObject);
		canvasGoldBar.alpha = 0.8f;
		LeanTween.value(canvasGoldBar.gameObject, SetGoldBarAlpha, canvasGoldBar.alpha, 1, 0.2f)
			.setOnComplete(() => {
				canvasGoldBar.alpha = 1;
			});
	}


	public bool IsShowedCoinList ()
	{
		return isShowCoinList;
	}
	public bool IsShowedDiamondList ()
	{
		return isShowDiamondList;
	}
	public bool IsShowCoinGoldBar ()
	{
		return IsShowedCoinList() || IsShowedDiamondList();
	}

	public Transform GetCenterPoint ()
	{
		return tranCenterPoint;
	}
	public Transform GetExpTailPoint ()
	{
		return tranExpTailPoint;
	}
	/// <summary>
	/// Converts the int through StaticHelper.GetResourceType, then uses the enum overload.
	/// </summary>
	public Transform GetCenterPoint (int _resType)
	{
		return GetCenterPoint((ResourceType)StaticHelper.GetResourceType(_resType));
	}
	/// <summary>
	/// Picks the UI spot a resource of this type targets: items go to storage, Civil and Defence to
	/// the sub box, Star and IslandExp to the exp tail, and any other type to the actor center.
	/// </summary>
	public Transform GetCenterPoint (ResourceType _resType)
	{
		switch (_resType) {
		case ResourceType.Item:
			// bag
			return storageBox.GetCenterPoint();
		case ResourceType.Civil:
			return subInforBox.GetCivilCenterPoint();
		case ResourceType.Defence:
			return subInforBox.GetDefCenterPoint();
		case ResourceType.Star:
		case ResourceType.IslandExp:
			// exp bar
			return GetExpTailPoint();
		default:
			// actor
			return GetCenterPoint();
		}
	}

	public StorageInforBox2DUI GetStorageInforBox ()
	{
		return storageBox;
	}

	/// <summary>
	/// Per-frame setter that LeanTween.value calls during the coin bar fade.
	/// </summary>
	public void SetCoinBarAlpha (float alpha)
	{
		canvasCoinBar.alpha = alpha;
	}

	public void SetGoldBarAlpha (float alpha)
	{
		canvasGoldBar.alpha = alpha;
	}
}
