/*
 * Spawns island objects on a floor box through CreateObj, which instantiates a prefab under the
 * box's actor layer, moves it to a given point's world position and activates it. Items and
 * advanced gift boxes are initialized with the floor box id, resource type and count. The plain
 * gift box is also recorded through StaticHelper, floating sub items get a move direction and
 * delay, and level-up stars get number sprites.
 */
using System.Collections.Generic;
using UnityEngine;

// Puts the clickable things of the island on a floor box: items, gift boxes, flying resources, level-up stars.
public class GameItemController : MonoBehaviour
{
    public static string PATH_LEVEL_NUMBER = "Sprites/Number/{0}";

    [Header("Prefab")]
    public GameObject objItem;
    public GameObject objGiftBox;
    public GameObject objAdvGiftBox;
    public GameObject objSubItem;
    public GameObject objLevelUp;

    public void AddItemObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        AddItemObjInScreen(_floorBox.GetSitPoint(), _floorBox, _resType, _count, _anim);
    }

    public void AddItemObjInScreen(Transform _creater, FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        // Negative resource types, such as -1, create nothing.
        if (_resType <= -1)
        {
            return;
        }
        GameObjItem _item = CreateObj(objItem, _creater, _floorBox).GetComponent<GameObjItem>();
        _item.tranSelf = _item.transform;
        _item.Init(_floorBox.GetID(), _resType, _count, _anim);
    }

    public void AddAdvGiftBoxObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _anim = true)
    {
        GameObjAdvGiftBox _giftBox = CreateObj(objAdvGiftBox, _floorBox.GetSitPoint(), _floorBox).GetComponent<GameObjAdvGiftBox>();
        _giftBox.tranSelf = _giftBox.transform;
        // The open sprite starts hidden, so the box first appears without it.
        _giftBox.spriteOpen.gameObject.SetActive(false);
        _giftBox.Init(_floorBox.GetID(), _resType, _count, _anim);
    }

    // The island's gift box: saved in the profile until it is opened.
    public void AddGiftBoxObjInScreen(FloorBox _floorBox)
    {
        GameObjGiftBox _giftBox = CreateObj(objGiftBox, _floorBox.GetSitPoint(), _floorBox).GetComponent<GameObjGiftBox>();
        _giftBox.tranSelf = _giftBox.transform;
        _giftBox.spriteOpen.gameObject.SetActive(false);
        _giftBox.floorBoxID = _floorBox.GetID();
        _giftBox.Init();
        // Registered by floor box id through StaticHelper; AddAdvGiftBoxObjInScreen makes no such
        // call.
        StaticHelper.AddGiftBox(_floorBox.GetID());
    }

    public void AddSubObjInScreen(FloorBox _floorBox, int _itemType, long _count, bool _up, float _delay = 0.0f)
    {
        // true maps to MoveUp and false to MoveDown.
        AddSubObjInScreen(_floorBox, _itemType, _count, _up ? SubObjItem.ActionType.MoveUp : SubObjItem.ActionType.MoveDown, _delay);
    }

    public void AddSubObjInScreen(FloorBox _floorBox, int _itemType, long _count, SubObjItem.ActionType _actionType, float _delay = 0.0f)
    {
        SubObjItem _subObj = CreateObj(objSubItem, _floorBox.GetSitPoint(), _floorBox).GetComponent<SubObjItem>();
        _subObj.Init(_itemType, _count, _actionType, _delay);
    }

    public void AddLevelUpObjInScreen(FloorBox _floorBox, int _level = -1)
    {
        StarObjController _levelUp = CreateObj(objLevelUp, _floorBox.GetSitPoint(), _floorBox).GetComponent<StarObjController>();
        _levelUp.tranSelf = _levelUp.transform;
        _levelUp.SearchALLStar();
        // Number sprites 0 to 9 are loaded only when the prefab brings none, from paths like
        // Sprites/Number/7, so list index i holds the sprite loaded for i.
        if (_levelUp.sprites == null || _levelUp.sprites.Count == 0)
        {
            _levelUp.sprites = new List<Sprite>();
            for (int i = 0; i < 10; i++)
            {
                _levelUp.sprites.Add(Resources.Load(string.Format(PATH_LEVEL_NUMBER, i), typeof(Sprite)) as Sprite);
            }
        }
        _levelUp.InitFloorBox(_floorBox, _level);
        _levelUp.PlayAnim();
    }

    private GameObject CreateObj(GameObject _prefab, Transform _point, FloorBox _floorBox)
    {
        GameObject _obj = Instantiate(_prefab, _floorBox.GetActorLayer());
        // Position is set in world space after parenting, so the object lands on the point
        // whatever the actor layer's own transform is.
        _obj.transform.position = _point.position;
        // Activating after placement also shows prefabs that are saved inactive.
        _obj.SetActive(true);
        return _obj;
    }
}
