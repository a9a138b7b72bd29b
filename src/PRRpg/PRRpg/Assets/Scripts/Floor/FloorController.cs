using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Builds the island (or a war map) as a grid of floor boxes, id = row * column + col, and finds paths over it.
public class FloorController : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranFloorLayer;
    public GameObject objFloorBox;

    [Header("Setting")]
    public int row = 4;
    public int column = 5;
    public int warRow = 3;
    public int warColumn = 3;
    public float boxWidth = 2f;
    public float boxHeight = 1f;
    public float jumpHeight = 0.1f;
    public long giftBoxTime = 1800;

    private static FloorController instance;
    private Dictionary<int, FloorBox> floorBoxs = new Dictionary<int, FloorBox>();
    private int gridRow;
    private int gridColumn;
    private bool isWarWorld;
    private bool isCreating;
    private FloorBox moveFloorBox;

    void Awake()
    {
        instance = this;
    }

    public static FloorController Instance()
    {
        return instance;
    }

    #region Create

    public void InitFloorBox()
    {
        StartCoroutine(IEnumInitFloorBox(false));
    }

    public void Test_InitWarFloorBox_IEnum()
    {
        StartCoroutine(IEnumInitFloorBox(true));
    }

    IEnumerator IEnumInitFloorBox(bool _war)
    {
        isCreating = true;
        ClearFloorBox();
        isWarWorld = _war;
        gridRow = _war ? warRow : row;
        gridColumn = _war ? warColumn : column;

        for (int i = 0; i < gridRow * gridColumn; i++)
        {
            DataObject.UserFloorBox _warData = null;
            if (_war)
            {
                _warData = StaticHelper.GetWarFloorBox(i);
                _warData.setDisplay(true);
            }
            CreateFloorBox(i, _warData);
            if (i % gridColumn == gridColumn - 1)
            {
                yield return null;
            }
        }

        if (!_war)
        {
            DataObject.UserProfile _profile = StaticHelper.GetUserProfile();
            FloorBox _giftFloorBox = GetFloorBox((int)_profile.getGiftInFloorBoxID());
            if (!_profile.getGiftGeted())
            {
                AddGiftBox((_giftFloorBox != null && !_giftFloorBox.IsLocked()) ? _giftFloorBox : GetRandomFloorBox(false));
            }
        }
        isCreating = false;
    }

    private void CreateFloorBox(int _id, DataObject.UserFloorBox _warData)
    {
        int _row = _id / gridColumn;
        int _col = _id % gridColumn;
        float _x = (_col - (gridColumn - 1) * 0.5f) - (_row - (gridRow - 1) * 0.5f);
        float _y = (_col - (gridColumn - 1) * 0.5f) + (_row - (gridRow - 1) * 0.5f);

        GameObject _obj = Instantiate(objFloorBox, tranFloorLayer);
        _obj.transform.localPosition = new Vector3(_x * boxWidth * 0.5f, -_y * boxHeight * 0.5f, 0);
        _obj.SetActive(true);

        FloorBox _floorBox = _obj.GetComponent<FloorBox>();
        floorBoxs[_id] = _floorBox;
        _floorBox.Init(_id, (_row + _col + 1) * 10, _warData, true);
    }

    private void ClearFloorBox()
    {
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            Destroy(_floorBox.gameObject);
        }
        floorBoxs = new Dictionary<int, FloorBox>();
        moveFloorBox = null;
    }

    public bool IsCreating()
    {
        return isCreating;
    }

    public void Show(bool _show)
    {
        tranFloorLayer.gameObject.SetActive(_show);
    }

    #endregion

    #region Gift Box

    void Update()
    {
        if (isCreating || isWarWorld || floorBoxs.Count == 0)
        {
            return;
        }
        DataObject.UserProfile _profile = StaticHelper.GetUserProfile();
        if (_profile.getGiftGeted() && MonkeyTimer.SubTimeYMDHms(_profile.getGiftCreateTime()) >= giftBoxTime)
        {
            AddGiftBox(GetRandomFloorBox(false));
        }
    }

    private void AddGiftBox(FloorBox _floorBox)
    {
        if (_floorBox != null)
        {
            MainGame2DUI.Instance().AddGiftBoxObjInScreen(_floorBox);
            StaticHelper.SaveUserProfile_Locally();
        }
    }

    #endregion

    #region Move Building

    public void SetMoveFloorBox(FloorBox _floorBox)
    {
        moveFloorBox = _floorBox;
        GameManager.Instance().SetState(GameManager.State.MOVE_BUILDING);
    }

    public FloorBox GetMoveFloorBox()
    {
        return moveFloorBox;
    }

    // Puts the picked-up building on the target box (their buildings swap); any other box cancels.
    public bool MoveBuildingTo(FloorBox _target)
    {
        FloorBox _from = moveFloorBox;
        moveFloorBox = null;
        GameManager.Instance().SetState(GameManager.State.NULL);
        MainGame2DUI.Instance().HoldMainBuildingBox();

        if (_target == _from || !_target.GetData().getDisplay() || _target.IsLocked() || _target.IsBuilding() || _target.IsWorking())
        {
            return false;
        }
        GameObjItem[] _fromItems = _from.GetActorLayer().GetComponentsInChildren<GameObjItem>();
        GameObjItem[] _targetItems = _target.GetActorLayer().GetComponentsInChildren<GameObjItem>();
        StaticHelper.MoveBuildingTo(_from.GetID(), _target.GetID());
        // the dropped items are saved with the building: their objects go along
        MoveItems(_fromItems, _target);
        MoveItems(_targetItems, _from);
        _from.UpdateFloorBox();
        _target.UpdateFloorBox();
        StaticHelper.SaveUserProfile_Locally();
        GameManager.Instance().SetSelectionActiveFloorBox(_target);
        return true;
    }

    private void MoveItems(GameObjItem[] _items, FloorBox _to)
    {
        foreach (GameObjItem _item in _items)
        {
            _item.floorBoxID = _to.GetID();
            _item.transform.SetParent(_to.GetActorLayer(), false);
        }
    }

    #endregion

    #region Path

    // Box ids from _start to _end over side-by-side boxes (open boxes only when _onlyUnLock).
    public List<int> SearchWorldPath(int _start, int _end, bool _onlyUnLock)
    {
        if (_start == _end)
        {
            return new List<int> { (int)MovePointer.Result.SAME_PATH };
        }

        Dictionary<int, int> _from = new Dictionary<int, int>();
        Queue<int> _open = new Queue<int>();
        _from[_start] = _start;
        _open.Enqueue(_start);
        while (_open.Count > 0 && !_from.ContainsKey(_end))
        {
            int _id = _open.Dequeue();
            List<FloorBox> _sides = GetSideFloorBox(_id, !_onlyUnLock);
            for (int i = 0; i < _sides.Count; i++)
            {
                int _next = _sides[i].GetID();
                if (!_from.ContainsKey(_next))
                {
                    _from[_next] = _id;
                    _open.Enqueue(_next);
                }
            }
        }

        if (!_from.ContainsKey(_end))
        {
            return new List<int> { (int)MovePointer.Result.CANNOT_FINED_PATH };
        }

        List<int> _path = new List<int>();
        for (int _id = _end; _id != _start; _id = _from[_id])
        {
            _path.Add(_id);
        }
        _path.Add(_start);
        _path.Reverse();
        return _path;
    }

    public MovePoint.MoveType GetNextFloorBoxMoveType(int _prevID, int _nextID)
    {
        float _height = GetFloorBox(_nextID).GetFloorHeight() - GetFloorBox(_prevID).GetFloorHeight();
        if (_height > jumpHeight)
        {
            return MovePoint.MoveType.JUMPUP;
        }
        if (_height < -jumpHeight)
        {
            return MovePoint.MoveType.JUMPDOWN;
        }
        return MovePoint.MoveType.MOVE;
    }

    private List<FloorBox> GetSideFloorBox(int _id, bool _includeLock)
    {
        List<FloorBox> _sides = new List<FloorBox>();
        int _row = _id / gridColumn;
        int _col = _id % gridColumn;
        int[] _rowStep = { -1, 1, 0, 0 };
        int[] _colStep = { 0, 0, -1, 1 };
        for (int i = 0; i < _rowStep.Length; i++)
        {
            int _nextRow = _row + _rowStep[i];
            int _nextCol = _col + _colStep[i];
            if (_nextRow < 0 || _nextRow >= gridRow || _nextCol < 0 || _nextCol >= gridColumn)
            {
                continue;
            }
            FloorBox _floorBox = GetFloorBox(_nextRow * gridColumn + _nextCol);
            if (_floorBox != null && CanWalk(_floorBox, _includeLock))
            {
                _sides.Add(_floorBox);
            }
        }
        return _sides;
    }

    private bool CanWalk(FloorBox _floorBox, bool _includeLock)
    {
        return _floorBox.GetData().getDisplay() && (_includeLock || !_floorBox.IsLocked());
    }

    #endregion

    #region Get

    public FloorBox GetFloorBox(int _id)
    {
        FloorBox _floorBox = null;
        floorBoxs.TryGetValue(_id, out _floorBox);
        return _floorBox;
    }

    public Dictionary<int, FloorBox> GetAllFloorBox()
    {
        return floorBoxs;
    }

    public int GetFloorBoxCount()
    {
        return floorBoxs.Count;
    }

    // The castle, where the island level shows.
    public FloorBox GetFirstFloorBox()
    {
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            if (_floorBox.GetFloorBoxType() == FloorBox.FloorBoxType.CASTLE)
            {
                return _floorBox;
            }
        }
        return GetFloorBox(0);
    }

    public FloorBox GetRandomFloorBox(bool _includeLock)
    {
        List<FloorBox> _list = new List<FloorBox>();
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            if (CanWalk(_floorBox, _includeLock))
            {
                _list.Add(_floorBox);
            }
        }
        return (_list.Count > 0) ? _list[Random.Range(0, _list.Count)] : null;
    }

    public FloorBox GetRandomSideFloorBox(FloorBox _floorBox, bool _includeLock)
    {
        List<FloorBox> _sides = GetSideFloorBox(_floorBox.GetID(), _includeLock);
        return (_sides.Count > 0) ? _sides[Random.Range(0, _sides.Count)] : _floorBox;
    }

    // On a war map the boxes are walked in id order.
    public FloorBox GetFloorBoxWithWarPathIndex(int _warPathIndex)
    {
        return isWarWorld ? GetFloorBox(_warPathIndex) : null;
    }

    public int GetRow(int _id)
    {
        return _id / gridColumn;
    }

    // The number of rows that have an open or shown box.
    public int GetLayerValue()
    {
        int _layer = 0;
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            if (_floorBox.GetData().getDisplay())
            {
                _layer = Mathf.Max(_layer, GetRow(_floorBox.GetID()) + 1);
            }
        }
        return _layer;
    }

    public void HoldAllArrow_WithMathTarget()
    {
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            _floorBox.ShowArrow(false);
        }
    }

    #endregion
}
