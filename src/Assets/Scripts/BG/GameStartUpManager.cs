/*
 * Boots the game as a persistent singleton. The first Awake sets up timing and tweening, keeps the
 * screen awake on Android and Windows players, and loads the text database. It then loads or
 * creates the user profile and calls StartListeners 0.2 s later. Components register as ready
 * listeners before that call, and the set is cleared after it runs. Resource and user-setting
 * listeners stay registered and receive a broadcast on each update call. Every broadcast catches
 * and logs a listener's exception so the remaining listeners still run.
 */
using AudioManager;
using DataObject;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameStartUpManager : MonoBehaviour
{
    private static GameStartUpManager Instance;
    public bool isTesting;
    public bool isSkipTutor;
    public bool isSecondIntro;
    public bool isHasUpgrade;
    public bool isMuchMoney;
    public bool isTrendReady;
    public bool isOpenAllShop;
    private bool procressstartGameListener = false;
    public HashSet<IReadyListener> startGameListener = new HashSet<IReadyListener>();
    public HashSet<IResourceListener> resourcesListener = new HashSet<IResourceListener>();
    public HashSet<IUserSettingListener> userSettingListener = new HashSet<IUserSettingListener>();

    void Awake()
    {
        // A second copy, for example from reloading a scene, destroys itself and skips all
        // initialisation.
        if (Instance != null)
        {
            Destroy(base.gameObject); // Check to make sure this object can only call once
            return;
        }

        TimeManager.instance.Init();
        Debug.Log("GameStartUpManager awake : ");
        LeanTween.init(1200);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        Instance = this;
        DontDestroyOnLoad(base.gameObject);
        // Profile loading must wait for the text database callback, and listeners run only after
        // the profile exists.
        initDatabase(() =>
        {
            if (!StaticHelper.LoadUserProfile_Locally())
            {
                Debug.Log("new Island...");
                StaticHelper.CreateNewProfile();
                Invoke("StartListeners", 0.2f);
            }
            else
            {
                Debug.Log("Island : " + StaticHelper.GetUserProfile().getUserDisplayName());
                Invoke("StartListeners", 0.2f);
            }


        });
        
    }

    public static GameStartUpManager GetInstance()
    {
        return Instance;
    }

    public void SubscribeStartGame(IReadyListener listener)
    {
        // Adding to the set while StartListeners iterates it would invalidate the foreach
        // enumerator, so subscriptions made during that loop are dropped.
        if (!procressstartGameListener)
        {
            startGameListener.Add(listener);
        }
    }

    public void StartListeners()
    {
        // With no profile loaded, listeners remain registered for a later call.
        if (StaticHelper.GetUserProfile() == null)
        {
            return;
        }

        procressstartGameListener = true;
        int count = 0;
        foreach (IReadyListener listener in startGameListener)
        {
            count++;
            try
            {
                listener.OnReady();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        // Clearing the set means each registered listener gets OnReady once per run.
        startGameListener.Clear();
        procressstartGameListener = false;
    }

    public void SubscribeResourceUpdate(IResourceListener listener)
    {
        resourcesListener.Add(listener);
    }

    public void UpdateResourceListeners(ResourceType toUpdateType, ObscuredDouble updateAmount)
    {
        foreach (IResourceListener listeners in resourcesListener)
        {
            try
            {
                listeners.UpdateResourcesLabel(toUpdateType, updateAmount);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

    public void SubscribeUserSettingUpdate(IUserSettingListener listener)
    {
        userSettingListener.Add(listener);
    }

    public void UpdateUserSettingListener()
    {
        foreach (IUserSettingListener listeners in userSettingListener)
        {
            try
            {
                listeners.UserSettingUpdated();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }

	void Start()
    {
    }

    /// <summary>
    /// The callback fires only after GameText has finished loading the language database.
    /// </summary>
    private void initDatabase(Action actionAfterDatabase)
    {
        GameText.getInstance().initDatabase(this, () =>
        {
            Debug.Log("Language : " + GameText.GetLanguage());
            actionAfterDatabase();
        });
    }

    private void OnApplicationQuit()
    {
        // The profile is written to local storage on quit, so in-memory changes such as the army
        // counters are kept.
        StaticHelper.SaveUserProfile_Locally(true);
    }

}

public interface IResourceListener
{
    void UpdateResourcesLabel(ResourceType type, ObscuredDouble amount);
}

public interface IReadyListener
{
    void OnReady();
}

public interface IUserSettingListener
{
    void UserSettingUpdated();
}
