/*
 * Keeps the diamond counter label in step with the user profile, mirroring the coin manager. It
 * registers for start and resource updates and fills the label in OnReady. On each Gems broadcast
 * it re-reads the profile, punches the icon when the total rose and lets the label count to it.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class MainDiamondManager : MonoBehaviour, IReadyListener, IResourceListener 
	{
		public SelfCountingLabel diamondLabel;
		public Image diamondIcon;

		RectTransform iconRT;

		ObscuredFloat ovetTimeForGen = 0;

		public bool skipInstance;

		private static MainDiamondManager instance;
		public static MainDiamondManager GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			// A skipInstance copy never becomes the static instance; instead it fills its label
			// directly in Start.
			if(!skipInstance) instance = this;
		}

		public void OnReady(){
			UserProfile userData =StaticHelper.GetUserProfile();
			diamondLabel.AssignValue (userData.getUserDiamond());
		}

		void Start ()
		{
			GameStartUpManager.GetInstance().SubscribeStartGame(this);
			GameStartUpManager.GetInstance().SubscribeResourceUpdate(this);
			if(!skipInstance)
			{
				instance = this;
			}
			else
			{
				UserProfile userData =StaticHelper.GetUserProfile();
				diamondLabel.AssignValue (userData.getUserDiamond());
			}

			iconRT = diamondIcon.GetComponent<RectTransform>();
		}

		public void UpdateResourcesLabel(ResourceType type, ObscuredDouble amount)
		{
			if(type == ResourceType.Gems) UpdateDiamond();
		}

		public void UpdateDiamond()
		{
			UserProfile userData = StaticHelper.GetUserProfile();
			if(userData == null) return;

			if((double)diamondLabel.GetCurrentTotal() < (double)userData.getUserDiamond() && !LeanTween.isTweening(diamondIcon.gameObject))
			{
				LeanTween.scale(iconRT, new Vector3(0.4f,0.4f,0.4f), 0.3f).setEase(LeanTweenType.punch);
			}
			// This call keeps the label's own punch, so a rise can punch both the icon and the
			// label.
			diamondLabel.AssignValue (userData.getUserDiamond());
		}

	}
}
