/*
 * Lists what the player holds in storage: coin and gem rows from storageBoxObj, then one sellable
 * row per held item type from storageBoxObj_Item (every type if showAllItem is set). Item
 * quantities are summed into nowCount and shown against the storage size. The buy button spends
 * the configured currency for extra space and, on success, asks MainGame2DUI to refresh the store
 * counts. Show(true) rebuilds the rows and Show(false) destroys them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataObject;

public class ShowStorageBox2DUI : MonoBehaviour {

	public Transform tranSelf;

	[Header("UI")]
	public MainFont txtCount;
	public UnityEngine.UI.Button btnBuyStorage;
	public MainFont txtVal1;
	public MainFont txtVal2;

	[Header("ScrollView")]
	public UnityEngine.UI.ScrollRect scrollRect;
	public Transform tranContent;

	[Header("Setting")]
	public bool showAllItem;

	[Header("State")]
	public List<StoreRowObj> itemObjs;

	/// <summary>
	/// Sum of item quantities only; coins and gems are not counted.
	/// </summary>
	public long nowCount;
	public long maxCount = 100;

	[Header("ItemObj")]
	public GameObject storageBoxObj;
	public GameObject storageBoxObj_Item;

	#region Init
	private void Start () {}

	public void ButtonClick(UnityEngine.UI.Button _btn) {
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBuyStorage) {
			if(BuyStorage()) {
				SoundController.Instance().PlayButtonSound();
				MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);	
			}
		}
	}
	/// <summary>
	/// Labels show the purchase price and the space gained.
	/// </summary>
	public void Init () {
		txtVal1.SetText(string.Format("x{0}", GameData_Default.STARAGE_BUY_STORE_GEM_COUNT));
		txtVal2.SetText(string.Format("+{0}", GameData_Default.STARAGE_BUY_STORE_SPACE_COUNT));
	}
	
	public void Show (bool _show) {
		if(_show) {
			CreateStoreListObj(true, false);
		}else {
			CleanStoreList();
		}
	}
	#endregion

	#region ScrollView
	[ContextMenu("CreateStoreListObj")]
	private void CreateStoreListObj(bool _reSetScrollPoint = true, bool _needSlot = true) {
		CleanStoreList();

		CreateRowObj((int)ResourceType.Coins, (long)StaticHelper.GetResourceTypeCount((int)ResourceType.Coins), false);
		CreateRowObj((int)ResourceType.Gems, (long)StaticHelper.GetResourceTypeCount((int)ResourceType.Gems), false);
		
		// Item resource IDs are ResourceType.Item plus the enum position, so the third item type
		// is Item + 2.
		int itemCount = Enum.GetNames(typeof(Item.ItemType)).Length;
		
		nowCount = 0;

		List<ItemCountData> all = new List<ItemCountData>();

		for(int i = 0; i < itemCount; i++) {
			int resID = (int)ResourceType.Item + i;
			long storeCount = (long)StaticHelper.GetResourceTypeCount(resID);
			if(showAllItem || storeCount > 0) {
				CreateRowObj(resID, storeCount, true);

				ItemCountData item = new ItemCountData();
				item.Init(resID, storeCount);
				all.Add(item);
				
				nowCount += storeCount;
			}
		}	

		// Read after the rows are built, so the label shows the current size.
		maxCount = StaticHelper.GetStorageSize();
		
		txtCount.SetText(string.Format("{0} : {1}/{2}", GameText.getInstance().GetOther(16), nowCount, maxCount));
	}

	/// <summary>
	/// _canSell picks the prefab and is also passed to the row.
	/// </summary>
	public void CreateRowObj(int _resType, long _count, bool _canSell) {
		GameObject obj = null;

		if(_canSell) {
			obj = Instantiate(storageBoxObj_Item, Vector3.zero, Quaternion.identity);
		}else {
			obj = Instantiate(storageBoxObj, Vector3.zero, Quaternion.identity);
		}

		obj.name = string.Format("{0}", "_rowObj");
		obj.transform.SetParent(tranContent);

		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		StoreRowObj storeRowObj = obj.GetComponent<StoreRowObj>();
		storeRowObj.Init(_resType, _count, _canSell);
		
		itemObjs.Add(storeRowObj);
	}

	private void CleanStoreList() {
		if(itemObjs != null) {
			for(int i = 0; i < itemObjs.Count; i++) {
				if(itemObjs[i] != null) Destroy(itemObjs[i].gameObject);
			}
		}

		itemObjs = new List<StoreRowObj>();
	}
	#endregion

	#region StoreValue
	/// <summary>
	/// Rebuilds every row rather than updating counts in place.
	/// </summary>
	public void UpdateStoreCountValue(bool needSlot) {
		CreateStoreListObj(false, needSlot);
	}

	/// <summary>
	/// Spends GameData_Default.STARAGE_BUY_STORE_GEM_COUNT of the configured currency. On success
	/// it returns the result of adding the space; on failure it shows an error with that currency's
	/// icon. Star, or any other type, returns false, so the caller plays no sound and does no
	/// refresh.
	/// </summary>
	public bool BuyStorage() {
		int gemCount = GameData_Default.STARAGE_BUY_STORE_GEM_COUNT;
		switch(GameData_Default.STARAGE_BUY_STORE_TYPE) {
			case ResourceType.Coins:
				if(StaticHelper.UserProfileValue_UseCoin(gemCount)) {
					return StaticHelper.addUserProfileValue_Storage(GameData_Default.STARAGE_BUY_STORE_SPACE_COUNT);
				}else {
					ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
				}
			break;
			case ResourceType.Gems:
				if(StaticHelper.UserProfileValue_UseGem(gemCount)) {
					return StaticHelper.addUserProfileValue_Storage(GameData_Default.STARAGE_BUY_STORE_SPACE_COUNT);
				}else {
					ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
				}
			break;
			case ResourceType.Star:
			break;
		}

		return false;
	}

	public void ShowErrorBox(string _msg, Sprite _sprite = null) {
		MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite, null, null, null);
	}
	#endregion

	/// <summary>
	/// Uses activeSelf, so only this object's own flag is checked, not its parents'.
	/// </summary>
	public bool IsShow() {
		return tranSelf.gameObject.activeSelf;
	}
}
