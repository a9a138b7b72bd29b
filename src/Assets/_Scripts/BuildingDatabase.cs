/*
 * Builds a fixed, in-code catalogue of 40 decoration items and hands it out through one shared
 * instance. A caller gets the instance from getInstance, calls initDatabase once, and receives
 * control back through the supplied callback after every entry is in the map. After that,
 * GetDecoMap returns the same dictionary that initItemList filled. Every numeric field is wrapped
 * in the anti-cheat library's obscured int and double types before being stored on the item.
 * Before initDatabase runs, the map exists but is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the decoration catalogue in memory. Its only state is the callback from the last
/// initDatabase call and the dictionary that initItemList fills.
/// </summary>
public class BuildingDatabase
{
	/// <summary>
	/// Signature of the notification that initItemList invokes once loading has finished. It takes
	/// no arguments, so the receiver must read the results through GetDecoMap.
	/// </summary>
	public delegate void DispatchCallback ();
	
	/// <summary>
	/// Set by initDatabase and invoked at the end of initItemList. It is kept in a field rather
	/// than passed down, so initItemList relies on initDatabase having stored it first.
	/// </summary>
	private DispatchCallback callBack;

	/// <summary>
	/// Leaves all setup to the field initializers. The dictionary starts empty, and nothing is
	/// loaded until initDatabase is called.
	/// </summary>
	public BuildingDatabase ()
	{
		// do nothing
	}
	/// <summary>
	/// The shared instance that getInstance returns. It is created by the static field initializer,
	/// so it exists before any caller can reach it through getInstance.
	/// </summary>
	static BuildingDatabase instance = new BuildingDatabase ();

	/// <summary>
	/// Returns the same static object on every call, so all callers share one decorationMap and one
	/// stored callback.
	/// </summary>
	public static BuildingDatabase getInstance ()
	{
		return instance;
	}

	/// <summary>
	/// Maps an integer key to its catalogue item. initItemList uses each item's own id as its key,
	/// so keys 1 through 40 match the ids set on the items.
	/// </summary>
	private  Dictionary<int, DataObject.GameItem> decorationMap = new Dictionary<int, DataObject.GameItem> ();

	/// <summary>
	/// Returns the live dictionary itself rather than a copy, so any Add, Remove or change a caller
	/// makes is seen by every other user of the shared instance. It is empty if initDatabase has
	/// not yet run.
	/// </summary>
	public  Dictionary<int, DataObject.GameItem> GetDecoMap ()
	{
		return this.decorationMap;
	}

	
	/// <summary>
	/// Entry point for loading. It stores the callback and then fills the map synchronously, so the
	/// callback has already run by the time this method returns. Call it once per instance: a
	/// second call would reach Dictionary.Add with key 1 already present, which throws
	/// ArgumentException before any new callback runs.
	/// </summary>
	public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
	{
		// Must come before initItemList, which reads this field at its end rather than taking the
		// callback as an argument.
		callBack = _callBack;
		// Runs the whole catalogue build on the caller's thread; there is no asynchronous step
		// between storing the callback and invoking it.
		this.initItemList ();
	}
	/// <summary>
	/// Creates each item, sets the same nine fields in the same order, and adds it under a key
	/// equal to its id. All 40 entries have unlock level 1. Items 1 to 29 have tab 1 and replace
	/// type 0, and items 30 to 40 have tab 2 with replace types 1 to 5. Ends by invoking the stored
	/// callback.
	/// </summary>
	private void initItemList()
	{
		// Reused for every entry, but each block assigns a new GameItem first. Each dictionary
		// value is therefore a separate object, and later blocks do not overwrite earlier ones.
		DataObject.GameItem tmpItem;

		// Items 1 to 4 are the only entries whose map id is not 1; they use map ids 2, 3, 4 and 5
		// in turn. Their sale prices rise as 10, 30, 50 and 100.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)1);
		tmpItem.setItemMapId ((ObscuredInt)2);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)4);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)10);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		// The key is written as a literal, separate from the setItemId argument. The two must be
		// kept equal by hand when an entry is added or renumbered, and a duplicate key throws
		// ArgumentException, stopping the load part-way.
		this.decorationMap.Add (1, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)2);
		tmpItem.setItemMapId ((ObscuredInt)3);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)4);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)30);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (2, tmpItem);

		// One of only two entries with a max purchase above 1; this one allows 12.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)3);
		tmpItem.setItemMapId ((ObscuredInt)4);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)4);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)50);
		tmpItem.setItemMaxPurchase ((ObscuredInt)12);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (3, tmpItem);

		// The only entry with an effect of 5; every other entry uses 1, apart from item 5.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)4);
		tmpItem.setItemMapId ((ObscuredInt)5);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)4);
		tmpItem.setItemEffect ((ObscuredDouble)5);
		tmpItem.setItemSalePrice ((ObscuredDouble)100);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (4, tmpItem);

		// The only entry with item type 10 and the only one with a negative effect, -1. It is also
		// the first with map id 1; every entry after it keeps map id 1.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)5);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)10);
		tmpItem.setItemEffect ((ObscuredDouble)(-1));
		tmpItem.setItemSalePrice ((ObscuredDouble)120);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (5, tmpItem);

		// The other entry with a max purchase above 1, set to 5. Its sale price is 130, the last
		// of the distinct prices; from item 7 onward every sale price is 200.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)6);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)4);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)130);
		tmpItem.setItemMaxPurchase ((ObscuredInt)5);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (6, tmpItem);

		// Items 7 through 29 are identical apart from their id and key: type 8, effect 1, price
		// 200, max purchase 1, tab 1 and replace type 0. Changing one of them means editing that
		// one block.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)7);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (7, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)8);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (8, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)9);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (9, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)10);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (10, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)11);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (11, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)12);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (12, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)13);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (13, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)14);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (14, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)15);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (15, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)16);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (16, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)17);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (17, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)18);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (18, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)19);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (19, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)20);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (20, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)21);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (21, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)22);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (22, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)23);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (23, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)24);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (24, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)25);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (25, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)26);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (26, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)27);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (27, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)28);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (28, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)29);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)1);
		tmpItem.setItemReplaceType ((ObscuredInt)0);
		tmpItem.setItemType ((ObscuredInt)8);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (29, tmpItem);

		// First entry with tab id 2. Items 30 and 31 pair replace type 1 with item type 5.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)30);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)1);
		tmpItem.setItemType ((ObscuredInt)5);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (30, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)31);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)1);
		tmpItem.setItemType ((ObscuredInt)5);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (31, tmpItem);

		// Items 32 and 33 share replace type 2 with item type 6.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)32);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)2);
		tmpItem.setItemType ((ObscuredInt)6);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (32, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)33);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)2);
		tmpItem.setItemType ((ObscuredInt)6);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (33, tmpItem);

		// The only entry with replace type 3, paired with item type 7.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)34);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)3);
		tmpItem.setItemType ((ObscuredInt)7);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (34, tmpItem);

		// Items 35 to 37 share replace type 4 with item type 1.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)35);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)4);
		tmpItem.setItemType ((ObscuredInt)1);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (35, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)36);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)4);
		tmpItem.setItemType ((ObscuredInt)1);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (36, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)37);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)4);
		tmpItem.setItemType ((ObscuredInt)1);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (37, tmpItem);

		// Items 38 to 40 use replace type 5 with item type 5. Item type 5 therefore appears under
		// two replace types, 1 for items 30 and 31 and 5 for these three.
		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)38);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)5);
		tmpItem.setItemType ((ObscuredInt)5);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (38, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)39);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)5);
		tmpItem.setItemType ((ObscuredInt)5);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (39, tmpItem);

		tmpItem = new DataObject.GameItem ();
		tmpItem.setItemId ((ObscuredInt)40);
		tmpItem.setItemMapId ((ObscuredInt)1);
		tmpItem.setItemTabId ((ObscuredInt)2);
		tmpItem.setItemReplaceType ((ObscuredInt)5);
		tmpItem.setItemType ((ObscuredInt)5);
		tmpItem.setItemEffect ((ObscuredDouble)1);
		tmpItem.setItemSalePrice ((ObscuredDouble)200);
		tmpItem.setItemMaxPurchase ((ObscuredInt)1);
		tmpItem.setItemUnlockLv ((ObscuredInt)1);
		this.decorationMap.Add (40, tmpItem);
		
		// Runs only after all 40 Add calls succeed, so the receiver can read a complete map
		// through GetDecoMap. If initDatabase was given null, invoking it throws
		// NullReferenceException here, after the map has already been filled.
		callBack ();
	}
}
