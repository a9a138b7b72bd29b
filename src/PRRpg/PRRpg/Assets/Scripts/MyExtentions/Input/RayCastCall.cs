/*
 * Turns pointer events into tap and long-press actions for floor boxes. A press arms dropState and
 * records the press point; Update then counts hold time, cancels if the pointer drifts more than
 * 10 pixels, shows the FloorBox drop timer on the first held frame and fires LongClicked after one
 * second. A release near the press point calls Clicked on the FloorBox or FloorBoxP on the same
 * object. CHILD objects take no action of their own: they forward press and release to
 * rayCastTarget with their caller tag, so the target's state decides the result.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RayCastCall : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public enum RayType
    {
        BEST = 0,
        CHILD,
    }

    public enum Caller
    {
        NULL = 0,
        FLOOR,
        BUILDING,
        FARM_PET,
        STATE_FLIP,
        STATE_WORK,
        STATE_MOVE,
        STATE_DELETE,
    }

    // 자식 타입인 경우, 클릭 시 호출 대상
    // 원하는 대상의 스크립트가 OnPointerClick(eventData) 이 처리가 되어있어야한다. 상속
    [Header("Setting")]
    public RayType rayType = RayType.BEST;
    public Caller caller = Caller.NULL;
    /// <summary>
    /// Only used by CHILD objects; the target receives this object's press and release.
    /// </summary>
    public RayCastCall rayCastTarget = null;


    // Up 상태가 아닐 때 조건문에 진입
    [Header("Time")]
    public bool dropState = false;
    public float clickTime = 0f;

    // 포인트가 벗어나면 클릭 이벤트를 취소한다 / PointerDown / PointerUp (동일 Object 여야 call)
    [Header("Distance")]
    public Vector2 dropPoint = Vector2.zero;
    public Vector2 upPoint = Vector2.zero;
    /// <summary>
    /// Measured in screen pixels against Input.mousePosition.
    /// </summary>
    float distanceCancelSize = 10f;


    private void Update()
    {
        if (dropState)
        {
            // 드랍 거리 계산
            if (Vector2.Distance(dropPoint, Input.mousePosition) > distanceCancelSize)
            {
                EndDropState();
                return;
            }

            // clickTime is still 0 only on the first frame after a press, since it is incremented
            // at the end of each Update.
            if (clickTime == 0f)
            {
                if (rayType == RayType.BEST &&
                    transform.GetComponent<FloorBox>() != null)
                {
                    transform.GetComponent<FloorBox>().ShowDropTimer( true );
                }
            }
            else if (clickTime >= 1f)
            {
                // After one second of holding, a BEST object ends the press before calling
                // LongClicked, so the later release finds dropState false and is not also counted
                // as a click.
                switch (rayType)
                {
                    case RayType.BEST:
                        {
                            EndDropState();

                            if (transform.GetComponent<FloorBox>() != null)
                            {
                                transform.GetComponent<FloorBox>().LongClicked();
                            }
                        }
                        break;
                    case RayType.CHILD:
                        {
                        }
                        break;
                    default:
                        {
                        }
                        break;
                }
            }
            clickTime += Time.deltaTime;
        }
    }

    void EndDropState()
    {
        dropState = false;
        clickTime = 0f;

        // Hiding the drop timer here covers every way a press ends: drift, long press and release.
        switch (rayType)
        {
            case RayType.BEST:
                {
                    if (transform.GetComponent<FloorBox>() != null)
                    {
                        transform.GetComponent<FloorBox>().ShowDropTimer(false);
                    }
                }
                break;
            case RayType.CHILD:
                {
                }
                break;
            default:
                {
                }
                break;
        }
    }


    public void SetRayCastTarget(RayCastCall _rayCastTarget)
    {
        rayCastTarget = _rayCastTarget;
    }

    public void CallOnPointerDown(Caller _caller, PointerEventData _eventData)
    {
        // Arms the target as if it had been pressed itself; the caller and event arguments are not
        // used.
        dropPoint = upPoint = Input.mousePosition;
        dropState = true;

        clickTime = 0f;
    }

    // Pointer Event
    public void OnPointerDown(PointerEventData eventData)
    {
        dropPoint = upPoint = Input.mousePosition;
        dropState = true;

        clickTime = 0f;

        switch ( rayType )
        {
            case RayType.BEST:
                {
                }
                break;
            case RayType.CHILD:
                {
                    if (rayCastTarget != null)
                    {
                        rayCastTarget.CallOnPointerDown(caller, eventData);
                    }
                }
                break;               
            default:
                { }
                break;
        }
    }

    public void CallOnPointerUp(Caller _caller, PointerEventData _eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        switch (rayType)
        {
            case RayType.BEST:
                {
                    // BEST handles the click on pointer up; if the event system then also sends
                    // OnPointerClick, dropState is already false and that call returns at once.
                    OnPointerClick( eventData );
                }
                break;
            case RayType.CHILD:
                {
                    if (rayCastTarget != null)
                    {
                        rayCastTarget.CallOnPointerClick(caller, eventData);
                    }
                }
                break;
            default:
                { }
                break;
        }
    }

    public void CallOnPointerClick(Caller _caller, PointerEventData _eventData)
    {
        // Ignored unless a press armed this object and has not ended yet, which also blocks a
        // second click after a long press or a repeated forward.
        if (false == dropState)
        {
            return;
        }

        upPoint = Input.mousePosition;
        EndDropState();

        // A release more than 10 pixels from the press point counts as a drag, not a click.
        if (Vector2.Distance(dropPoint, upPoint) > distanceCancelSize)
        {
            return;
        }

        // 자식에서 호출하는 경우 ( Callback )
        if (transform.GetComponent<FloorBox>() != null)
        {
            // The forwarded caller tag reaches FloorBox, while FloorBoxP always receives
            // Caller.NULL.
            transform.GetComponent<FloorBox>().Clicked(_caller);
        }

        if (transform.GetComponent<FloorBoxP>() != null)
        {
            transform.GetComponent<FloorBoxP>().Clicked(Caller.NULL);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (false == dropState)
        {
            return;
        }

        upPoint = Input.mousePosition;
        EndDropState();

        if (Vector2.Distance(dropPoint, upPoint) > distanceCancelSize)
        {
            return;
        }

        switch (rayType)
        {
            case RayType.BEST:
                {
                    // Floor 클릭
                    // 나
                    if (transform.GetComponent<FloorBox>() != null)
                    {
                        transform.GetComponent<FloorBox>().Clicked(Caller.NULL);
                    }

                    if (transform.GetComponent<FloorBoxP>() != null)
                    {
                        transform.GetComponent<FloorBoxP>().Clicked(Caller.NULL);
                    }
                }
                break;
            case RayType.CHILD:
                {
                    if (rayCastTarget != null)
                    {
                        rayCastTarget.CallOnPointerClick(caller, eventData);
                    }
                }
                break;
            default:
                {
                }
                break;
        }
    }
}
