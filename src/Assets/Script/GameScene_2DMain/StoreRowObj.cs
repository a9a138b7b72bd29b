/*
 * Sell removes one unit of the row's resource. Only if that succeeds does it play the pickup
 * sound, pass the item's sell-coin value to the resource emitter, save the profile and refresh
 * every store row count. The coin value comes from the item table, through the item id of the
 * resource type.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

// One stored resource: icon, name, count; an item row can sell one item for its coins.
public class StoreRowObj : MonoBehaviour {

	[Header("UI")]
	public Image imgIcon;
	public MainFont txtName;
	public MainFont txtCount;
	public Button btnSell;
	public MainFont txtSellCoin;

	[Header("State")]
	public int resType = -1;

	public void ButtonClick(Button _btn) {
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnSell) {
			Sell();
		}
	}

	public void Init(int _resType, long _count, bool _canSell) {
		resType = _resType;

		imgIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);
		txtName.SetText(StaticHelper.GetResTypeName(_resType));
		txtCount.SetText(FormatUtils.FormatLongCostNoSign(_count));

		// The button is hidden when the player holds none, so a row never offers a sale at 0. The
		// price text is still set for every sellable row.
		btnSell.gameObject.SetActive(_canSell && _count > 0);
		if(_canSell) {
			txtSellCoin.SetText(string.Format("+{0}", GetSellCoin()));
		}
	}

	private bool Sell() {
		if(!StaticHelper.UseResourceType(resType, 1)) {
			return false;
		}

		SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes);
		// The only coin handling here is this emitter call, with the item's sell value as its
		// count.
		MainGame2DUI.Instance().PlayResourceTypeEmitter((int)ResourceType.Coins, GetSellCoin(), transform, null, true);
		StaticHelper.SaveUserProfile_Locally();
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
		return true;
	}

	private int GetSellCoin() {
		return GameData_Item.GetItemValue(StaticHelper.GetResourceType_ItemID(resType), GameData_Item.ItemDataEnum.SellCoin);
	}
}
