/*
 * Holds a value, a Text to show it and an index, with no behaviour of its own.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class RollingStar2D : MonoBehaviour 
	{
		public ObscuredDouble diamondvalue;
		public Text addValue;
		public int index;
	}
}
