/*
 * Shows a resource icon with either a plain count or an "own/need" figure, with the own part in a
 * color tag when it is short, and a lock mark with a grayed icon. Its static helpers build rows
 * from a prefab into a caller's list and destroy them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

// A resource icon with its count, or "own/need" when the own count is given (-1: none).
public class ResTypeAndValueRowObj : MonoBehaviour {

	/// <summary>
	/// This child is what both animations scale.
	/// </summary>
	public Transform tranChild;
	public Image imgIcon;
	public MainFont txtValue;
	public Transform tranLock;

	[Header("State")]
	public int resType = -1;
	public long count;
	/// <summary>
	/// A color name placed in a rich-text tag. A change shows from the next Init.
	/// </summary>
	private string lockFontColor = "red";

	public void Init(int _resType, long _count, long _ownCount = -1) {
		// The need is written through FormatCostNoSign here, while InitCount writes the raw
		// number.
		SetValue(_resType, _count, _ownCount, FormatUtils.FormatCostNoSign(_count));
	}

	public void InitCount(ResourceType _resType, long _count, long _ownCount = -1) {
		SetValue((int)_resType, _count, _ownCount, string.Format("{0}", _count));
	}

	private void SetValue(int _resType, long _count, long _ownCount, string _countText) {
		resType = _resType;
		count = _count;

		imgIcon.sprite = IconLoader.GetResourceTypeIcon(_resType);

		// A negative own count shows only the need. With own 3 and need 10, the own part is
		// colored: "<color=red>3</color>/10", formatted as its sign-free cost.
		if(_ownCount < 0) {
			txtValue.SetText(_countText);
		}else if(_ownCount < _count) {
			txtValue.SetText(string.Format("<color={0}>{1}</color>/{2}", lockFontColor, FormatUtils.FormatCostNoSign(_ownCount), _countText));
		}else {
			txtValue.SetText(string.Format("{0}/{1}", FormatUtils.FormatCostNoSign(_ownCount), _countText));
		}
	}

	public void SetLockFontColor(string _color) {
		lockFontColor = _color;
	}

	public void LockIcon(bool _lock) {
		tranLock.gameObject.SetActive(_lock);
		imgIcon.color = _lock ? Color.gray : Color.white;
	}

	public void PlayInitAnim() {
		// Running tweens are cancelled first, so repeated calls do not stack. The row then pops
		// from 0 to 1.1 and settles at 1 over 0.3 seconds.
		LeanTween.cancel(tranChild.gameObject);

		tranChild.localScale = Vector3.zero;
		LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() => {
			LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
		});
	}

	public void PlayAnim() {
		LeanTween.cancel(tranChild.gameObject);

		// Starts from 1, swells to 1.2 and returns over 0.2 seconds.
		tranChild.localScale = Vector3.one;
		LeanTween.scale(tranChild.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.1f).setOnComplete(() => {
			LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
		});
	}

	// A new row of _layer made from _rowObj, added to _rows (the boxes that list resources make theirs with it).
	public static ResTypeAndValueRowObj AddRow(GameObject _rowObj, Transform _layer, List<ResTypeAndValueRowObj> _rows, object _name) {
		GameObject obj = Instantiate(_rowObj, Vector3.zero, Quaternion.identity);
		obj.name = string.Format("{0}", _name);
		// SetParent keeps the world position, so the local position, turn and scale are reset
		// afterwards.
		obj.transform.SetParent(_layer);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		// The prefab must carry this component. Otherwise null is added to the list.
		ResTypeAndValueRowObj row = obj.GetComponent<ResTypeAndValueRowObj>();
		_rows.Add(row);
		return row;
	}

	// Destroys the rows; answers an empty list.
	public static List<ResTypeAndValueRowObj> CleanRows(List<ResTypeAndValueRowObj> _rows) {
		// Accepts a null list and skips entries that are already destroyed. Callers keep the
		// returned list in place of the old one.
		if(_rows != null) {
			for(int i = 0; i < _rows.Count; i++) {
				if(_rows[i] != null) Destroy(_rows[i].gameObject);
			}
		}
		return new List<ResTypeAndValueRowObj>();
	}
}
