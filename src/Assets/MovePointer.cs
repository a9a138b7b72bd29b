/*
 * Holds the walk points of a tile, keyed by id, and finds routes between them. The points are
 * gathered lazily on the first query: the MovePoint children, or five generated ones when there
 * are none. Paths come from a breadth-first search over each point's next points. A path is a list
 * of ids, or a one-entry list holding a Result code.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The walk points of one floor tile (child MovePoints named by their id) and the paths between them.
public class MovePointer : MonoBehaviour
{
    /// <summary>
    /// Both codes are negative and come back as a single-entry list, so callers tell them apart
    /// from a real path.
    /// </summary>
    public enum Result
    {
        SAME_PATH = -1,
        CANNOT_FINED_PATH = -2,
    }

    [Header("Setting")]
    public float pointRangeX = 0.6f;
    public float pointRangeY = 0.3f;

    private Dictionary<int, MovePoint> movePoints;
    private List<int> pointIDs;

    private void InitPoint()
    {
        if (movePoints != null)
        {
            return;
        }

        MovePoint[] _points = GetComponentsInChildren<MovePoint>(true);
        if (_points.Length == 0)
        {
            _points = CreateDefaultPoint();
        }

        movePoints = new Dictionary<int, MovePoint>();
        pointIDs = new List<int>();
        for (int i = 0; i < _points.Length; i++)
        {
            int _id = _points[i].InitPointID();
            movePoints[_id] = _points[i];
            pointIDs.Add(_id);
        }
        // After sorting, pointIDs[0] is the lowest id, and GetFirstPoint and GetNearPointID start
        // from it.
        pointIDs.Sort();
    }

    // A tile without authored points gets a centre point and four around it, each joined to its neighbours.
    private MovePoint[] CreateDefaultPoint()
    {
        Vector3[] _positions = new Vector3[]
        {
            Vector3.zero,
            new Vector3(-pointRangeX, 0, 0),
            new Vector3(0, pointRangeY, 0),
            new Vector3(pointRangeX, 0, 0),
            new Vector3(0, -pointRangeY, 0),
        };

        MovePoint[] _points = new MovePoint[_positions.Length];
        for (int i = 0; i < _positions.Length; i++)
        {
            GameObject _obj = new GameObject(string.Format("{0}", i));
            _obj.transform.SetParent(transform, false);
            _obj.transform.localPosition = _positions[i];
            _points[i] = _obj.AddComponent<MovePoint>();
            _points[i].InitPointID();
        }

        for (int i = 1; i < _points.Length; i++)
        {
            // This gives the ring 1→2, 2→3, 3→4 and 4→1, so each outer point links to its two ring
            // neighbours and to the centre, in both directions.
            int _next = (i % (_points.Length - 1)) + 1;
            Link(_points[0], _points[i]);
            Link(_points[i], _points[_next]);
        }
        return _points;
    }

    private void Link(MovePoint _a, MovePoint _b)
    {
        _a.AddNextPoint(_b);
        _b.AddNextPoint(_a);
    }

    public List<int> SearchPath(int _start, int _end)
    {
        InitPoint();
        // Equal ids skip the lookup and get SAME_PATH from the static search, even for an unknown
        // id.
        if (_start != _end && (!movePoints.ContainsKey(_start) || !movePoints.ContainsKey(_end)))
        {
            return new List<int> { (int)Result.CANNOT_FINED_PATH };
        }
        // A point with null nextPoints has no neighbours, and next points whose ids are not in
        // movePoints are left out of the search.
        return SearchPath(_start, _end, _id => (movePoints[_id].nextPoints ?? new List<MovePoint>()).Select(_point => _point.pointID).Where(movePoints.ContainsKey));
    }

    // Breadth-first: the ids from _start to _end, each step one of _nexts(id); FloorController walks its boxes with it too.
    public static List<int> SearchPath(int _start, int _end, System.Func<int, IEnumerable<int>> _nexts)
    {
        if (_start == _end)
        {
            return new List<int> { (int)Result.SAME_PATH };
        }

        // _from maps each reached id to the id it came from, with the start mapped to itself. For
        // example, with neighbours 1→{2,4} and 2→{3}, a search from 1 to 3 sets _from[2]=1 and
        // _from[4]=1, then _from[3]=2. The walk back gives 3, 2, 1, which is reversed into
        // [1,2,3].
        Dictionary<int, int> _from = new Dictionary<int, int>();
        Queue<int> _open = new Queue<int>();
        _from[_start] = _start;
        _open.Enqueue(_start);
        // The search stops as soon as _end is reached, or when nothing is left to visit.
        while (_open.Count > 0 && !_from.ContainsKey(_end))
        {
            int _id = _open.Dequeue();
            foreach (int _next in _nexts(_id))
            {
                if (!_from.ContainsKey(_next))
                {
                    _from[_next] = _id;
                    _open.Enqueue(_next);
                }
            }
        }

        if (!_from.ContainsKey(_end))
        {
            return new List<int> { (int)Result.CANNOT_FINED_PATH };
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

    public Transform GetMovePoint(int _id)
    {
        InitPoint();
        MovePoint _point = null;
        movePoints.TryGetValue(_id, out _point);
        // An unknown id gives null, not an exception.
        return (_point != null) ? _point.transform : null;
    }

    public Transform GetFirstPoint()
    {
        InitPoint();
        return GetMovePoint(pointIDs[0]);
    }

    public Transform GetRandomPoint()
    {
        return GetMovePoint(GetRandomPointID());
    }

    public int GetRandomPointID()
    {
        InitPoint();
        return pointIDs[Random.Range(0, pointIDs.Count)];
    }

    public int GetRandomPointID(int _except)
    {
        InitPoint();
        // With a single point, its id comes back even when it equals _except, because no other id
        // exists to pick.
        if (pointIDs.Count <= 1)
        {
            return pointIDs[0];
        }
        int _id = _except;
        while (_id == _except)
        {
            _id = GetRandomPointID();
        }
        return _id;
    }

    public int GetNearPointID(Transform _tran)
    {
        InitPoint();
        int _nearID = pointIDs[0];
        float _nearDistance = float.MaxValue;
        for (int i = 0; i < pointIDs.Count; i++)
        {
            // Vector2 drops the z axis, so only x and y count. The strict < keeps the lowest id
            // when two points are equally near.
            float _distance = Vector2.Distance(_tran.position, movePoints[pointIDs[i]].transform.position);
            if (_distance < _nearDistance)
            {
                _nearDistance = _distance;
                _nearID = pointIDs[i];
            }
        }
        return _nearID;
    }
}
