/*
 * Shows a list of item rows for items just received. AddItem adds or updates rows, and Show opens
 * the box with a sound and a pop animation. Hiding the box, or calling Init, removes all rows, so
 * the next opening starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// View: the box that shows the items just got (one row per item, same items added together).
public class AdventureGetedItemBox2DUI : MonoBehaviour {

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranItemLayer;

    [Header("UI")]
    public Button btnGet;
    public MainFont txtGet;

    [Header("RowObj")]
    public GameObject rowObj;

    [Header("State")]
    public List<ResTypeAndValueRowObj> itemObjs;

    public void Init() {
        txtGet.SetText(GameText.getInstance().GetButton(16));
        CleanItem();
    }

    public void ButtonClick(Button _btn) {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnGet) {
            SoundController.Instance().PlayButtonSound();
            Show(false);
        }
    }

    public void AddItem(List<GetedItemData> _items, bool _anim) {
        for (int i = 0; i < _items.Count; i++) {
            int itemID = (int)_items[i].itemID;
            long count = (long)_items[i].count;

            // An item that already has a row keeps that row, and its shown count becomes the old
            // count plus the new one, e.g. 3 already shown plus 2 gives 5.
            ResTypeAndValueRowObj row = itemObjs.Find(x => x.resType == itemID);
            if (row == null) {
                row = ResTypeAndValueRowObj.AddRow(rowObj, tranItemLayer, itemObjs, itemID);
            } else {
                count += row.count;
            }

            row.Init(itemID, count);
            if (_anim) {
                row.PlayInitAnim();
            }
        }
    }

    public void Show(bool _show) {
        tranSelf.gameObject.SetActive(_show);
        if (_show) {
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes);
            PlayShowAnimation();
        } else {
            CleanItem();
        }
    }

    private void CleanItem() {
        // The list that CleanRows returns replaces itemObjs.
        itemObjs = ResTypeAndValueRowObj.CleanRows(itemObjs);
    }

    private void PlayShowAnimation() {
        // Running tweens are cancelled first so a quick reopen does not stack scales. The box then
        // grows from 0.9 to 1.05 in 0.2 s and settles to 1 in 0.1 s.
        LeanTween.cancel(tranChild.gameObject);

        tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.2f).setOnComplete(() => {
            LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
        });
    }
}
