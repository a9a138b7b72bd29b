/*
 * Keeps the current build mode and the selected floor boxes in one scene object reached through
 * Instance(), which returns the component whose Awake ran last. The previous selection is stored
 * separately from the current one, so callers can compare against it or restore it; HadState is
 * true whenever any mode other than NULL is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public enum State { NULL, BUYING_FLOOR, BUYING_BUILDING, MOVE_BUILDING }

    private static GameManager instance;

    private State state = State.NULL;
    private FloorBox selectActiveFloorBox;
    public FloorBox prevSelectActiveFloorBox { get; private set; }
    private Button selectedButton;

    void Awake()
    {
        instance = this;
    }

    public static GameManager Instance()
    {
        return instance;
    }

    public State GetState()
    {
        return state;
    }

    public void SetState(State _state)
    {
        state = _state;
    }

    public bool HadState()
    {
        return state != State.NULL;
    }

    public FloorBox GetSelectionActiveFloorBox()
    {
        return selectActiveFloorBox;
    }

    public void SetSelectionActiveFloorBox(FloorBox _floorBox)
    {
        selectActiveFloorBox = _floorBox;
    }

    public bool IsPrevSelectedActiveFloorBox()
    {
        return prevSelectActiveFloorBox != null;
    }

    public void SetPrevSelectionActiveFloorBox(FloorBox _floorBox)
    {
        prevSelectActiveFloorBox = _floorBox;
    }

    public void SetSelectedButton(Button _btn)
    {
        selectedButton = _btn;
    }
}
