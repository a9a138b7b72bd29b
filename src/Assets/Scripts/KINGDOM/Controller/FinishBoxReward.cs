/*
 * Shows one reward entry by writing the count as "x" plus the number and setting the icon to the
 * item's sprite through IconLoader.
 */
using UnityEngine;

using TMPro;


using UnityEngine.UI;
using I2.Loc;

using CodeStage.AntiCheat.ObscuredTypes;
using Esprit;
using UnityEngine.SceneManagement;

public class FinishBoxReward : MonoBehaviour
{
	public Text Amount;
	public Image Icon;

	public FinishBoxReward(){
	}

	public void Setup(Item.ItemType _itemType,int num)
	{
		this.Amount.text= "x"+num;
		this.Icon.sprite = IconLoader.GetItemIcon (_itemType);
	}
}
