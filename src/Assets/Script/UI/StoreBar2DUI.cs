using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreBar2DUI : MonoBehaviour
{
    [Header("StoreBar")]
    public Button btnStore;
    public MainFont txtCount;
    public Image imgCountBar;

    [Header("SelectBox")]
    public Transform tranSelectBox;
    public Transform tranContent;
    public GameObject storeRowObj;
    public List<StoreRowObj> rowObjs;

    public void Init()
    {
        tranSelectBox.gameObject.SetActive(false);
        UpdateStoreCountValue();
    }

    public void ButtonClick(Button _btn)
    {
        // While the game manager reports a state, clicks are ignored before selection.
        if (GameManager.Instance().HadState()) { return; }

        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnStore)
        {
            SoundController.Instance().PlayButtonSound();
            // The store button toggles the select box.
            if (IsShowSelectBox())
            {
                CallHoldSelectBox();
            }
            else
            {
                ShowStorageBar();
            }
        }
    }

    public void ShowStorageBar()
    {
        MainGame2DUI.Instance().HoldALL();
        tranSelectBox.gameObject.SetActive(true);
        // Rows are rebuilt from current counts each time the box opens.
        CreateRowList();
    }

    public void CallHoldSelectBox()
    {
        if (IsShowSelectBox())
        {
            tranSelectBox.gameObject.SetActive(false);
            // Rows are destroyed on close, so none exist while the box is hidden.
            CleanRowList();
        }
    }

    public void UpdateStoreCountValue()
    {
        long nowCount = StaticHelper.GetALLItemCount();
        long maxCount = StaticHelper.GetStorageSize();
        txtCount.SetText(string.Format("{0}/{1}", nowCount, maxCount));
        // Max(1, ...) avoids dividing by a zero storage size, and Clamp01 caps an over-full store,
        // so 120/100 fills to 1.
        imgCountBar.fillAmount = Mathf.Clamp01(nowCount * 1f / Mathf.Max(1f, maxCount));

        // Rows are only rebuilt while the box is visible.
        if (IsShowSelectBox())
        {
            CreateRowList();
        }
    }

    private bool IsShowSelectBox()
    {
        return tranSelectBox.gameObject.activeSelf;
    }

    private void CreateRowList()
    {
        CleanRowList();

        // Each item-type enum name maps to resource ID ResourceType.Item plus its index, so the
        // enum order must match the resource IDs.
        int itemCount = Enum.GetNames(typeof(Item.ItemType)).Length;
        for (int i = 0; i < itemCount; i++)
        {
            int resID = (int)ResourceType.Item + i;
            long count = (long)StaticHelper.GetResourceTypeCount(resID);
            // Items with a zero or negative count get no row.
            if (count <= 0)
            {
                continue;
            }

            GameObject obj = Instantiate(storeRowObj, Vector3.zero, Quaternion.identity);
            obj.name = string.Format("{0}", resID);
            obj.transform.SetParent(tranContent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);

            StoreRowObj row = obj.GetComponent<StoreRowObj>();
            row.Init(resID, count, true);
            rowObjs.Add(row);
        }
    }

    private void CleanRowList()
    {
        if (rowObjs != null)
        {
            for (int i = 0; i < rowObjs.Count; i++)
            {
                // Entries already destroyed are skipped.
                if (rowObjs[i] != null) Destroy(rowObjs[i].gameObject);
            }
        }
        // The list is replaced rather than cleared, which also covers a null serialized list.
        rowObjs = new List<StoreRowObj>();
    }
}
