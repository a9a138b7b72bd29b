/*
 * Drives one actor's movement between floor boxes on a tiled map and decides what it does on
 * arrival. A route is built as a list of MoveAction steps: FloorController supplies the box-to-box
 * world path, each box's MovePointer supplies point paths inside the box, and SearchBestPath joins
 * the two. StartMove plays the list as a chain of LeanTween moves, where each tween's completion
 * calls NextPointAndAction, which advances actionIndex and calls MoveTo again until the list ends
 * and DoWork picks the next behaviour. Sorting order, mirroring, jump arcs and an icon speech box
 * above the actor are updated with each step. SetStartFloorBox, SetMoveToFloorBox and StartMove do
 * nothing while isMoving is set, so a route is replaced mid-move by stopping first or by passing
 * _updatePath true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActorMovePointer : MonoBehaviour
{
	/// <summary>
	/// Resolved from tranSelf by GetActor when left empty; DoWork, Flip, Update and the Box helpers
	/// read the field directly, so they rely on it already being set.
	/// </summary>
	public ActorObject actorObject;

	[Header("Layer")]
	public Transform tranSelf;
	/// <summary>
	/// The transform every path tween moves; it is reparented under each floor box's actor layer as
	/// the route enters that box.
	/// </summary>
	public Transform tranActor;
	/// <summary>
	/// Local offset layer for jump arcs, resting at zero between jumps; the speech box is parented
	/// here, so it rises with the actor.
	/// </summary>
	public Transform tranChild;
	/// <summary>
	/// The sign of its localScale.x mirrors the actor horizontally, and IsFliped reads that same
	/// sign.
	/// </summary>
	public Transform tranFlip;
	/// <summary>
	/// Layer whose active state is the actor's visibility (ShowActor, IsShowActor), also bounced by
	/// PlayHited.
	/// </summary>
	public Transform tranPointY;
	public Transform tranFacePoint;

	[Header("Sprite")]
	public List<SpriteRenderer> sprActors;

	[Header("3DModel")]
	public bool use3DModel;
	public Transform tranRotate3D;
	public Renderer renderActor;
	public List<Renderer> renderActors;

	[Header("Shadow")]
	public bool use2DShadow;
	public Transform tranShadow;
	public SpriteRenderer actorShadow;

	[Header("State")]
	public Transform tranStart;
	public Transform tranMoveTo;
	/// <summary>
	/// Index into moveActions of the step being tweened; reset to 0 whenever a route is rebuilt,
	/// started or finished.
	/// </summary>
	public int actionIndex;

	[Space(5)]
	public int prevOrderLayer;
	public int nowOrderLayer;

	public bool isSpeedUp;
	public bool isFlip;
	public bool isMoving;
	/// <summary>
	/// Used as a tween duration in seconds, computed per step by GetMoveSpeed; FlyTo reuses
	/// whatever value the last step left.
	/// </summary>
	public float moveSpeed;

	[Space(10)]
	public FloorBox startFloorBox;
	public FloorBox endFloorBox;
	public FloorBox currentFloorBox;
	public List<MoveAction> moveActions;

	[Space(10)]
	public ActorObject monster;

	[Header("Setting")]
	public float moveTime = 50f;

	[Space(5)]
	public int startFloorBoxIndex = -1;
	public int endFloorBoxIndex = -1;
	public int prevFloorBoxIndex = -1;
	public int nowFloorBoxIndex = -1;
	/// <summary>
	/// Point index of the step last started; DoWork treats 0 as standing on the box's first point
	/// when deciding whether to enter a building.
	/// </summary>
	public int pointIndex = -1;
	/// <summary>
	/// Planar distance of the current step, which sets both its duration and the jump height.
	/// </summary>
	private float pointDistance = 1f;

    #region 測試中

    [Header("Icon Box")]

    public GameObject Box;
    public SpeechBoxScript TheBox;

    /// <summary>
    /// Countdown in seconds until Update next toggles the speech box open or closed.
    /// </summary>
    private float SpeechCD = 0f;
    private bool isShowing = false;
    /// <summary>
    /// True only when this actor's open was counted by SettingMapper.Speech_AddOne, so BoxClose
    /// releases that count once per counted open.
    /// </summary>
    private bool isReallyOpen = false;

    /// <summary>
    /// Creates the speech box once, when the component starts.
    /// </summary>
    private void Start()
    {
        SetBox();
    }

    #endregion

    #region 3D Model Layer

    [ContextMenu("SearchMeshRenderer")]
	public void SearchMeshRenderer()
	{
		if (use3DModel)
		{
			// The true argument includes inactive children; renderActor keeps the first renderer
			// found and renderActors all of them.
			renderActor = transform.GetComponentInChildren<MeshRenderer>(true);
			MeshRenderer[] _renderActors = transform.GetComponentsInChildren<MeshRenderer>(true);
			renderActors = new List<Renderer>();
			for (int i = 0; i < _renderActors.Length; i++)
			{
				// Each mesh is moved to the Object2D sorting layer at order 0 so that
				// SetOrderLayer can later place it among the sprites.
				_renderActors[i].sortingLayerName = GameLayer.GetString(GameLayer.SortingLayers.Object2D);
				_renderActors[i].sortingOrder = 0;
				renderActors.Add(_renderActors[i]);
			}
		}
	}

	[ContextMenu("Test_SetMeshRendererTexture")]
	public void Test_SetMeshRendererTexture()
	{
		SetMeshRendererTexture(IconLoader.GetActorMaterialTexture(0), IconLoader.GetActorMaterialAlphaTexture(0));
	}

	/// <summary>
	/// Sets both textures on every collected renderer, so renderActors must already be filled by
	/// SearchMeshRenderer; reading Renderer.material gives each renderer its own material instance
	/// rather than changing the shared asset.
	/// </summary>
	public void SetMeshRendererTexture(Texture _mainTexture, Texture _alphaTexture)
	{
		for (int i = 0; i < renderActors.Count; i++)
		{
			renderActors[i].material.SetTexture("_MainTex", _mainTexture);
			renderActors[i].material.SetTexture("_AlphaTex", _alphaTexture);
		}
	}

	#endregion

	#region FloorBox Action

	[ContextMenu("SetRandomFloorBox")]
	public void SetRandomFloorBox(bool _inCenter)
	{
		FloorBox _floorBox = FloorController.Instance().GetRandomFloorBox(false);
		SetStartFloorBox(_floorBox, true, _inCenter, false);
	}

	/// <summary>
	/// Makes _floorBox the route origin: registers the actor with it, reparents under its actor
	/// layer, optionally snaps the position, and applies the box's sorting order. Ignored while
	/// moving unless _updatePath is true, which is how the update-path methods rebind the origin
	/// mid-route.
	/// </summary>
	public void SetStartFloorBox(FloorBox _floorBox, bool _setPosition = true, bool _inCenter = true, bool _updatePath = false)
	{
		if (_updatePath == false && IsMoving() == true)
		{
			return;
		}

		startFloorBox = _floorBox;
		startFloorBoxIndex = _floorBox.GetID();

		SetCurrentFloorBox(_floorBox);
		SetActorParent(startFloorBox.GetActorLayer());

		if (_setPosition == true)
		{
			if (_inCenter == true)
			{
				tranActor.position = startFloorBox.GetMovePointer().GetFirstPoint().position;
			}
			else
			{
				tranActor.position = startFloorBox.GetMovePointer().GetRandomPoint().position;
			}
		}

		SetOrderLayer(startFloorBox.GetOrderLayer());
	}

	/// <summary>
	/// Cancels coroutines (idle wait, building stay, attack loop), shows the actor and halts
	/// tweens, so a new route starts from a clean state.
	/// </summary>
	public void StopAllAction()
	{
		StopALLCoroutines();
		ShowActor(true);
		StopMove();
	}

	/// <summary>
	/// Order matters: stopping first clears isMoving, which lets UpdateMovePath rebuild from the
	/// current box and StartMove accept the new list.
	/// </summary>
	public void SetRealMoveToFloorBox(FloorBox _floorBox, bool _inCenter = true, int _customerIndex = -1)
	{
		StopAllAction();
		SetEndFloorBox(_floorBox);
		UpdateMovePath(false, _inCenter, _customerIndex);
		StartMove(false);
	}

	/// <summary>
	/// Walks to the point of the monster's box nearest the monster's face point, then appends one
	/// more step onto the face point itself, so the route ends at the monster.
	/// </summary>
	public void SetRealMoveToMonster(ActorObject _monster)
	{
		StopAllAction();
		FloorBox _floorBox = _monster.GetMover().GetCurrFloorBox();
		SetMoveToMonster(_monster);
		SetEndFloorBox(_floorBox);
		MovePointer _movePointer = _floorBox.GetMovePointer();
		int _nearPointID = _movePointer.GetNearPointID(_monster.GetFacePoint());
		UpdateMonsterMovePath(_monster, _nearPointID);
		AddMoveAction(MovePoint.MoveType.MOVE, _floorBox, _monster.GetFacePoint(), 100);
		StartMove(false);
	}

	[ContextMenu("SetEndRandomFloorBox")]
	public void SetEndRandomFloorBox(bool _inCenter = true)
	{
		FloorBox _floorBox = FloorController.Instance().GetRandomSideFloorBox(startFloorBox, false);
		SetMoveToFloorBox(_floorBox, _inCenter);
	}

	/// <summary>
	/// Sets the destination and rebuilds moveActions without starting to move. A _customerIndex
	/// other than -1 chooses the destination point inside the end box.
	/// </summary>
	public void SetMoveToFloorBox(FloorBox _floorBox, bool _inCenter = true, bool _updatePath = false, int _customerIndex = -1)
	{
		if (_updatePath == false && IsMoving() == true)
		{
			return;
		}
		endFloorBox = _floorBox;
		endFloorBoxIndex = _floorBox.GetID();
		SearchBestPath(_inCenter, _customerIndex);
	}

	#endregion

	#region Search Path with WorldPath

	/// <summary>
	/// Logs the pair and returns the raw box-ID route with the same flag SearchBestPath passes.
	/// </summary>
	public List<int> Test_SearchWorldPath(int _start, int _end)
	{
		Debug.Log(_start + " -> " + _end);
		return FloorController.Instance().SearchWorldPath(_start, _end , true);
	}

	#endregion

	#region Search Path with Path

	/// <summary>
	/// Rebuilds moveActions from startFloorBox to endFloorBox; with either unset the list is left
	/// unchanged. A one-element result from either search can be a MovePointer.Result status code
	/// rather than an ID, so it is checked before the list is read as a route.
	/// </summary>
	public void SearchBestPath(bool _inCenter = true, int _customerIndex = -1)
	{
		if (startFloorBox != null && endFloorBox != null)
		{
			int _start = startFloorBox.GetID();
			int _end = endFloorBox.GetID();
			FloorController _floorController = FloorController.Instance();
			List<int> _paths = _floorController.SearchWorldPath(_start, _end, true);
			moveActions = new List<MoveAction>();

			if (_paths != null && _paths.Count == 1)
			{
				switch ((MovePointer.Result)_paths[0])
				{
					// Start and end are the same box: the list stays empty, so NextPointAndAction
					// goes straight to stopping and DoWork.
					case MovePointer.Result.SAME_PATH:
						{
							NextPointAndAction();
							return;
						}
					// No walkable route between the boxes: the actor jumps directly to the end box
					// instead.
					case MovePointer.Result.CANNOT_FINED_PATH:
						{
							ClearALLMoveAction();
							FlyTo(_start, _end);
							return;
						}
				}
			}

			int _nearStartPointID = 0;
			int _nearEndPointID = 0;
			int _nextPointIndex = 0;
			// Begins at the actor's own position; after each box it becomes that box's exit point,
			// so the next box is entered at the point nearest to where this one was left.
			Transform _lastTranPoint = tranActor;
			FloorBox _prevFloorBox = null;

			// get move action
			for (int i = 0; i < _paths.Count; i++)
			{
				FloorBox _floorBox = _floorController.GetFloorBox(_paths[i]);
				MovePointer _movePointer = _floorBox.GetMovePointer();
				// Entry point: the point of this box nearest the previous exit, or nearest the
				// actor for the first box.
				_nearStartPointID = _movePointer.GetNearPointID(_lastTranPoint);

				// The exit is found in two hops: the next box's point nearest this box's entry,
				// then this box's point nearest that one. For example, if entry is point 3 and the
				// next box's nearest point to it is 1, the exit is whichever point here lies
				// closest to that point 1.
				if (i + 1 < _paths.Count)
				{
					FloorBox _nextFloorBox = _floorController.GetFloorBox(_paths[i + 1]);
					MovePointer _nextMovePointer = _nextFloorBox.GetMovePointer();
					_nearEndPointID = _nextMovePointer.GetNearPointID(_movePointer.GetMovePoint(_nearStartPointID));

					_nextPointIndex = _movePointer.GetNearPointID(_nextMovePointer.GetMovePoint(_nearEndPointID));
					_lastTranPoint = _movePointer.GetMovePoint(_nextPointIndex);
				}
				else
				{
					// Final box: an explicit point index wins, otherwise point 0 for the centre or
					// a random point.
					if (_customerIndex != -1)
					{
						_nextPointIndex = _customerIndex;
					}
					else
					{
						_nextPointIndex = (_inCenter == true) ? 0 : _movePointer.GetRandomPointID();
					}
				}

				List<int> _pathIDs = _movePointer.SearchPath(_nearStartPointID, _nextPointIndex);

				if (_pathIDs != null && _pathIDs.Count == 1)
				{
					switch ((MovePointer.Result)_pathIDs[0])
					{
						case MovePointer.Result.SAME_PATH:
							{
								// already on the point: still a step into this box, or an empty walk never ends
								_pathIDs = new List<int> { _nearStartPointID };
								break;
							}
						// Any box that cannot be crossed aborts the whole route and falls back to
						// a direct jump to the end box.
						case MovePointer.Result.CANNOT_FINED_PATH:
							{
								ClearALLMoveAction();
								FlyTo(_start, _end);
								return;
							}
					}
				}

				for (int k = 0; k < _pathIDs.Count; k++)
				{
					MovePoint.MoveType _moveType = MovePoint.MoveType.MOVE;
					// Only the first step inside a new box takes its move type from
					// FloorController for that box pair, such as a jump; every other step is a
					// plain move.
					if (i != 0 && k == 0 && _prevFloorBox != null)
					{
						_moveType = _floorController.GetNextFloorBoxMoveType(_prevFloorBox.GetID(), _floorBox.GetID());
					}

					AddMoveAction(_moveType, _floorBox, _movePointer.GetMovePoint(_pathIDs[k]));
				}

				_prevFloorBox = _floorBox;
			}

			// remove repeat path
			if (moveActions.Count > 1)
			{
				// The first step is dropped when it is no closer than the second, measured from
				// the actor or from its jump layer, so the actor does not walk back to a point it
				// has already passed. E.g. actor at x 0, step 0 at x -1, step 1 at x 0.5: 1 >=
				// 0.5, so step 0 is removed; with step 1 at x 2 instead, 1 >= 2 fails and it
				// stays.
				if (Vector2.Distance(tranActor.position, moveActions[0].movePoint) >= Vector2.Distance(tranActor.position, moveActions[1].movePoint) ||
					Vector2.Distance(tranChild.position, moveActions[0].movePoint) >= Vector2.Distance(tranChild.position, moveActions[1].movePoint))
				{
					moveActions.RemoveAt(0);
				}
			}
		}
	}

	/// <summary>
	/// Appends one step; the overload with _pointIndex also sets the step's point index, which
	/// MoveTo copies into pointIndex.
	/// </summary>
	public void AddMoveAction(MovePoint.MoveType _moveType, FloorBox _floorBox, Transform _point)
	{
		MoveAction _moveAction = new MoveAction();
		_moveAction.Init(_moveType, _floorBox, _point);
		moveActions.Add(_moveAction);
	}

	public void AddMoveAction(MovePoint.MoveType _moveType, FloorBox _floorBox, Transform _point, int _pointIndex)
	{
		MoveAction _moveAction = new MoveAction();
		_moveAction.Init(_moveType, _floorBox, _point, _pointIndex);
		moveActions.Add(_moveAction);
	}

	/// <summary>
	/// Assigns a new list rather than clearing, so any earlier reference to the old list keeps its
	/// contents.
	/// </summary>
	public void ClearALLMoveAction()
	{
		moveActions = new List<MoveAction>();
	}

	#endregion

	#region Action State

	[ContextMenu("StartMove")]
	public void StartMove(bool _replay = false)
	{
		if (IsMoving() == true)
		{
			return;
		}
		actionIndex = 0;
		if (moveActions.Count > 0)
		{
			// On replay the actor is first snapped to the centre of the box the route begins in,
			// when it stands in a different box.
			if (_replay == true && GetFloorBoxIndex() != moveActions[0].floorBoxIndex)
			{
				FloorBox _floorBox = FloorController.Instance().GetFloorBox(moveActions[0].floorBoxIndex);
				SetStartFloorBox(_floorBox, true, true, false);
			}
			isMoving = true;
			MoveTo();
		}
	}

	[ContextMenu("RePlay")]
	public void RePlay()
	{
		StartMove(true);
	}

	/// <summary>
	/// Starts the tween for moveActions[actionIndex]; its completion calls NextPointAndAction,
	/// which calls back here, so one route runs as a chain of single-step tweens.
	/// </summary>
	public void MoveTo()
	{
		LeanTween.pause(tranActor.gameObject);
		LeanTween.cancel(tranActor.gameObject);

		// A step whose target transform is null makes the route be rebuilt from the current box
		// and restarted instead of tweening.
		if (AutoUpdateMovePath(moveActions[actionIndex].tranPoint) == true)
		{
			return;
		}
		
		tranMoveTo = moveActions[actionIndex].tranPoint;
		pointIndex = moveActions[actionIndex].pointIndex;
		SetActorParent(moveActions[actionIndex].floorBox.GetActorLayer());
		Vector3 _from = tranActor.position;
		Vector3 _to = tranMoveTo.position;
		// The step duration depends on this distance, so it must be set before GetMoveSpeed is
		// called.
		pointDistance = Vector2.Distance(_from, _to);
		moveSpeed = GetMoveSpeed();

		// FlipY must run before Flip, because Flip reads isFlip to choose the mirror sign.
		FlipY((_to.y > _from.y) ? true : false);
		Flip((_to.x > _from.x) ? true : false);

		switch (moveActions[actionIndex].moveType)
		{
			case MovePoint.MoveType.MOVE:
				// Entering a different box only raises the sorting order to the step's value,
				// keeping the actor at least at its current order while crossing; within the same
				// box the box's own order is applied.
				if (nowFloorBoxIndex != moveActions[actionIndex].floorBoxIndex)
				{
					SetOrderLayer(moveActions[actionIndex].orderLayer, GetOrderLayer());
				}
				else
				{
					SetOrderLayer(GetCurrFloorBox().GetOrderLayer());
				}
				PlayMove();
				break;
			case MovePoint.MoveType.JUMPUP:
				SetOrderLayer(moveActions[actionIndex].orderLayer, GetOrderLayer());
				PlayJumpUp();
				break;
			case MovePoint.MoveType.JUMPDOWN:
				SetOrderLayer(moveActions[actionIndex].orderLayer, GetOrderLayer());
				PlayJumpDown();
				break;
			default:
                SetOrderLayer(GetCurrFloorBox().GetOrderLayer());
				break;
		}

		LeanTween.move(tranActor.gameObject, tranMoveTo, moveSpeed).setOnComplete(delegate ()
		{
			NextPointAndAction();
		});
	}

	/// <summary>
	/// Returns true when it has taken over: with a null target it stops, rebuilds toward the centre
	/// of the stored end box and restarts.
	/// </summary>
	public bool AutoUpdateMovePath(Transform _tran)
	{
		if (_tran == null)
		{
			StopMove();
			UpdateMovePath(false, true, -1);
			StartMove(false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Called when a step's tween finishes. It makes the finished step's box current, and if steps
	/// remain and the actor is still moving, advances one step. If isMoving was cleared meanwhile
	/// it returns without finishing, so a stopped route never reaches DoWork. An empty or completed
	/// list stops the actor, drops speed-up and calls DoWork.
	/// </summary>
	public void NextPointAndAction()
	{
		if (moveActions != null && moveActions.Count > 0)
		{
            BoxSetRest();

			SetCurrentFloorBox(moveActions[actionIndex].floorBox);
			if (actionIndex + 1 < moveActions.Count)
			{
				if (IsMoving() == true)
				{
					actionIndex += 1;
					LeanTween.pause(tranActor.gameObject);
					LeanTween.cancel(tranActor.gameObject);
					MoveTo();
				}
				return;
			}
		}

		actionIndex = 0;
		StopMove();
		SetSpeedUp(false);
		DoWork();
	}

	public void SetEndFloorBox(FloorBox _floorBox)
	{
		endFloorBox = _floorBox;
		endFloorBoxIndex = _floorBox.GetID();
	}

	public void SetMoveToMonster(ActorObject _monster)
	{
		monster = _monster;
	}

	/// <summary>
	/// Rebuilds the route from the box the actor stands in now. _updateEndPath true picks a fresh
	/// random neighbouring box; false reuses endFloorBoxIndex. Passing _updatePath true to both
	/// setters gets past their isMoving checks.
	/// </summary>
	public void UpdateMovePath(bool _updateEndPath = false, bool _inCenter = true, int _customerIndex = -1)
	{
		actionIndex = 0;
		currentFloorBox = FloorController.Instance().GetFloorBox(nowFloorBoxIndex);
		SetStartFloorBox(currentFloorBox, false, false, true);

		FloorBox _floorBox = null;
		if (_updateEndPath) // Move on World
		{
			_floorBox = FloorController.Instance().GetRandomSideFloorBox(startFloorBox, false);
		}
		else // Move to Floor
		{
			_floorBox = FloorController.Instance().GetFloorBox(endFloorBoxIndex);
		}
		SetMoveToFloorBox(_floorBox, _inCenter, true, _customerIndex);
	}

	/// <summary>
	/// Like UpdateMovePath toward the stored end box, with the destination fixed to point
	/// _nearPointID of that box.
	/// </summary>
	public void UpdateMonsterMovePath(ActorObject _monster, int _nearPointID)
	{
		actionIndex = 0;
		currentFloorBox = FloorController.Instance().GetFloorBox(nowFloorBoxIndex);
		SetStartFloorBox(currentFloorBox, false, false, true);
		FloorBox _floorBox = FloorController.Instance().GetFloorBox(endFloorBoxIndex);
		SetMoveToFloorBox(_floorBox, false, true, _nearPointID);
	}

	/// <summary>
	/// Rebinds the origin to the current box without moving it; unlike the update-path methods it
	/// is ignored while moving.
	/// </summary>
	public void UpdateStartFloorBox()
	{
		actionIndex = 0;
		currentFloorBox = FloorController.Instance().GetFloorBox(nowFloorBoxIndex);
		SetStartFloorBox(currentFloorBox, false, false, false);
	}

	public void StartIdleDelayMoveAgain(float _delay = 0)
	{
		StartCoroutine(IEnumIdleDelayMoveAgain(_delay));
	}

	private IEnumerator IEnumIdleDelayMoveAgain(float _delay = 0)
	{
		// A delay of 0 or less waits zero seconds; otherwise a random float between _delay and
		// _delay + 2, so 1 gives a wait between 1 and 3 seconds.
		float iDelaySec = (_delay <= 0) ? 0 : UnityEngine.Random.Range(_delay, _delay + 2);
		yield return new WaitForSeconds(iDelaySec);
		// Wanders to a random neighbouring box, landing at its centre or at a random point with
		// equal odds.
		UpdateMovePath(true, (UnityEngine.Random.Range(0, 2) == 0) ? true : false);
		StartMove(false);
	}

	public void InBuilding()
	{
		StartCoroutine(IEnumInBuilding());
	}

	private IEnumerator IEnumInBuilding()
	{
		ShowActor(false);
		// Integer overload of Random.Range, so the stay inside lasts 3, 4 or 5 whole seconds.
		float iDelaySec = UnityEngine.Random.Range(3, 6);
		yield return new WaitForSeconds(iDelaySec);
		ShowActor(true);
		UpdateMovePath(true, true);
		StartMove(false);
	}

	/// <summary>
	/// Cancels the position and hit-bounce tweens and clears isMoving; tweens on tranChild and the
	/// shadow are not cancelled here.
	/// </summary>
	public void StopMove()
	{
		if (tranActor)
		{
			LeanTween.pause(tranActor.gameObject);
			LeanTween.cancel(tranActor.gameObject);
		}
		if (tranPointY)
		{
			LeanTween.pause(tranPointY.gameObject);
			LeanTween.cancel(tranPointY.gameObject);
		}
		isMoving = false;
	}

	[ContextMenu("Test_FlyTo")]
	public void Test_FlyTo()
	{
		StopMove();
		ClearALLMoveAction();
		FlyTo(0, 1);
	}

	/// <summary>
	/// One direct tween to the end box's first point, drawn at sorting order 500; on completion the
	/// end box becomes the start and NextPointAndAction runs, which with the cleared list that both
	/// callers leave goes straight to DoWork.
	/// </summary>
	public void FlyTo(int _start, int _end)
	{
		LeanTween.pause(tranActor.gameObject);
		LeanTween.cancel(tranActor.gameObject);
		FloorBox _fFloorBox = FloorController.Instance().GetFloorBox(_end);

		Vector3 _from = tranActor.position;
		Vector3 _to = _fFloorBox.GetMovePointer().GetFirstPoint().position;
		FlipY((_to.y > _from.y) ? true : false);
		Flip((_to.x > _from.x) ? true : false);

		SetOrderLayer(500);

		GetActor().PlayAction(ActorSpriteAnimation.ActionType.JUMP);
		// The duration is the moveSpeed left by the last step, not one computed from this
		// distance.
		LeanTween.move(tranActor.gameObject, _to, moveSpeed).setOnComplete(delegate ()
		{
			SetStartFloorBox(_fFloorBox, true, true, false);
			NextPointAndAction();
		});
	}

	/// <summary>
	/// Decides what happens at the end of a route. A monster removes a random storage item and
	/// deletes itself. A worker with work starts fighting or working, hidden while inside STORE,
	/// SHOP and DEFENCE boxes; one without work may enter a building, or waits and wanders again.
	/// </summary>
	public void DoWork()
	{
		if (actorObject.IsMonster() == true)
		{
			actorObject.StopMove();
			actorObject.RandomKillStorageItem();
			actorObject.Delete();
            BoxClose();
        }
		else
		{
			if (actorObject.GetWorker().HadWork() == true)
			{
                BoxSetWork();
                if (actorObject.GetWorker().IsFighter() == true)
				{
					actorObject.GetWorker().StartFight();
					ShowActor(true);
				}
				else
				{
					actorObject.GetWorker().StartWork();
					switch (GetCurrFloorBox().GetFloorBoxType())
					{
						case FloorBox.FloorBoxType.NULL:
						case FloorBox.FloorBoxType.TREE:
						case FloorBox.FloorBoxType.FOOD:
						case FloorBox.FloorBoxType.FARM:
						case FloorBox.FloorBoxType.MONSTER:
						case FloorBox.FloorBoxType.RUBBLISH:
						case FloorBox.FloorBoxType.LUCKDROP:
						case FloorBox.FloorBoxType.BUILD:
							ShowActor(true);
							break;
						case FloorBox.FloorBoxType.STORE:
						case FloorBox.FloorBoxType.SHOP:
						case FloorBox.FloorBoxType.DEFENCE:
							ShowActor(false);
							break;
						default:
							ShowActor(true);
							break;
					}
				}
			}
			else
			{
				// Half the time, when the last step targeted point 0 of a box whose type is not in
				// the list below, the actor goes inside it for a few seconds; in all other cases
				// it waits and wanders.
				if (pointIndex == 0 && UnityEngine.Random.Range(0, 2) == 0)
				{
					switch (GetCurrFloorBox().GetFloorBoxType())
					{
						case FloorBox.FloorBoxType.NULL:
						case FloorBox.FloorBoxType.TREE:
						case FloorBox.FloorBoxType.FOOD:
						case FloorBox.FloorBoxType.FARM:
						case FloorBox.FloorBoxType.MONSTER:
						case FloorBox.FloorBoxType.RUBBLISH:
						case FloorBox.FloorBoxType.WAR:
						case FloorBox.FloorBoxType.LUCKDROP:
						case FloorBox.FloorBoxType.BUILD:
							break;
						default:
							InBuilding();
							return;
					}
				}
				StartIdleDelayMoveAgain();
			}
		}
	}

	/// <summary>
	/// Attacks the monster in the current box if there is one; otherwise moves on along the war
	/// path.
	/// </summary>
	public void DoWar()
	{
		if (GetCurrFloorBox().HadMonster() == true)
		{
			actorObject.GetWar().SetTaregt(GetCurrFloorBox().GetMonster());
			DoAttackEnemy();
		}
		else
		{
			PassWarFloorBox();
		}
	}

	/// <summary>
	/// When FloorController returns no box for the next war path index, the actor stays where it
	/// is.
	/// </summary>
	public void PassWarFloorBox()
	{
		int _warPathIndex = actorObject.GetWar().GetNextWarPathIndex();
		FloorBox _floorBox = FloorController.Instance().GetFloorBoxWithWarPathIndex(_warPathIndex);
		if (_floorBox != null)
		{
			UpdateStartFloorBox();
			SetMoveToFloorBox(_floorBox, true);
			StartMove(false);
		}
	}

	public void DoAttackEnemy()
	{
		StartCoroutine(IEnumAttackEnemy());
	}

	/// <summary>
	/// One attack per pass, repeated once a second until the actor or its target dies; a dead actor
	/// is hidden, and a dead target sends it on along the war path.
	/// </summary>
	private IEnumerator IEnumAttackEnemy()
	{
		if (actorObject.GetWar().AttackTarget() == true)
		{
		}

		if (actorObject.GetWar().IsDie() == true)
		{
			LockActor(true);
		}
		else if (actorObject.GetWar().TargetIsDie() == true)
		{
			PassWarFloorBox();
		}
		else
		{
			yield return new WaitForSeconds(1f);
			DoAttackEnemy();
		}
	}

	/// <summary>
	/// Locking hides the actor and unlocking shows it.
	/// </summary>
	public void LockActor(bool _lock)
	{
		ShowActor(!_lock);
	}

	#endregion

	#region Action of Show Actor

	/// <summary>
	/// Callers pass true when the target lies to the right. The sign is inverted when moving up:
	/// right and down gives scale x -1, right and up gives +1. For non-monsters the speech box is
	/// then turned with GoLeft and GoRight according to the 3D rotation and the new sign.
	/// </summary>
	public void Flip(bool _flip)
	{
		if (IsFlipedY() == true)
		{
			tranFlip.localScale = new Vector3(_flip ? 1 : -1, 1, 1);
		}
		else
		{
			tranFlip.localScale = new Vector3(_flip ? -1 : 1, 1, 1);
		}

		if (actorObject.IsMonster() == false)
		{
			if (tranRotate3D.localEulerAngles.x < 200 && tranFlip.localScale.x > 0)
			{
				GoLeft();

			}
			else if (tranRotate3D.localEulerAngles.x > 200 && tranFlip.localScale.x < 0)
			{
				//角色朝向改變
				GoLeft();

			}
			else
			{
				GoLeft();
				GoRight();
			}


		}
	}

	/// <summary>
	/// Callers pass true when the target lies higher. The value is stored for Flip and sent to the
	/// sprite, and for 3D models picks one of two fixed rotations.
	/// </summary>
	public void FlipY(bool _flip)
	{
		isFlip = _flip;
		GetActor().SetActorSpriteFlip(_flip);
		if (use3DModel)
		{
			if (_flip)
			{
				tranRotate3D.localEulerAngles = new Vector3(-25, 50, -25);
			}
			else
			{
				tranRotate3D.localEulerAngles = new Vector3(25, -128, 25);
			}
		}
	}

	/// <summary>
	/// The 2D shadow is switched together with the sprite layer, so the two never disagree.
	/// </summary>
	public void ShowActor(bool _show)
	{
		GetActorSpriteLayer().gameObject.SetActive(_show);
		if (use2DShadow)
		{
			actorShadow.gameObject.SetActive(_show);
		}
	}

	public void PlayIdle()
	{
		GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
	}

	/// <summary>
	/// MOVE when tranChild rests at zero; a jump type while an arc tween has yet to bring it back.
	/// </summary>
	public MovePoint.MoveType moveState;
	/// <summary>
	/// If a jump was cut off mid-arc, eases tranChild back to zero over this step's duration before
	/// marking the state MOVE.
	/// </summary>
	public void PlayMove()
	{
		if (IsShowActor() == false)
		{
			ShowActor(true);
		}

		if (moveState != MovePoint.MoveType.MOVE)
		{
			LeanTween.pause(tranChild.gameObject);
			LeanTween.cancel(tranChild.gameObject);
			LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0, 0), moveSpeed).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
			{
				tranChild.localPosition = new Vector3(0, 0, 0);
				moveState = MovePoint.MoveType.MOVE;
			});
		}
		//
		GetActor().PlayAction(ActorSpriteAnimation.ActionType.MOVE);
	}

	public void PlayJumpUp()
	{
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		moveState = MovePoint.MoveType.JUMPUP;
		// tranChild rises 0.75 of the step distance in the first 60% of the step and falls back in
		// the last 40%. E.g. a 2-unit step lasting 1 second peaks 1.5 units up at 0.6 seconds and
		// lands at 1.0, when the position tween ends.
		LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, pointDistance * 0.75f, 0), moveSpeed * 0.6f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
		{
			LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0, 0), moveSpeed * 0.4f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate ()
			{
				tranChild.localPosition = new Vector3(0, 0, 0);
				moveState = MovePoint.MoveType.MOVE;
			});
		});
		//
		if (use2DShadow == true)
		{
			// The shadow shrinks to 0.7 and regrows on the same timing, so it is smallest at the
			// top of the arc.
			LeanTween.pause(tranShadow.gameObject);
			LeanTween.cancel(tranShadow.gameObject);
			LeanTween.scale(tranShadow.gameObject, new Vector3(0.7f, 0.7f, 0.7f), moveSpeed * 0.6f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
			{
				LeanTween.scale(tranShadow.gameObject, new Vector3(1.0f, 1.0f, 1.0f), moveSpeed * 0.4f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate ()
				{
					tranShadow.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				});
			});
		}
		//
		GetActor().PlayAction(ActorSpriteAnimation.ActionType.JUMP);
	}

	public void PlayJumpDown()
	{
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		// Same arc and shadow as PlayJumpUp; only the recorded moveState differs.
		moveState = MovePoint.MoveType.JUMPDOWN;
		LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, pointDistance * 0.75f, 0), moveSpeed * 0.6f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
		{
			LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0, 0), moveSpeed * 0.4f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate ()
			{
				tranChild.localPosition = new Vector3(0, 0, 0);
				moveState = MovePoint.MoveType.MOVE;
			});
		});
		//
		if (use2DShadow == true)
		{
			LeanTween.pause(tranShadow.gameObject);
			LeanTween.cancel(tranShadow.gameObject);
			LeanTween.scale(tranShadow.gameObject, new Vector3(0.7f, 0.7f, 0.7f), moveSpeed * 0.6f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
			{
				LeanTween.scale(tranShadow.gameObject, new Vector3(1.0f, 1.0f, 1.0f), moveSpeed * 0.4f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate ()
				{
					tranShadow.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				});
			});
		}
		//
		GetActor().PlayAction(ActorSpriteAnimation.ActionType.JUMP);
	}

	public void PlayWork()
	{
	}

	/// <summary>
	/// Closes the speech box and bounces the visible layer 0.1 up and back in 0.1 seconds each way,
	/// restarting from the current position if hit again mid-bounce.
	/// </summary>
	public void PlayHited()
	{
		if (tranPointY)
		{
            LeanTween.pause(tranPointY.gameObject);
			LeanTween.cancel(tranPointY.gameObject);
            BoxClose();
			LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0.1f, 0), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(delegate ()
			{
				LeanTween.moveLocal(tranPointY.gameObject, new Vector3(0, 0, 0), 0.1f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate ()
				{
					tranPointY.localPosition = new Vector3(0, 0, 0);
				});
			});
		}
	}


	public void StopALLCoroutines()
	{
		StopAllCoroutines();
	}

	[ContextMenu("Test_Print3DModelLayer")]
	public void Test_Print3DModelLayer()
	{
		if (use3DModel)
		{
			Debug.Log(renderActors[0].sortingLayerName + " " + renderActors[0].sortingOrder);
		}
	}

	[ContextMenu("Test_Set3DModelLayer")]
	public void Test_Set3DModelLayer()
	{
		if (use3DModel)
		{
			for (int i = 0; i < renderActors.Count; i++)
			{
				renderActors[i].sortingLayerName = GameLayer.GetString(GameLayer.SortingLayers.Object2D);
				renderActors[i].sortingOrder = 1;
			}
		}
	}

	/// <summary>
	/// Records the previous and current floor order and draws every actor renderer one above it:
	/// floor order 10 gives the sprites, meshes and shadow order 11.
	/// </summary>
	public void SetOrderLayer(int _orderLayer)
	{
        prevOrderLayer = nowOrderLayer;
		nowOrderLayer = _orderLayer;
		int _actorOrderLayer = _orderLayer + 1;

		if (use3DModel)
		{
			for (int i = 0; i < renderActors.Count; i++)
			{
                    renderActors[i].sortingOrder = _actorOrderLayer;
			}
		}
		if (use2DShadow)
		{
			actorShadow.sortingOrder = _actorOrderLayer;
		}
		if (sprActors != null)
		{
			for (int i = 0; i < sprActors.Count; i++)
			{
				sprActors[i].sortingOrder = _actorOrderLayer;
			}
		}
	}

	/// <summary>
	/// Raises, never lowers: floor order 10 against current 11 changes nothing (11 &gt; 11 fails),
	/// while floor order 12 sets 13. prevOrderLayer and nowOrderLayer stay as they were.
	/// </summary>
	public void SetOrderLayer(int _orderLayer, int _currentOrderLayer)
	{
		if (_orderLayer + 1 > _currentOrderLayer)
		{
			int _actorOrderLayer = _orderLayer + 1;

			if (use3DModel)
			{
				for (int i = 0; i < renderActors.Count; i++)
				{
					renderActors[i].sortingOrder = _actorOrderLayer;
				}
			}
			if (use2DShadow)
			{
				actorShadow.sortingOrder = _actorOrderLayer;
			}
			if (sprActors != null)
			{
				for (int i = 0; i < sprActors.Count; i++)
				{
					sprActors[i].sortingOrder = _actorOrderLayer;
				}
			}
		}
	}

	#endregion

	#region Set Object on New Layer

	/// <summary>
	/// Moves the actor's registration between boxes. On a change it is removed from the old box's
	/// actor list and reparented to tranSelf, then added to the new box while the now and previous
	/// indices shift. Passing the box that is already current does nothing.
	/// </summary>
	public void SetCurrentFloorBox(FloorBox _floorBox)
	{
		if (currentFloorBox != null && currentFloorBox != _floorBox)
		{
			if (GetActor().IsActor() == true)
			{
				currentFloorBox.RemoveActor(GetActor());
			}
			SetActorParent(null);
		}

		if (currentFloorBox == null || currentFloorBox != _floorBox)
		{
			currentFloorBox = _floorBox;
			prevFloorBoxIndex = nowFloorBoxIndex;
			nowFloorBoxIndex = _floorBox.GetID();
			if (GetActor().IsActor() == true)
			{
				currentFloorBox.AddActor(GetActor());
			}
		}
	}

	public void SetActorParent(Transform _layer)
	{
		if (_layer == null)
		{
			tranActor.SetParent(tranSelf);
		}
		else
		{
			tranActor.SetParent(_layer);
		}
	}

	/// <summary>
	/// Moves the actor under another box's layer and stops any route. With _usePrevPoint the old
	/// local position is reapplied inside the new layer, keeping its offset rather than its world
	/// position; otherwise it goes to the box's first point.
	/// </summary>
	public void SetActorParentWithFloorBox(FloorBox _floorBox, bool _usePrevPoint = false)
	{
		StopMove();
		if (_usePrevPoint == true)
		{
			Vector3 _prevPoint = tranActor.localPosition;
			tranActor.SetParent(_floorBox.GetActorLayer());
			tranActor.localPosition = _prevPoint;
		}
		else
		{
			tranActor.SetParent(_floorBox.GetActorLayer());
			tranActor.position = _floorBox.GetFirstPoint().position;
		}
		SetOrderLayer(_floorBox.GetOrderLayer());
	}

	#endregion

	#region Action of get

	public void SetMoveTime(float _time)
	{
		moveTime = _time;
	}

	public void SetRandomMoveTime()
	{
		// A random float from 50 to 100, which at normal speed is 1 to 2 seconds per unit of
		// distance.
		moveTime = UnityEngine.Random.Range(50f, 100f);
	}

	public void SetSpeedUp(bool _speedUp)
	{
		isSpeedUp = _speedUp;
		GetActor().SetSpeedUp(_speedUp);
	}

	public int GetActorID()
	{
		return GetActor().GetID();
	}

	public int GetFloorBoxIndex()
	{
		if (currentFloorBox != null)
		{
			return currentFloorBox.GetID();
		}
		return -1;
	}

	public int GetStartFloorBoxIndex()
	{
		return startFloorBoxIndex;
	}

	public int GetEndFloorBoxIndex()
	{
		return endFloorBoxIndex;
	}

	public int GetPrevOrderLayer()
	{
		return prevOrderLayer;
	}

	/// <summary>
	/// Reads the live order from the first sprite, or 0 when there are none; the two-argument
	/// SetOrderLayer compares against this.
	/// </summary>
	public int GetOrderLayer()
	{
		if (sprActors != null && sprActors.Count > 0)
		{
			return sprActors[0].sortingOrder;
		}
		return 0;
	}

	public float GetMoveSpeed()
	{
		// Duration in seconds = distance × moveTime × 0.02 × GetSpeedPercent. E.g. 2 units at
		// moveTime 50 take 2 seconds, or 0.5 when sped up.
		float _speed = pointDistance / 1f * moveTime * 0.02f;
		_speed *= GetSpeedPercent();
		return _speed;
	}

    public float GetSpeedPercent()
    {
        // Sped-up actors and actors with work take a quarter of the time per step.
        return (IsSpeedUp() == true || GetActor().GetWorker().HadWork() == true) ? 0.25f : 1;
    }

	public bool IsShowActor()
	{
		return GetActorSpriteLayer().gameObject.activeSelf;
	}

	public bool IsFliped()
	{
		return tranFlip.localScale.x < 0;
	}

	public bool IsFlipedY()
	{
		return isFlip;
	}

	public bool IsSpeedUp()
	{
		return isSpeedUp;
	}

	public bool IsMoving()
	{
		return isMoving;
	}

	public bool IsWorking()
	{
		return GetActor().IsWorking();
	}

    public Transform GetTransform()
    {
        return tranActor;
    }

	public Transform GetFacePoint()
	{
		return tranFacePoint;
	}

    public Transform GetActorSpriteLayer()
    {
        return tranPointY;
    }

	public ActorObject GetActor()
	{
		// Filled on first use from tranSelf and kept afterwards.
		if (actorObject == null)
		{
			actorObject = tranSelf.GetComponent<ActorObject>();
		}
		return actorObject;
	}

	public FloorBox GetCurrFloorBox()
	{
		return currentFloorBox;
	}

	public float GetPercent_MoveTime()
	{
		// Fraction of the route reached: step index 2 of 5 steps gives 2 / 4 = 0.5; routes of zero
		// or one step give 0.
		if (moveActions != null && moveActions.Count > 1)
		{
			return actionIndex / (moveActions.Count - 1.0f);
		}
		return 0;
	}

	#endregion

    /// <summary>
    /// Runs the speech box cycle for non-monsters: each time the countdown runs out the box
    /// toggles, staying open 4 to 5 seconds and closed 15 to 22 seconds.
    /// </summary>
    private void Update()
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        SpeechCD -= Time.deltaTime;

        if(SpeechCD <= 0)
        {
            if(isShowing == true)
            {
                BoxClose();
                isShowing = false;
                SpeechCD = UnityEngine.Random.Range(15f, 22f);
            }
            else
            {
                Show();
                isShowing = true;
                SpeechCD = UnityEngine.Random.Range(4f, 5f);
            }
        }
    }

    /// <summary>
    /// Loads the icon box prefab, parents it under tranChild at unit scale and zero offset, starts
    /// it closed, and schedules the first open after 3 to 10 seconds.
    /// </summary>
    public void SetBox()
    {
        SpeechCD = UnityEngine.Random.Range(3f, 10f);

        Box = Instantiate(Resources.Load("MelsatixPrefabs/IconBox")) as GameObject;
        TheBox = Box.GetComponent<SpeechBoxScript>();

        Box.transform.parent = tranChild;
        Box.transform.localScale = Vector3.one;
        Box.transform.localPosition = Vector3.zero;

        TheBox.Close();
    }

    /// <summary>
    /// Opens only when SettingMapper.Speech_AddOne returns true, and then marks isReallyOpen so
    /// that BoxClose calls Speech_KillOne for this open.
    /// </summary>
    public void Show()
    {
        if(actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            if (SettingMapper.GetInstance().Speech_AddOne() == true)
            {
                TheBox.Open();
                isReallyOpen = true;
            }
        }
    }

    public void GoLeft()
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            TheBox.SeeLeft();
        }
    }
    
    public void GoRight()
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            TheBox.SeeRight();
        }
    }

    /// <summary>
    /// Always closes the box, but calls Speech_KillOne only for an open that was counted, and
    /// clears the flag so the count is released once.
    /// </summary>
    public void BoxClose()
    {
        if (TheBox != null)
        {
            TheBox.Close();
            if(isReallyOpen == true)
            {
                SettingMapper.GetInstance().Speech_KillOne();
                isReallyOpen = false;
            }
        }
    }

    public void BoxSetWork()
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            TheBox.SetWork();
        }
    }

    public void BoxSetRest()
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            TheBox.SetRest();
        }
    }

    public void BoxSetIcon_Time(int Id , float time)
    {
        if (actorObject.IsMonster() == true)
        {
            return;
        }

        if (TheBox != null)
        {
            TheBox.SetIcon_time(Id ,time);
        }
    }

}
