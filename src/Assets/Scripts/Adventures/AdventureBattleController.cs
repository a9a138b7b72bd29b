/*
 * Runs a small side-versus-side battle scene. StartGame stores the match settings, resets scores
 * and starts a coroutine that lays out the floor boxes, spawns both groups of actors and then
 * opens the battle round UI. During play, AddScore credits one side, removes a randomly chosen
 * opposing actor with a death animation and reports when a side reaches bestRound. The actor
 * lists, cached selected actors, scores and running coroutine are shared state. ClearBattleRoom,
 * also reached through Show(false), stops the coroutine and destroys actors and floors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Controller
public class AdventureBattleController : MonoBehaviour {

    public static AdventureBattleController adventureBattleController;

    [Header("Layer")]
    public Transform tranFloorLayer;
    public Transform tranBGUVPlane;

    [Header("BGColor")]
    public SpriteRenderer spriteBG;
    public List<Color> colorBGs;

    [Header("FloorBox")]
    public List<AdventureFloorBox> floorBoxs;

    [Space(5)]
    public AdventureFloorBox centerFloorBox;
    public AdventureFloorBox selfFloorBox;
    public AdventureFloorBox enemyFloorBox;

    [Space(5)]
    public List<ActorObject> selfActor;
    public List<ActorObject> enemyActor;
    public List<ActorObject> delSelfActor;
    public List<ActorObject> delEnemyActor;

    public ActorObject selectedSelfActor;
    public ActorObject selectedEnemyActor;

    [Header("State")]
    public int floorBoxID;      // 開啟的第幾個格子
    public int adventureID;     // 正在進行第幾個冒險
    public Floor.FloorType floorType;
    public GameData_Actor.ActorType enemy;
    public int bestRound;
    public int round = 1;
    public int selfScore;
    public int enemyScore;

    /// <summary>
    /// Outcome of the last finished match, set by AddScore or SetGameLose and read through
    /// GetRevertType.
    /// </summary>
    public RevertType revertType;

    public enum RevertType {
        LOSE,
        DRAW,
        WIN
    }

    public Vector3 prevPoint;    // 紀錄關閉時的座標
    /// <summary>
    /// Z given to the controller's position whenever Show(true) places it at prevPoint; the x and y
    /// come from prevPoint.
    /// </summary>
    public static float DEFAULT_POINT_Z = 99f;

    /// <summary>
    /// Handle of the layout coroutine, kept so StopCreateFloorBox can stop it; set to null once
    /// stopped.
    /// </summary>
    IEnumerator ienumCreateFloorBox;
    
    private void Awake() {
        if (adventureBattleController == null) {
            adventureBattleController = this;
            DontDestroyOnLoad(this);
        }
        else {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Unity's overloaded bool test is false for a destroyed object. This returns null both when no
    /// instance exists and when the stored one was destroyed.
    /// </summary>
    public static AdventureBattleController Instance() {
        if (adventureBattleController) {
            return adventureBattleController;
        }

        return null;
    }

    // Use this for initialization
    void Start() {
        
    }

    /// <summary>
    /// 開始遊戲 塞入 FloorBox
    /// </summary>
    public void StartGame(int _fbID, int _adventureID, Floor.FloorType _floorType, GameData_Actor.ActorType _enemy, int _bestRound) {
        floorBoxID = _fbID;
        adventureID = _adventureID;
        floorType = _floorType;
        enemy = _enemy;
        bestRound = _bestRound;
        
        selfScore = 0;
        enemyScore = 0;
        round = 1;

        // Stops any layout coroutine still running from an earlier start, so two of them cannot
        // place floors and spawn actors at the same time.
        StopCreateFloorBox();

        ienumCreateFloorBox = IEnumCreateFloorBox();
        StartCoroutine(ienumCreateFloorBox);
    }

    // 動畫
    IEnumerator IEnumCreateFloorBox() {
        // 初始化 盤面
        if (floorType == Floor.FloorType.FloorNULL) {
            // FloorNULL means pick at random. The int overload of Random.Range excludes its upper
            // bound, so with fbCount enum values the cast receives an integer from 0 to fbCount -
            // 2.
            int fbCount = System.Enum.GetValues(typeof(Floor.FloorType)).Length;
            floorType = (Floor.FloorType)Random.Range(0, fbCount - 1);
        }

        for (int i = 0; i < floorBoxs.Count; i++) {
            floorBoxs[i].SetFloor(floorType);

            // Every box except index 4 gets a random vertical offset of either 0 or 0.5; index 4
            // keeps its current height.
            if (i != 4) {
                floorBoxs[i].SetFloorBoxPointY(Random.Range(0, 2) == 0 ? 0f : 0.5f);
            }

            // Actors are spawned partway through the loop, when indexes 2 and 6 are reached. Both
            // sides get bestRound actors. Enemies go to enemyFloorBox, and the player side uses
            // BetaActor on selfFloorBox.
            if (i == 2) {//敵方生成人
                LoadEnemy(enemy, bestRound);
            }
            else if (i == 6) {//我方生成人
                LoadActor(GameData_Actor.ActorType.BetaActor, bestRound);
            }

            // Each box waits 0.1 s, so n boxes take n × 0.1 s, followed by a 0.2 s pause before
            // the round UI opens.
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.2f);

        // 顯示 戰鬥回合
        Adventure2DUI.Instance().ShowBattleRoomUI(true);
        
        yield return null;
    }

    public void StopCreateFloorBox() {
        if (ienumCreateFloorBox != null) {
            StopCoroutine(ienumCreateFloorBox);
            ienumCreateFloorBox = null;
        }
    }

    [ContextMenu("Test_InitFloorBoxArea")]
    public void Test_InitFloorBoxArea() {
        InitFloorBoxArea(Floor.FloorType.FloorNULL);
    }

    /// <summary>
    /// Same layout as the coroutine, but done in one call and without spawning actors.
    /// </summary>
    public void InitFloorBoxArea(Floor.FloorType _floorType) {
        if (_floorType == Floor.FloorType.FloorNULL) {
            int fbCount = System.Enum.GetValues(typeof(Floor.FloorType)).Length;
            _floorType = (Floor.FloorType)Random.Range(0, fbCount - 1);
        }
        
        for (int i = 0; i < floorBoxs.Count; i++) {
            floorBoxs[i].SetFloor(_floorType);

            if (i != 4) {
                floorBoxs[i].SetFloorBoxPointY(Random.Range(0, 2) == 0 ? 0f : 0.5f);
            }
        }
    }

    public void CleanFloor() {
        for (int i = 0; i < floorBoxs.Count; i++) {
            floorBoxs[i].CleanFloor();
        }
    }

    #region Actor Method
    /// <summary>
    /// Destroys the previous self actors first. It then creates _count instances of the actor model
    /// under the self floor box's sit point, each at a random local offset within ±0.4 on x and y.
    /// </summary>
    public void LoadActor(GameData_Actor.ActorType _actor, int _count) {
        CleanActor();
        
        // 最多只有 _count 個
        List<Vector3> vecs = new List<Vector3>();
        for (int i = 0; i < _count; i++) {
            vecs.Add(Vector3.zero + new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.4f, 0.4f), 0));
        }

        // 點的排序規則
        vecs.Sort(delegate (Vector3 a, Vector3 b) {
            if (a.y == b.y) {
                if (a.x == b.x) {
                    return 0;
                }

                if (a.x > b.x) {
                    return 1;
                }
                else {
                    return -1;
                }
            }
            else {
                if (a.y > b.y) {
                    return -1;
                }
                else {
                    return 1;
                }
            }
        });
        
        // New lists replace the old ones; the old actors were already destroyed by CleanActor
        // above.
        selfActor = new List<ActorObject>();
        delSelfActor = new List<ActorObject>();
        GameObject actorModel = ActorController.Instance().GetActorModel(_actor);

        for (int i = 0; i < _count; i++) {
            GameObject actor = Instantiate(actorModel, Vector3.zero, Quaternion.identity);
            actor.name = string.Format("Actor_{0}", selfActor.Count);

            actor.transform.SetParent(selfFloorBox.GetSitPoint());
            actor.transform.localPosition = vecs[i];
            actor.transform.localEulerAngles = Vector3.zero;
            actor.transform.localScale = Vector3.one;
            actor.SetActive(true);

            ActorObject ao = actor.GetComponent<ActorObject>();
            ao.SetOrderLayer(selfFloorBox.GetOrderLayer() + i);
            // Self actors are flipped on both axes; enemies are left unflipped.
            ao.SetFlipY(true);
            ao.SetFlip(true);

            selfActor.Add(ao);
        }
    }

    /// <summary>
    /// Destroys both live and already-killed self actors. Killed ones are kept in delSelfActor so
    /// their bodies stay until this runs. Null or destroyed entries are skipped.
    /// </summary>
    public void CleanActor() {
        if (selfActor != null) {
            for (int i = 0; i < selfActor.Count; i++) {
                if (selfActor[i] != null) {
                    Destroy(selfActor[i].gameObject);
                }
            }
        }

        if (delSelfActor != null) {
            for (int i = 0; i < delSelfActor.Count; i++) {
                if (delSelfActor[i] != null) {
                    Destroy(delSelfActor[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of LoadActor for the enemy side. The sort differs only in ordering equal-y points by
    /// x descending.
    /// </summary>
    public void LoadEnemy(GameData_Actor.ActorType _actor, int _count) {
        CleanEnemy();

        // 最多只有 _count 個
        List<Vector3> vecs = new List<Vector3>();
        for (int i = 0; i < _count; i++) {
            vecs.Add(Vector3.zero + new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.4f, 0.4f), 0));
        }

        // 點的排序規則
        vecs.Sort(delegate (Vector3 a, Vector3 b) {
            if (a.y == b.y) {
                if (a.x == b.x) {
                    return 0;
                }

                if (a.x > b.x) {
                    return -1;
                }
                else {
                    return 1;
                }
            }
            else {
                if (a.y > b.y) {
                    return -1;
                }
                else {
                    return 1;
                }
            }
        });

        enemyActor = new List<ActorObject>();
        delEnemyActor = new List<ActorObject>();
        
        GameObject actorModel = ActorController.Instance().GetActorModel(_actor);

        for (int i = 0; i < _count; i++) {
            GameObject actor = Instantiate(actorModel, Vector3.zero, Quaternion.identity);
            actor.name = string.Format("Actor_{0}", enemyActor.Count);

            actor.transform.SetParent(enemyFloorBox.GetSitPoint());
            actor.transform.localPosition = vecs[i];
            actor.transform.localEulerAngles = Vector3.zero;
            actor.transform.localScale = Vector3.one;
            actor.SetActive(true);

            ActorObject ao = actor.GetComponent<ActorObject>();
            ao.SetOrderLayer(enemyFloorBox.GetOrderLayer() + i);
            // Enemy colliders are switched off through HoldALLCollider; self actors keep theirs.
            ao.HoldALLCollider();

            enemyActor.Add(ao);
        }
    }

    public void CleanEnemy() {
        if (enemyActor != null) {
            for (int i = 0; i < enemyActor.Count; i++) {
                if (enemyActor[i] != null) {
                    Destroy(enemyActor[i].gameObject);
                }
            }
        }

        if (delEnemyActor != null) {
            for (int i = 0; i < delEnemyActor.Count; i++) {
                if (delEnemyActor[i] != null) {
                    Destroy(delEnemyActor[i].gameObject);
                }
            }
        }
    }

    #endregion

    #region Show and Clear
    // 顯示
    public void Show(bool _show) {
        // Showing places the controller at prevPoint with z forced to DEFAULT_POINT_Z. Hiding
        // tears down the whole room instead of moving it.
        if (_show) {
            Vector3 vec = prevPoint;
            vec.z = DEFAULT_POINT_Z;
            transform.position = vec;
        }
        else {
            ClearBattleRoom();
        }
    }

    /// <summary>
    /// Stops the layout coroutine first, so it cannot set floors or spawn actors after the cleanup
    /// has run.
    /// </summary>
    public void ClearBattleRoom() {
        StopCreateFloorBox();
        CleanActor();
        CleanEnemy();
        CleanFloor();
    }
    #endregion

    /// <summary>
    /// _index must be a valid index into colorBGs.
    /// </summary>
    public void SetBGColor(int _index) {
        spriteBG.color = colorBGs[_index];
    }

    #region Self part
    /// <summary>
    /// Picks a random self actor only when none is cached, so repeated calls return the same actor
    /// until KillSelfActor clears the cache. Needs at least one live self actor.
    /// </summary>
    public ActorObject GetRandomSelfActor() {
        if (selectedSelfActor == null) {
            selectedSelfActor = selfActor[Random.Range(0, selfActor.Count)];
        }

        return selectedSelfActor;
    }

    /// <summary>
    /// Plays the death animation with direction -1 (enemies use 1). Moves the actor to delSelfActor
    /// so CleanActor still destroys it later, and clears the cached selection so the next call
    /// picks anew.
    /// </summary>
    public void KillSelfActor(ActorObject _actor) {
        PlayActorDieAnim(_actor, -1);
        delSelfActor.Add(_actor);
        selfActor.Remove(_actor);
        selectedSelfActor = null;
    }

    #endregion

    #region Enemy part
    public ActorObject GetRandomEnemy() {
        if (selectedEnemyActor == null) {
            selectedEnemyActor = enemyActor[Random.Range(0, enemyActor.Count)];
        }

        return selectedEnemyActor;
    }

    public void KillEnemy(ActorObject _actor) {
        PlayActorDieAnim(_actor, 1);
        delEnemyActor.Add(_actor);
        enemyActor.Remove(_actor);
        selectedEnemyActor = null;
    }
    #endregion

    #region 加分後則會影響到分數，
    /// <summary>
    /// Credits _score to one side and kills one random opposing actor per call, whatever the score.
    /// Example: with bestRound 3, the player scores 1 three times, three enemies die, and the third
    /// call sets WIN and returns true. False means the match continues.
    /// </summary>
    public bool AddScore(bool _isSelf, int _score) {
        if (_isSelf) {
            selfScore += _score;
            KillEnemy(GetRandomEnemy());

            // 計算是否勝利
            if (selfScore >= bestRound) {
                revertType = RevertType.WIN;//勝利
                return true;
            }
        }
        else {
            enemyScore += _score;
            KillSelfActor(GetRandomSelfActor());

            // 計算是否失敗
            if (enemyScore >= bestRound) {
                revertType = RevertType.LOSE;//戰敗
                return true;
            }
        }

        return false;
    }

    public int NextRound() {
        round++;
        return round;
    }

    #endregion

    public void SetGameLose() {
        revertType = RevertType.LOSE;
    }

    #region Play AttackAnim
    /// <summary>
    /// Index-based variants address the live lists directly, so after kills have removed entries an
    /// index refers to the current positions.
    /// </summary>
    public void PlayActorAttackAnim(int _actorIndex) {
        selfActor[_actorIndex].PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
    }

    public void PlayActorDieAnim(int _actorIndex) {
        selfActor[_actorIndex].GetActorSpriter().PlayDieAnim(-1);
    }

    public void PlayEnemyAttackAnim(int _actorIndex) {
        enemyActor[_actorIndex].PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
    }

    public void PlayEnemyDieAnim(int _actorIndex) {
        enemyActor[_actorIndex].GetActorSpriter().PlayDieAnim(1);
    }

    public void PlayActorAttackAnim(ActorObject _actor) {
        _actor.PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
    }

    public void PlayActorDieAnim(ActorObject _actor, int _direct) {
        _actor.GetActorSpriter().PlayDieAnim(_direct);
    }
    #endregion

    #region Test
    [ContextMenu("Test_ShowSprite")]
    public void Test_ShowSprite() {
        for (int i = 0; i < floorBoxs.Count; i++) {
            floorBoxs[i].ShowDefaultSprite(true);
        }
    }

    [ContextMenu("Test_HoldSprite")]
    public void Test_HoldSprite() {
        for (int i = 0; i < floorBoxs.Count; i++) {
            floorBoxs[i].ShowDefaultSprite(false);
        }
    }
    #endregion

    #region Get and Set
    public int GetFloorBoxID() {
        return floorBoxID;
    }

    public int GetAdventureID() {
        return adventureID;
    }

    public int GetBestRound() {
        return bestRound;
    }

    public int GetRound() {
        return round;
    }

    public int GetSelfScore() {
        return selfScore;
    }

    public int GetEnemyScore() {
        return enemyScore;
    }

    public RevertType GetRevertType() {
        return revertType;
    }

    /// <summary>
    /// Returns the transform of the cached random self actor, selecting one if needed, not a floor
    /// box transform.
    /// </summary>
    public Transform GetSelfFloorBox() {
        return GetRandomSelfActor().transform;
    }

    public Transform GetEnemyFloorBox() {
        return GetRandomEnemy().transform;
    }
    #endregion
}
