/*
 * Shows storage use as a percentage and colours the bar by how full it is. RefreshInventory
 * reloads the item count and capacity from StaticHelper and redraws. AddFill redraws as if extra
 * items were added, without storing them.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;

namespace AssemblyCSharp
{
	public class InventoryBarManager : MonoBehaviour 
	{
		public Button plusButton;
		public RectTransform barTransform;
		public TextMeshProUGUI currentRatioText;
		float maxLenght;

		//Color scheme
		Color color1 = new Color(178f/255f,1f,2f/255f,174f/255f );
		Color color2 = new Color(252f/255f,1f,2f/255f,174f/255f);
		Color color3 = new Color(1f,122f/255f,2f/255f,174f/255f);
		Color color4 = new Color(1f,28f/255f,2f/255f,174f/255f);

		ObscuredDouble currentFilled = 0;
		ObscuredDouble currentCap = 0;

		ObscuredDouble currentRatio = 0;
		public void AddFill(ObscuredDouble numberOfFill)
		{
			// For example, 30 items in 40 slots plus 0 gives 75. That falls in the 70 to under 85
			// band and picks color3; below 50 gives color1, below 70 color2, and 85 or more
			// color4.
			currentRatio = (currentFilled + numberOfFill)/(currentCap)*100;

			currentRatioText.text = FormatUtils.FormatNoDecimal(currentRatio) + "%";

			if(currentRatio < 50)
			{
				barTransform.GetComponent<Image>().color = color1;
			}
			else if(currentRatio < 70)
			{
				barTransform.GetComponent<Image>().color = color2;
			}
			else if(currentRatio < 85)
			{
				barTransform.GetComponent<Image>().color = color3;
			}
			else
			{
				barTransform.GetComponent<Image>().color = color4;
			}
		}

		public void RefreshInventory()
		{
			currentFilled = StaticHelper.GetALLItemCount();
			currentCap = StaticHelper.GetStorageSize();
			AddFill(0);
		}
	}
}
