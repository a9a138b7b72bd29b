/*
 * Flies a burst of reward icons between a source and a counter and credits the reward. Each public
 * Edmit_ method picks a source and a Target slot, either a resource type or a caller's number, and
 * calls Edmit_CurveFly. The world-space variants first map the 3D object onto the canvas through
 * Marker. Edmit_CurveFly adds the whole value to the user profile at once, plays the pick particle
 * at the source and animates pooled icons along randomized curves. Each landing bounces the target
 * and, 0.5 s later, broadcasts the coin or gem total to GameStartUpManager's resource listeners,
 * such as the coin and diamond managers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;

public class IconEmitter : MonoBehaviour 
{
	/// <summary>
	/// Indexed by the resource number, either a cast ResourceType or a raw slot such as 3. Each
	/// entry is the counter a flight ends at unless an explicit target object is passed.
	/// </summary>
	public GameObject[] Target;
	public GameObject[] TargetIcon;
	public GameObject Icon_pf;
	public Transform PfParent;
	/// <summary>
	/// Reused canvas anchor: world-space sources are placed here first so the flight can start from
	/// a RectTransform.
	/// </summary>
	public RectTransform Marker;
	public ParticleSystem PICK_PE;
	Camera MainCamera;
	private static IconEmitter instance;
	bool isRand = true;
	/// <summary>
	/// Counts every icon ever emitted; modulo DEFAULT_LIMIT it picks the pool slot, so ItemList
	/// never holds more than 40 objects.
	/// </summary>
	int pointer;
    int DEFAULT_LIMIT = 40;
	List<GameObject> ItemList = new List<GameObject>();


	public static IconEmitter GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Each Awake overwrites the instance, so the last IconEmitter to wake is the one GetInstance
	/// returns.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		MainCamera = Camera.main;
	}

	public void Edmit_Star(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		// Maps the screen point to a 750x1334 canvas centred on the origin, so the left edge
		// becomes -375 and the right edge 375. For example, x=540 on a 1080-wide screen gives
		// 0.5*750-375 = 0.
		Vector3 rootPos = MainCamera.WorldToScreenPoint(theObject.transform.position);
		float _x = (rootPos.x / Screen.width) * 750 - 375;
		float _y = (rootPos.y / Screen.height) * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3(_x,_y,0);

		Edmit_CurveFly(Marker, val, numberOfStar, (int)ResourceType.Star, duration, delayFactor, countPunch);
	}

	/// <summary>
	/// The 2D variants take an object already on the canvas and skip the screen conversion.
	/// </summary>
	public void Edmit_Star_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(), val, numberOfStar, (int)ResourceType.Star, duration, delayFactor, countPunch);
	}

	public void Edmit_Star_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject, val, numberOfStar, (int)ResourceType.Star, duration, delayFactor, countPunch);
	}

	/// <summary>
	/// Flies from A to B's own position instead of to a Target slot, still crediting stars.
	/// </summary>
	public void Edmit_Star_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfStar,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(FromAPos.gameObject, val, numberOfStar, ToBPos.gameObject, (int)ResourceType.Star, duration, delayFactor, countPunch);
	}

	public void Edmit_Coin(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Vector3 rootPos = MainCamera.WorldToScreenPoint(theObject.transform.position);
		float _x = (rootPos.x / Screen.width) * 750 - 375;
		float _y = (rootPos.y / Screen.height) * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3(_x,_y,0);

		Edmit_CurveFly(Marker, val, numberOfCoin, (int)ResourceType.Coins, duration, delayFactor, countPunch);
	}

	public void Edmit_Coin_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(), val, numberOfCoin, (int)ResourceType.Coins, duration, delayFactor, countPunch);
	}

	public void Edmit_Coin_2D(RectTransform theObject,ObscuredDouble val, ObscuredInt numberOfCoin,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject, val, numberOfCoin, (int)ResourceType.Coins, duration, delayFactor, countPunch);
	}

	/// <summary>
	/// Reverses the flight: icons leave the coin counter in Target and land on theObject. The value
	/// is still added to the profile coins. delayFactor is ignored and 0 is passed, so all icons
	/// launch together.
	/// </summary>
	public void Edmit_Coin_ToObj(GameObject theObject,ObscuredDouble val, ObscuredInt numberOfCoin,float duration =0.4f ,float delayFactor = 0, bool countPunch = false)
	{
		GameObject target = Target[(int)ResourceType.Coins];
		Edmit_CurveFly(target, val, numberOfCoin, theObject, (int)ResourceType.Coins, duration, 0, countPunch);
	}

	public void Edmit_Diamond(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfDiamond,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Vector3 rootPos = MainCamera.WorldToScreenPoint(fromeTheObject.transform.position);
		float _x = (rootPos.x / Screen.width) * 750 - 375;
		float _y = (rootPos.y / Screen.height) * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3(_x,_y,0);
        Edmit_CurveFly(Marker, val, numberOfDiamond, (int)ResourceType.Gems, duration, delayFactor, countPunch);

        // Only this world-space diamond entry plays the collect sound; the 2D diamond variants do
        // not.
        SoundFXManager.GetInstance().PlayCollectDiamond();
    }

    public void Edmit_Diamond_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfDiamond,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(), val, numberOfDiamond, (int)ResourceType.Gems, duration, delayFactor, countPunch);
	}

	public void Edmit_Diamond_2D(RectTransform theObject,ObscuredDouble val, ObscuredInt numberOfDiamond,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject, val, numberOfDiamond, (int)ResourceType.Gems, duration, delayFactor, countPunch);
	}

	public void Edmit_FdPoint(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Vector3 rootPos = MainCamera.WorldToScreenPoint(fromeTheObject.transform.position);
		float _x = (rootPos.x / Screen.width) * 750 - 375;
		float _y = (rootPos.y / Screen.height) * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3(_x,_y,0);
		Edmit_CurveFly(Marker, val, numberOfFriendPt, 3, duration, delayFactor, countPunch);
	}

	public void Edmit_FdPoint_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject, val, numberOfFriendPt, 3, duration, delayFactor, countPunch);
	}

	public void Edmit_FdPoint_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(FromAPos.gameObject, val, numberOfFriendPt, ToBPos.gameObject, 3, duration, delayFactor, countPunch);
	}

	/// <summary>
	/// statusNum serves both as the Target index and as the sprite choice for every icon.
	/// </summary>
	public void Edmit_Status(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus, int statusNum, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Vector3 rootPos = MainCamera.WorldToScreenPoint(theObject.transform.position);
		float _x = (rootPos.x / Screen.width) * 750 - 375;
		float _y = (rootPos.y / Screen.height) * 1334 - 667;
		Marker.anchoredPosition3D = new Vector3(_x,_y,0);
		Edmit_CurveFly(Marker, val, numberOfStatus, statusNum, duration, delayFactor, countPunch);
	}

	public void Edmit_Status_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus,int statusNum ,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject.GetComponent<RectTransform>(), val, numberOfStatus, statusNum,duration , delayFactor, countPunch);
	}

	public void Edmit_Status_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStatus, int statusNum, float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(theObject, val, numberOfStatus, statusNum, duration, delayFactor, countPunch);
	}

	/// <summary>
	/// Target[targetNumber] is read before the call, so an index outside the array throws before
	/// anything is credited.
	/// </summary>
	void Edmit_CurveFly(RectTransform pos, ObscuredDouble val, ObscuredInt numberOfObj, int targetNumber,float duration =0.4f , float delayFactor = 1, bool countPunch = false)
	{
		Edmit_CurveFly(pos.gameObject, val, numberOfObj, Target[targetNumber], targetNumber, duration, delayFactor, countPunch);
	}

	void Edmit_CurveFly(GameObject fromObj, ObscuredDouble val, ObscuredInt numberOfObj, GameObject targetObj,int targetNumber,float duration =0.4f ,float delayFactor = 1, bool countPunch = false)
	{
		// The full value is credited before any icon moves, so the profile is already current
		// while icons fly. Numbers matching none of the three cases credit nothing here.
		switch((ResourceType)targetNumber)
		{
		case ResourceType.Coins:
			StaticHelper.addUserProfileValue_Coin(val, false);
			break;

		case ResourceType.Gems:
			StaticHelper.addUserProfileValue_Gem(val, false);
			break;

		case ResourceType.Star:
			StaticHelper.addUserProfileValue_Exp(val, false);
			break;
		}

		// Stop then Play restarts the pick effect from its start even if it is still playing. The
		// delayed call hides it again after 1 s.
		PICK_PE.transform.position = fromObj.transform.position;
		PICK_PE.gameObject.SetActive(true);
		PICK_PE.Stop();
		PICK_PE.Play();
		StaticHelper.DispatchAfter(this,()=>
			{
				PICK_PE.Stop();
				PICK_PE.gameObject.SetActive(false);
			}, 1f);

		// A count of 0 or less runs no iterations, so the divisions below never see it.
		for(int i = 0; i < (int)numberOfObj; i++)
		{
			GameObject _go;
			// Pool lookup: pointer values 0..39 each append a new icon, because Count then equals
			// the slot. Pointer 40 wraps to slot 0 and reuses it, so more than 40 icons in flight
			// share objects.
			int rounding = pointer % DEFAULT_LIMIT;
			if(ItemList.Count < rounding + 1)
			{
				_go = Instantiate<GameObject>(Icon_pf);
				_go.transform.parent = PfParent;
				_go.transform.localScale= Vector3.one;

				ItemList.Add(_go);
			}
			else
			{
				_go = ItemList[rounding];

			}
			// Each icon shows an equal share truncated to int; for example, val 100 over 3 icons
			// shows 33 on each.
			if(!countPunch) _go.GetComponentInChildren<Text>().text = "" + (int)((double)val/(int)numberOfObj);
			else _go.GetComponentInChildren<SelfCountingLabel_Text>().AssignValueFromZero((double)val/(int)numberOfObj, true, true);
			_go.GetComponent<SpriteChooser>().ChangeSprite(targetNumber);
			_go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,3000,0);

			_go.SetActive(true);

			// Each icon first spreads to a random offset of -0.7 to 0.8 world units on x and y
			// around the source.
			Vector3 startPosition = fromObj.transform.position + new Vector3(UnityEngine.Random.Range(-0.7f, 0.8f), UnityEngine.Random.Range(-0.7f, 0.8f), 0);
			Vector3 firstOne = startPosition + new Vector3(0,0,0);
			Vector3 secondOne = targetObj.transform.position;

			float fsdeltaX = 2;
			float fsdeltaY = 7;
			float sddeltaX = 4;
			float sddeltaY = 8;

			if(isRand == true)
			{
				// Control points sit at tenths of the start-to-target distance on each axis. On x,
				// the first is a random -10..9 tenths and the second shifts it by -2..2 more; on y
				// they sit at 2 and 8 tenths. For example, start (0,0), target (10,20), fsdeltaX
				// -5 and sddeltaX -4 give (-5,4) and (-4,16).
				fsdeltaX = UnityEngine.Random.Range(-10, 10);
				fsdeltaY =  2;
				sddeltaX =  fsdeltaX + UnityEngine.Random.Range(-2, 3);
				sddeltaY = 8;
			}

			Vector3 first = new Vector3(firstOne.x + ((secondOne.x - firstOne.x)/10) * fsdeltaX, firstOne.y + ((secondOne.y - firstOne.y)/10) * fsdeltaY,firstOne.z);
			Vector3 second = new Vector3(firstOne.x + ((secondOne.x - firstOne.x)/10) * sddeltaX, firstOne.y + ((secondOne.y - firstOne.y)/10) * sddeltaY,firstOne.z);
			Vector3 targetPos = targetObj.transform.position;
			Vector3[] path = { startPosition, first, second, targetPos };
			Vector3 scale = targetObj.transform.localScale;
			// The icon starts exactly on the source; the first tween then carries it out to its
			// jittered startPosition.
			_go.transform.position = fromObj.transform.position + new Vector3(0,0,0);

			ResourceType toUpgrade = (ResourceType)targetNumber;
			// The flight has two stages. First comes a 0.3 s spread staggered by 0.1*i*delayFactor
			// s; with factor 1, icons 0..4 start at 0, 0.1, ..., 0.4 s. The curve along path then
			// follows after a further 0.3*delayFactor s.
			LeanTween.move(_go, startPosition, 0.3f).setDelay(0.1f*i * delayFactor).setEase(LeanTweenType.easeOutQuad).setOnComplete(()=>
				{
					LeanTween.move (_go, path, duration).setDelay(0.3f * delayFactor).setEase(LeanTweenType.easeInQuad).setOnComplete(()=>
						{
							// On landing the icon is hidden so its pool slot can be reused. The
							// target bounces from 1.1 back to exactly 1 unless it is already
							// tweening, so simultaneous landings give one bounce at a time.
							_go.SetActive(false);
							if(!LeanTween.isTweening(targetObj.gameObject))
							{
								targetObj.transform.localScale = Vector3.one;
								targetObj_To_Scale = new Vector3(1.1f, 1.1f, 1.1f);
								LeanTween.scale(targetObj.gameObject, Vector3.one, 0.3f).setFrom(targetObj_To_Scale);
							}
							if(targetNumber==(int)ResourceType.Coins)
							{
								SoundFXManager.GetInstance().PlayCountCashSound();
							}

							// Every landing icon schedules a broadcast of the profile's current
							// total. Because the value was credited up front, the first broadcast
							// already carries the full amount and later ones repeat it. Star and
							// any other slot broadcast nothing.
							LeanTween.delayedCall(0.5f, ()=>
								{
									switch(toUpgrade)
									{
									case ResourceType.Coins:
										GameStartUpManager.GetInstance().UpdateResourceListeners(toUpgrade, StaticHelper.GetUserProfile().getUserCoins());
										break;
									case ResourceType.Gems:
										GameStartUpManager.GetInstance().UpdateResourceListeners(toUpgrade, StaticHelper.GetUserProfile().getUserDiamond());
										break;
									case ResourceType.Star:
										break;
									}
								});
						}).setOrientToPath(false);
				});
			pointer ++;
		}
	}

	/// <summary>
	/// Reset to 1.1 just before each landing bounce, so the bounce always starts from 1.1.
	/// </summary>
	Vector3 targetObj_To_Scale = new Vector3(1.1f, 1.1f, 1.1f);

}
