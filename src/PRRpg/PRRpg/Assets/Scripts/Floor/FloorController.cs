/*
 * Creates the floor boxes of the island or a war map, one by one inside a coroutine, keeps them in
 * a dictionary keyed by box id, and answers lookups over that grid. Building is started through
 * InitFloorBox or Test_InitWarFloorBox_IEnum. A rebuild first destroys the previous boxes. During
 * a rebuild the isCreating flag holds back the gift-box timer in Update. Moving a building takes
 * two calls: SetMoveFloorBox picks up a box and enters the MOVE_BUILDING state, and MoveBuildingTo
 * later ends that state. Path search hands MovePointer a neighbour function built on
 * GetSideFloorBox, which uses the grid size set by the last build.
 */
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

    /// <summary>
    /// Set in Awake, so Instance() gives null until a FloorController has woken, and the last one
    /// to wake replaces any earlier one.
    /// </summary>
    private static FloorController instance;
    private Dictionary<int, FloorBox> floorBoxs = new Dictionary<int, FloorBox>();
    /// <summary>
    /// Size of the grid last built; GetRow and GetSideFloorBox split ids with gridColumn, so they
    /// only make sense after a build has begun.
    /// </summary>
    private int gridRow;
    private int gridColumn;
    private bool isWarWorld;
    private bool isCreating;
    /// <summary>
    /// Box whose building is picked up; it stays set from SetMoveFloorBox until MoveBuildingTo or a
    /// rebuild clears it.
    /// </summary>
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

        // Yields after the last box of each row, so a 4 x 5 island (column 5) yields at ids 4, 9,
        // 14 and 19, taking four frames.
        for (int i = 0; i < gridRow * gridColumn; i++)
        {
            DataObject.UserFloorBox _warData = null;
            if (_war)
            {
                _warData = StaticHelper.GetWarFloorBox(i);
                _warData.setDisplay(true);
            }
            floorBoxs[i] = CreateFloorBox(objFloorBox, tranFloorLayer, i, gridRow, gridColumn, boxWidth, boxHeight, _warData);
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
                // The gift goes on the saved box unless that box is missing or locked; otherwise
                // it goes on a random open shown box, and if there is none, AddGiftBox does
                // nothing.
                AddGiftBox((_giftFloorBox != null && !_giftFloorBox.IsLocked()) ? _giftFloorBox : GetRandomFloorBox(false));
            }
            MainGame2DUI.Instance().UpdateMissionRequireList();
        }
        isCreating = false;
    }

    // The box _id of a _rows x _columns grid, laid out as a diamond around the layer's centre (AdventureFloorController's map too).
    public static FloorBox CreateFloorBox(GameObject _prefab, Transform _layer, int _id, int _rows, int _columns, float _width, float _height, DataObject.UserFloorBox _data)
    {
        int _row = _id / _columns;
        int _col = _id % _columns;
        // Worked example for a 4 x 5 grid, box id 0: row 0, col 0; the column offset is 0 - 2 = -2
        // and the row offset is 0 - 1.5 = -1.5. That gives x = -0.5 and y = -3.5. With width 2 and
        // height 1 the box lands at (-0.5, 1.75).
        float _x = (_col - (_columns - 1) * 0.5f) - (_row - (_rows - 1) * 0.5f);
        float _y = (_col - (_columns - 1) * 0.5f) + (_row - (_rows - 1) * 0.5f);

        GameObject _obj = Instantiate(_prefab, _layer);
        _obj.transform.localPosition = new Vector3(_x * _width * 0.5f, -_y * _height * 0.5f, 0);
        _obj.SetActive(true);

        FloorBox _floorBox = _obj.GetComponent<FloorBox>();
        // This value grows by 10 for each step of row + col: box 0 gets 10, and box 19 of a 4 x 5
        // grid gets (3 + 4 + 1) * 10 = 80.
        _floorBox.Init(_id, (_row + _col + 1) * 10, _data, true);
        return _floorBox;
    }

    private void ClearFloorBox()
    {
        foreach (FloorBox _floorBox in floorBoxs.Values)
        {
            Destroy(_floorBox.gameObject);
        }
        floorBoxs = new Dictionary<int, FloorBox>();
        // Dropped so a destroyed box is never handed to MoveBuildingTo.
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
        // Once the gift has been taken and giftBoxTime has passed since its create time, a new
        // gift goes on a random open box. This check runs each frame while both conditions hold.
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
        // The pick-up state is cleared before the checks, so a rejected target still ends the
        // move.
        FloorBox _from = moveFloorBox;
        moveFloorBox = null;
        GameManager.Instance().SetState(GameManager.State.NULL);
        MainGame2DUI.Instance().HoldMainBuildingBox();

        if (_target == _from || !_target.GetData().getDisplay() || _target.IsLocked() || _target.IsBuilding() || _target.IsWorking())
        {
            return false;
        }
        // Both boxes' item objects are gathered before the building swap and UpdateFloorBox, so
        // each list holds only what sat on that box beforehand.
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
            // With worldPositionStays false the item keeps its local offset, so it sits on the new
            // box where it sat on the old one.
            _item.transform.SetParent(_to.GetActorLayer(), false);
        }
    }

    #endregion

    #region Path

    // Box ids from _start to _end over side-by-side boxes (open boxes only when _onlyUnLock).
    public List<int> SearchWorldPath(int _start, int _end, bool _onlyUnLock)
    {
        // The flag is inverted here: with _onlyUnLock true, GetSideFloorBox leaves locked boxes
        // out.
        return MovePointer.SearchPath(_start, _end, _id => GetSideFloorBox(_id, !_onlyUnLock).ConvertAll(_side => _side.GetID()));
    }

    public MovePoint.MoveType GetNextFloorBoxMoveType(int _prevID, int _nextID)
    {
        // Both ids must be in the grid, since GetFloorBox gives null otherwise. Example with
        // jumpHeight 0.1: heights 0.2 to 0.5 give 0.3, which is JUMPUP; a difference within ±0.1
        // is MOVE.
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
            // Neighbours are checked by row and column rather than id ± 1, so with 5 columns box 4
            // (row 0, col 4) does not reach box 5 at the start of row 1.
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
        // A box that is not shown is never walkable; a locked one is walkable only when
        // _includeLock is true.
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
        // If no box is a castle, box 0 is used; on an empty grid this gives null.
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
        // Gives null when no box passes CanWalk.
        return (_list.Count > 0) ? _list[Random.Range(0, _list.Count)] : null;
    }

    public FloorBox GetRandomSideFloorBox(FloorBox _floorBox, bool _includeLock)
    {
        List<FloorBox> _sides = GetSideFloorBox(_floorBox.GetID(), _includeLock);
        // Gives the box itself when it has no walkable neighbour, so callers always get a box
        // back.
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
                // Takes the highest row holding a shown box, plus one; shown boxes only in rows 0
                // and 2 give 3.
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
