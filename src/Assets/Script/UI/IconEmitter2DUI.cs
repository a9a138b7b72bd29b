/*
 * Credits coins, gems or other resources to the user profile at once, then shows them flying to an
 * on-screen counter. Every Edmit variant first updates the profile and then calls Emit, which
 * splits the value over several icons, scatters them around the start point and tweens each to the
 * target with a staggered delay. When an icon lands, Arrived punches the target and, for coins and
 * gems, plays a sound and pushes the current totals to the resource listeners. The non-2D variants
 * project a world position through the main camera, the 2D ones use the transform position as it
 * is, and live icons are tracked so DeleteALL can stop them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class IconEmitter2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranLayer;
    public GameObject iconObj;

    [Header("Target")]
    public Transform tranCoinTarget;
    public Transform tranDiamondTarget;

    [Header("Setting")]
    public float randomRange = 30f;
    public float interval = 0.1f;

    /// <summary>
    /// Icons still in flight; each removes itself when its tween completes.
    /// </summary>
    private List<GameObject> icons = new List<GameObject>();

    public void Init()
    {
        DeleteALL();
    }

    public void Edmit_Coin(GameObject _creater, ObscuredDouble _val, int _count, float _delay, float _duration, bool _countPunch)
    {
        // The coins are added before any icon leaves, so the profile is already up to date while
        // the animation runs.
        StaticHelper.addUserProfileValue_Coin(_val, false);
        Emit(GetScreenPoint(_creater.transform), tranCoinTarget, (int)ResourceType.Coins, _val, _count, _delay, _duration, _countPunch);
    }

    public void Edmit_Coin_2D(GameObject _creater, ObscuredDouble _val, int _count, float _delay, float _duration, bool _countPunch)
    {
        StaticHelper.addUserProfileValue_Coin(_val, false);
        Emit(_creater.transform.position, tranCoinTarget, (int)ResourceType.Coins, _val, _count, _delay, _duration, _countPunch);
    }

    public void Edmit_Diamond(GameObject _creater, ObscuredDouble _val, int _count, float _delay, float _duration, bool _countPunch)
    {
        StaticHelper.addUserProfileValue_Gem(_val, false);
        Emit(GetScreenPoint(_creater.transform), tranDiamondTarget, (int)ResourceType.Gems, _val, _count, _delay, _duration, _countPunch);
    }

    public void Edmit_Diamond_2D(GameObject _creater, ObscuredDouble _val, int _count, float _delay, float _duration, bool _countPunch)
    {
        StaticHelper.addUserProfileValue_Gem(_val, false);
        Emit(_creater.transform.position, tranDiamondTarget, (int)ResourceType.Gems, _val, _count, _delay, _duration, _countPunch);
    }

    public void Edmit_Item(GameObject _creater, ObscuredDouble _val, int _count, GameObject _target, int _resType, float _delay, float _duration, bool _countPunch)
    {
        AddResource(_resType, _val);
        Emit(GetScreenPoint(_creater.transform), _target.transform, _resType, _val, _count, _delay, _duration, _countPunch);
    }

    public void Edmit_Item_2D(GameObject _creater, ObscuredDouble _val, int _count, GameObject _target, int _resType, float _delay, float _duration, bool _countPunch)
    {
        AddResource(_resType, _val);
        Emit(_creater.transform.position, _target.transform, _resType, _val, _count, _delay, _duration, _countPunch);
    }

    public void DeleteALL()
    {
        // Destroyed icons never reach Arrived, so when any were in flight the listeners are
        // refreshed once here to show totals that were already credited.
        bool hadIcon = icons.Count > 0;
        for (int i = 0; i < icons.Count; i++)
        {
            if (icons[i] != null)
            {
                LeanTween.cancel(icons[i]);
                Destroy(icons[i]);
            }
        }
        icons = new List<GameObject>();

        if (hadIcon)
        {
            StaticHelper.CallUpdateResourceListeners();
        }
    }

    private void AddResource(int _resType, double _val)
    {
        // GetResourceType maps the id to its category: items are added under the id itself, star
        // and island experience update the level display and may open the level-up box, and
        // defence updates the sub info box. Values are cast to long, dropping any fraction.
        switch ((ResourceType)StaticHelper.GetResourceType(_resType))
        {
            case ResourceType.Item:
                StaticHelper.addUserProfileValue_Item(_resType, (long)_val);
                break;
            case ResourceType.Star:
            case ResourceType.IslandExp:
                bool levelUp = StaticHelper.addUserProfileValue_IslandExp((long)_val);
                MainGame2DUI.Instance().UpdateActorInforBox_Level(true);
                if (levelUp)
                {
                    MainGame2DUI.Instance().ShowLevelUpBox();
                }
                break;
            case ResourceType.Defence:
                StaticHelper.addUserProfileValue_DefencePower((long)_val);
                MainGame2DUI.Instance().UpdateSubInforBox(true);
                break;
        }
    }

    private Vector3 GetScreenPoint(Transform _creater)
    {
        if (Camera.main == null)
        {
            return _creater.position;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(_creater.position);
        // Zeroing z keeps the point on the UI plane; without a main camera the world position is
        // used unchanged.
        pos.z = 0;
        return pos;
    }

    private void Emit(Vector3 _from, Transform _target, int _resType, double _val, int _count, float _delay, float _duration, bool _countPunch)
    {
        // At least one icon is made and each carries an equal share: 100 over 4 icons gives 25
        // each, shown as +25 or counted up from zero when _countPunch is set.
        int count = Mathf.Max(1, _count);
        double each = _val / count;

        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(iconObj, Vector3.zero, Quaternion.identity);
            go.name = string.Format("_Icon{0}", _resType);
            go.transform.SetParent(tranLayer);
            go.transform.localScale = Vector3.one;
            // Each icon starts up to randomRange units off the source on both x and y.
            go.transform.position = _from + new Vector3(Random.Range(-randomRange, randomRange), Random.Range(-randomRange, randomRange), 0);
            go.SetActive(true);

            go.GetComponent<Image>().sprite = IconLoader.GetResourceTypeIcon(_resType);
            if (_countPunch)
            {
                go.GetComponentInChildren<SelfCountingLabel_Text>().AssignValueFromZero(each, true, true);
            }
            else
            {
                go.GetComponentInChildren<Text>().text = string.Format("+{0}", (long)each);
            }
            icons.Add(go);

            // Launches are staggered by interval: with a delay of 0.5 and interval 0.1, the third
            // icon (i = 2) starts at 0.7 seconds.
            LeanTween.move(go, _target.position, _duration).setDelay(_delay + interval * i).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
            {
                // go is declared inside the loop, so each completion removes and destroys its own
                // icon.
                icons.Remove(go);
                Destroy(go);
                Arrived(_target, _resType);
            });
        }
    }

    private void Arrived(Transform _target, int _resType)
    {
        // Skipping the punch while the target is still tweening stops each landing icon from
        // restarting it; otherwise the target scales from 1.1 back to 1 over 0.3 seconds.
        if (!LeanTween.isTweening(_target.gameObject))
        {
            _target.localScale = Vector3.one;
            LeanTween.scale(_target.gameObject, Vector3.one, 0.3f).setFrom(new Vector3(1.1f, 1.1f, 1.1f));
        }

        switch ((ResourceType)StaticHelper.GetResourceType(_resType))
        {
            case ResourceType.Coins:
                SoundFXManager.GetInstance().PlayCountCashSound();
                GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Coins, StaticHelper.GetUserProfile().getUserCoins());
                break;
            case ResourceType.Gems:
                SoundFXManager.GetInstance().PlayCollectDiamond();
                GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Gems, StaticHelper.GetUserProfile().getUserDiamond());
                break;
        }
    }
}
