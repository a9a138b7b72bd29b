/*
 * MovePoint is a node in a graph of movement points: its ID comes from its transform name, and
 * nextPoints holds linked neighbours, kept unique and sorted by ID. MoveAction records one step of
 * a path: the move type, the target transform and its world position, the floor box ID and that
 * box's sorting order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;

/// <summary>
/// Move point.
/// </summary>
public class MovePoint : MonoBehaviour
{
	public int pointID;
	public List<MovePoint> nextPoints;

	public enum MoveType
	{
		MOVE = 0, 
		JUMPUP = 1, 
		JUMPDOWN = 2
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	public int InitPointID ()
	{
		// The transform name must be an integer, e.g. "12" gives 12; other names make int.Parse
		// throw.
		pointID = int.Parse(transform.name);
		return pointID;
	}

	public void AddNextPoint (MovePoint _movePoint)
	{
		if (nextPoints == null) {
			nextPoints = new List<MovePoint>();
		}
		if (!nextPoints.Contains(_movePoint)) {
			nextPoints.Add(_movePoint);
		}
		// Re-sorted ascending by ID after each add, so GetMovePoint indexes follow ID order; IDs
		// should be set before points are linked.
		nextPoints.Sort((a, b) => {
			return (a).pointID - (b).pointID;
		});
	}

	public void ClearALLNextPoint ()
	{
		// Only replaces a list that already exists; a null list stays null.
		if (nextPoints != null) {
			nextPoints = new List<MovePoint>();
		}
	}

	public MovePoint GetMovePoint (int _index)
	{
		return nextPoints[_index];
	}

	/// <summary>
	/// Formats the ID and its neighbours, e.g. "3 =&gt;4 7 ".
	/// </summary>
	public string GetString ()
	{
		StringBuilder _str = new StringBuilder(string.Empty);
		_str.Append(string.Format("{0} =>", pointID));
		for (int i = 0; i < nextPoints.Count; i++) {
			_str.Append(string.Format("{0} ", nextPoints[i].pointID));
		}
		return _str.ToString();
	}
}

[System.Serializable]
public class MoveAction
{
	public MovePoint.MoveType moveType;
	public Transform tranPoint;
	public Vector3 movePoint;
	public FloorBox floorBox;
	public int floorBoxIndex = -1;
	public int pointIndex = -1;
	public int orderLayer = 10;

	public void Init (MovePoint.MoveType _moveType, FloorBox _floorBox, Transform _point)
	{
		moveType = _moveType;
		floorBox = _floorBox;
		tranPoint = _point;
		// The world position is read once here and does not follow later moves of the transform.
		movePoint = tranPoint.position;
		floorBoxIndex = _floorBox.GetID();
		// This overload parses the point's name; the overload below takes the index directly.
		pointIndex = int.Parse(tranPoint.name);
		orderLayer = _floorBox.GetOrderLayer();
	}
	public void Init (MovePoint.MoveType _moveType, FloorBox _floorBox, Transform _point, int _pointIndex)
	{
		moveType = _moveType;
		floorBox = _floorBox;
		tranPoint = _point;
		movePoint = tranPoint.position;
		floorBoxIndex = _floorBox.GetID();
		pointIndex = _pointIndex;
		orderLayer = _floorBox.GetOrderLayer();
	}
}
