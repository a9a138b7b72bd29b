/*
 * Wraps the Unity Ads rewarded video placement for the scene. Start registers the object as the
 * shared instance, and GetInstance returns it. The readiness checks ask Advertisement.IsReady
 * about the placement and cache the answer in isReady. ShowAds_Reward_Video stores a callback,
 * shows the ad with AdsCallBackHandler as its result handler, and marks isShowingAds until that
 * handler clears it.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SocialPlatforms.GameCenter;
using AssemblyCSharp;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    System.DateTime lastRewardAdTime;
    System.Action callback;

	private string Ads_Zone = "rewardedVideo";
    private string gameID = "";


    private bool isShowingAds = false;
    private bool isReady = true;

    private bool inited = false;

    private int minimumMinute = 1;

    private static AdsManager instance;

    
    void Awake() {
		
    }

	// Use this for initialization
	void Start () {
        lastRewardAdTime = System.DateTime.UtcNow;
        isReady = false;

        // The instance is set in Start, not Awake, so GetInstance returns null to anything that
        // calls it before this component's Start has run.
        instance = this;
	}

    public static AdsManager GetInstance()
    {
        return instance;
    }
	
	public bool isAdsReady_Hero()
	{
		
		isReady = Advertisement.IsReady(Ads_Zone);
		return isReady;
	}

    public bool isAdsReady()
   {
        isReady = true;
        isReady = Advertisement.IsReady(Ads_Zone);
           Debug.Log("isReady : " + isReady);

        return isReady;
   }

    
	[ContextMenu("ShowAds_Reward_Video")]
    public void ShowAds_Reward_Video() {
        ShowAds_Reward_Video(null);
    }
    /// <summary>
    /// The ad is shown only if the placement is ready. When it is not, the error is logged and _cb
    /// is neither stored nor called.
    /// </summary>
    public void ShowAds_Reward_Video(System.Action _cb) {
        isReady = Advertisement.IsReady(Ads_Zone);
        if (isReady) 
        {


            var options = new ShowOptions { resultCallback = AdsCallBackHandler };
            callback = _cb;

			Advertisement.Show(Ads_Zone,options);
            lastRewardAdTime = System.DateTime.UtcNow;
            isShowingAds = true;

        } else {
            Debug.LogError(" Ad isReady : " + isReady);
        }
    }


    public bool IsShowingAds() {
        return isShowingAds;
    }
	/// <summary>
	/// The stored callback runs only for ShowResult.Finished, so a skipped or failed ad gives no
	/// reward. isShowingAds is cleared for every result.
	/// </summary>
	private void AdsCallBackHandler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:

			if(callback != null)
			{
				callback();
			}

			break;
		case ShowResult.Failed:
			break;
		case ShowResult.Skipped:
			break;
		}
		
		isShowingAds = false;
	}

    /// <summary>
    /// Sets Time.timeScale to 0 and waits one frame. It then yields every frame while
    /// Advertisement.isShowing is true, and afterwards restores the time scale it saved.
    /// </summary>
    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
