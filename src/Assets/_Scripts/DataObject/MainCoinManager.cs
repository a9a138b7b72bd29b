/*
 * Keeps a coin counter label in step with the user profile. Start registers it with
 * GameStartUpManager for start and resource updates. OnReady fills the label, and each Coins
 * broadcast makes UpdatCoin re-read the profile total. That call punches the coin icon when the
 * total rose and lets the label count to the new value.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class MainCoinManager : MonoBehaviour, IReadyListener, IResourceListener 
	{
		public ParticleSystem pickCoinEffect;

		public SelfCountingLabel coinLabel;
		public Image coinIcon;

		public RectTransform coinsPart;

		ObscuredDouble perSecondGenerateCoinValue = 0;

		bool perSecondGeneratedCoin = false;

		RectTransform iconRT;

		ObscuredFloat ovetTimeForGen = 0;

		public bool skipInstance;

		private static MainCoinManager instance;
		public static MainCoinManager GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			// Registering in Awake lets other components reach it through GetInstance from their
			// Start. A skipInstance copy never becomes the static instance.
			if(!skipInstance) instance = this;
		}

		public void OnReady(){
			UserProfile userData =StaticHelper.GetUserProfile();
			coinLabel.AssignValue (userData.getUserCoins());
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
				// A skipInstance copy fills its label right here as well as in OnReady.
				UserProfile userData =StaticHelper.GetUserProfile();
				coinLabel.AssignValue (userData.getUserCoins());
			}

			iconRT = coinIcon.GetComponent<RectTransform>();
		}

		public void UpdateResourcesLabel(ResourceType type, ObscuredDouble amount)
		{
			if(type == ResourceType.Coins) UpdatCoin();
		}

		public void UpdatCoin()
		{
			UserProfile userData = StaticHelper.GetUserProfile();
			if(userData == null) return;

			// GetCurrentTotal is the label's last assigned target, not the number on screen. The
			// icon punches only when the profile rose above that target and the icon has no
			// running tween. For example, 120 to 150 punches, while 150 to 150 does not.
			if((double)coinLabel.GetCurrentTotal() < (double)userData.getUserCoins() && !LeanTween.isTweening(coinIcon.gameObject))
			{
				LeanTween.scale(iconRT, new Vector3(0.4f,0.4f,0.4f), 0.3f).setEase(LeanTweenType.punch);
			}
			// needPunch false keeps the label from also punching, since the icon already got one.
			coinLabel.AssignValue(userData.getUserCoins(),false);
		}

	}
}
