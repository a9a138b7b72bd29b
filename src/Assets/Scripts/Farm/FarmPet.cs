/*
 * Drives a farm pet's idle-and-wander loop on its floor box. Init sets IDEL, which schedules
 * Idel_C after a random delay, and Idel_C picks a random state. MOVE asks the floor box's
 * MovePointer for a path and tweens tranChild point by point, with each tween's completion
 * starting the next until the path ends and the pet returns to IDEL. Vertical facing swaps between
 * two sprite renderers, and horizontal facing mirrors tranChild's x scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;

public class FarmPet : MonoBehaviour {

    public enum FarmPetType {
        NULL,
        CHICKEN,
        PIG,
        SHEEP,
        COW,
        SNOWMAN,
        GOLDFISH,
        RABBIT,
        SHELL
    }

    /// <summary>
    /// The order of these values matters, because they index both rangePoints and ranges.
    /// </summary>
    public enum Range {
        MinX,
        MaxX,
        MinY,
        MaxY
    }

    public enum State {
        IDEL,   // 0
        MOVE,   // 1
    }

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranModel;

    [Header("Sprite")]
    public SpriteRenderer[] sprites;

    [Header("State")]
    public State state;
    public Vector3 targetPoint;
    public bool isMoving;

    [Space(10)]
    public FloorBox floorBox;

    public int actionIndex;
    public List<MoveAction> moveActions;

    [Header("Range")]
    public Transform[] rangePoints;
    public float[] ranges;

    [Header("UIEffect")]
    public SpritesPlusHighlightButton spriteHighlightEffect;

    IEnumerator ienumAction;

    [Header("Setting")]
    public float moveTime = 50;             // 移動時間
    public float idleRangeTime = 3f;       // 放空時間

    public void Init(FloorBox _floorBox) {
        floorBox = _floorBox;
        SetAction(State.IDEL);
    }

    #region Range call
    /// <summary>
    /// Reads x bounds from the MinX and MaxX markers and y bounds from the MinY and MaxY markers,
    /// storing them in Range order for InRange.
    /// </summary>
    [ContextMenu("InitRange")]
    public void InitRange() {
        float minX = GetRangeTran(Range.MinX).localPosition.x;
        float maxX = GetRangeTran(Range.MaxX).localPosition.x;
        float minY = GetRangeTran(Range.MinY).localPosition.y;
        float maxY = GetRangeTran(Range.MaxY).localPosition.y;

        ranges = new float[] { minX, maxX, minY, maxY };
    }
    #endregion

    #region Init SpriteRenderer and HighlightButton
    [ContextMenu("InitALLSpriteRenderer")]
    public void InitALLSpriteRenderer() {
        // Includes inactive children, which matters because FlipY hides one of its two renderers.
        sprites = GetComponentsInChildren<SpriteRenderer>(true);
    }
    #endregion

    #region Effect call
    /// <summary>
    /// The highlight component is fetched on first use, so these calls work even when the field was
    /// not assigned.
    /// </summary>
    public void LockPet(bool _lock) {
        if (spriteHighlightEffect == null) {
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }

        if (_lock) {
            spriteHighlightEffect.Lock(SpritesPlusHighlightButton.ColorStyle.Gray);
        }
        else {
            spriteHighlightEffect.UnLock(SpritesPlusHighlightButton.ColorStyle.Gray);
        }
    }

    public void SetLockColor(int _index) {
        if (spriteHighlightEffect == null) {
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }

        spriteHighlightEffect.SetHue(_index);
    }
    #endregion

    #region Flip call
    [ContextMenu("Flip")]
    public void Test_Flip() {
        Flip(tranChild.localScale.x == 1);
    }

    /// <summary>
    /// Horizontal mirroring is inverted once for a flipped floor box and once more when the second
    /// sprite is shown. Example: box not flipped, sprites[1] hidden and _flip true gives x scale
    /// -1; with sprites[1] shown the same call gives 1.
    /// </summary>
    public void Flip(bool _flip) {
        if (floorBox.IsFliped()) {
            if (IsFlipedY()) {
                tranChild.localScale = new Vector3(_flip ? -1 : 1, 1, 1);
            }
            else {
                tranChild.localScale = new Vector3(_flip ? 1 : -1, 1, 1);
            }
        }
        else {
            if (IsFlipedY()) {
                tranChild.localScale = new Vector3(_flip ? 1 : -1, 1, 1);
            }
            else {
                tranChild.localScale = new Vector3(_flip ? -1 : 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// sprites[0] and sprites[1] are alternative views; IsFlipedY reports whether sprites[1] is the
    /// active one.
    /// </summary>
    public void FlipY(bool _flip) {
        if (_flip) {
            sprites[0].gameObject.SetActive(false);
            sprites[1].gameObject.SetActive(true);
        }
        else {
            sprites[0].gameObject.SetActive(true);
            sprites[1].gameObject.SetActive(false);
        }
    }
    #endregion

    #region Move call

    /// <summary>
    /// The nearest path point to the pet is the start, and a random point from it is the
    /// destination, so _end is overwritten whenever a MovePointer exists. A one-entry result is
    /// first compared with the MovePointer.Result codes. Any other result is treated as point ids
    /// and appended as MOVE actions.
    /// </summary>
    public bool SearchBestPath(int _end) {
        moveActions = new List<MoveAction>();
        int _start = 0;
        int _max = _end;
        
        Transform _tran = tranChild;
        MovePointer mp = floorBox.GetBuildingMovePointer();
        if (mp) {
            _start = mp.GetNearPointID(_tran);
            _max = mp.GetRandomPointID(_start);

            List<int> result = mp.SearchPath(_start, _max);

            // 如果是 1 則會有固定的回傳結果
            if (result != null) {
                if (result.Count == 1) {
                    switch ((MovePointer.Result)result[0]) {
                        // 搜尋不到路時 移動結束
                        case MovePointer.Result.CANNOT_FINED_PATH:
                            return false;

                        case MovePointer.Result.SAME_PATH:
                            // 無法移動
                            return false;
                    }
                }
            }

            // 將這些點 根據 type 放入 moveActions
            for (int i = 0; i < result.Count; i++) {
                AddMoveAction(MovePoint.MoveType.MOVE, floorBox, mp.GetMovePoint(result[i]));
            }

            return true;
        }
        else {
            return false;
        }
    }

    #endregion

    #region SetState
    public void SetRandomAction() {
        SetAction(GetRandomState());
    }

    public void SetAction(State _state) {
        SetState(_state);
        switch (_state) {
            case State.IDEL:
                // The delay is random between 1 s and idleRangeTime. Invoke finds the method by
                // its name string, so renaming Idel_C stops the idle timer from firing.
                Invoke("Idel_C", Random.Range(1f, idleRangeTime));
                break;

            case State.MOVE:
                StartMove();
                break;
        }
    }

    IEnumerator Idel() {
        yield return new WaitForSeconds(Random.Range(1f, idleRangeTime));
        SetRandomAction();
    }

    void Idel_C() {
        SetRandomAction();
    }
    #endregion



    #region Move

    public void AddMoveAction(MovePoint.MoveType _moveType, FloorBox _floorBox, Transform _point) {
        MoveAction ma = new MoveAction();
        ma.Init(_moveType, _floorBox, _point);
        moveActions.Add(ma);
    }

    [ContextMenu("StartMove")]
    public void StartMove() {
        // A failed search goes straight back to IDEL, so the pet waits and tries again later.
        if (SearchBestPath(-1)) {
            actionIndex = 0;

            // 位移處理
            if (moveActions.Count > 0) {
                isMoving = true;
                MoveTo();
            }
        }
        else {
            SetAction(State.IDEL);
        }
    }
    public void MoveTo() {
        // A path point that was destroyed or never set ends the walk and returns the pet to idle.
        if (moveActions[actionIndex].tranPoint == null) {
            SetAction(State.IDEL);
            return;
        }

        Transform target = moveActions[actionIndex].tranPoint;
        Vector3 cur = tranChild.position;
        Vector3 tar = target.position;
        float dist = Vector2.Distance(cur, tar);
        // Duration scales with distance, moveTime and the frame time at the moment of the call.
        // Example: 2 units, moveTime 50 and deltaTime 0.02 give a 2-second tween.
        float tweenTime = dist / 1.0f * moveTime * Time.deltaTime;

        // FlipY runs before Flip because Flip reads IsFlipedY to decide which way to mirror.
        FlipY(tar.y > cur.y);
        Flip(tar.x > cur.x);

        switch (moveActions[actionIndex].moveType) {
            // 可以直接移動
            case MovePoint.MoveType.MOVE:
                break;

            case MovePoint.MoveType.JUMPUP:

                break;

            case MovePoint.MoveType.JUMPDOWN:

                break;
        }

        LeanTween.move(tranChild.gameObject, target, tweenTime)
            .setOnComplete(
            () => {
                NextPointAndAction();
            }
        );
    }

    public void NextPointAndAction() {
        // Advances only while more actions remain and isMoving is still set. The last point resets
        // the index, clears isMoving and schedules idle again.
        if (moveActions != null && moveActions.Count > 0 && actionIndex + 1 < moveActions.Count) {
            if (IsMoving()) {
                actionIndex++;
                MoveTo();
            }
        }
        else {
            actionIndex = 0;
            StopMove();
            SetAction(State.IDEL);
        }
    }

    public void StopMove() {
        isMoving = false;
    }

    #endregion

    /// <summary>
    /// Tests tranChild's local position against the bounds filled by InitRange; both ends are
    /// inclusive.
    /// </summary>
    public bool InRange() {
        Vector3 vec3 = tranChild.localPosition;

        if (vec3.x >= ranges[(int)Range.MinX] &&
            vec3.x <= ranges[(int)Range.MaxX] &&
            vec3.y >= ranges[(int)Range.MinY] &&
            vec3.y <= ranges[(int)Range.MaxY]
        ) {
            return true;
        }

        return false;
    }

    #region Set
    public void SetState(State _state) {
        state = _state;
    }

    public void SetOrderLayer(int _orderLayer) {
        if (sprites != null) {
            for (int i = 0; i < sprites.Length; i++) {
                sprites[i].sortingOrder = _orderLayer;
            }
        }
    }
    #endregion

    #region Get
    public State GetState() {
        return state;
    }

    public bool IsMoving() {
        return isMoving;
    }

    public bool IsFliped() {
        return tranChild.localScale.x < 0;
    }

    public bool IsFlipedY() {
        return sprites[1].gameObject.activeSelf;
    }

    public Transform GetRangeTran(Range _range) {
        return rangePoints[(int)_range];
    }

    public float GetRange(Range _range) {
        return ranges[(int)_range];
    }

    /// <summary>
    /// State has two names, so the int Random.Range(0, 2) yields 0 or 1, giving IDEL and MOVE about
    /// equal odds.
    /// </summary>
    public State GetRandomState() {
        int count = System.Enum.GetNames(typeof(State)).Length;
        return (State)Random.Range(0, count);
    }
    #endregion
}
