/*
 * Moves and zooms an orthographic camera, kept as the one static instance set in Awake.
 * SetMoveToBuilding tweens to a floor box and zooms in, remembering the size from before the first
 * focus. SetTouchDown stops tweens and restores that size. Position and size are always clamped to
 * the configured ranges.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    private static CameraMove instance;

    public float defineOrthographicSize = 5f;
    public float minOrthographicSize = 2.5f;
    public float maxOrthographicSize = 10f;
    public float buildingOrthographicSize = 4f;
    public Vector2 minPosition = new Vector2(-10f, -10f);
    public Vector2 maxPosition = new Vector2(10f, 10f);

    private Camera cam;
    private bool lockMove;
    /// <summary>
    /// The size from before a focus zoom; 0 means none is saved. Only the first focus saves it, so
    /// chained focuses still restore the original size, and the size setters clear it.
    /// </summary>
    private float sizeBeforeFocus;

    void Awake()
    {
        instance = this;
        cam = GetComponent<Camera>();
    }

    public static CameraMove Instance()
    {
        return instance;
    }

    public void SetMoveToBuilding(FloorBox _floorBox, float _time = 0.5f, bool _zoomIn = true)
    {
        if (lockMove || _floorBox == null)
        {
            return;
        }
        LeanTween.cancel(gameObject);
        Vector3 _target = _floorBox.transform.position;
        // The move keeps the camera's own z and is clamped into range when it completes.
        LeanTween.move(gameObject, new Vector3(_target.x, _target.y, transform.position.z), _time).setEase(LeanTweenType.easeOutQuad).setOnComplete(CheckPositionInRange);
        if (_zoomIn)
        {
            if (sizeBeforeFocus == 0f)
            {
                sizeBeforeFocus = cam.orthographicSize;
            }
            // The zoom tween goes through SetOrthographicSize, so each step is clamped.
            LeanTween.value(gameObject, SetOrthographicSize, cam.orthographicSize, buildingOrthographicSize, _time);
        }
    }

    public void SetTouchDown()
    {
        LeanTween.cancel(gameObject);
        if (sizeBeforeFocus != 0f)
        {
            SetOrthographicSize(sizeBeforeFocus);
            sizeBeforeFocus = 0f;
        }
        CheckPositionInRange();
    }

    public void SetLockCameraMove(bool _lock)
    {
        // While locked, SetMoveToBuilding does nothing, and locking also stops any running tween.
        lockMove = _lock;
        if (_lock)
        {
            LeanTween.cancel(gameObject);
        }
    }

    public void SetCameraPosition(Vector3 _pos)
    {
        transform.position = new Vector3(_pos.x, _pos.y, transform.position.z);
    }

    public void SetCameraSizeWithDefineOrthographicSize()
    {
        SetOrthographicSize(defineOrthographicSize);
        sizeBeforeFocus = 0f;
    }

    public void SetCameraSizeWithMaxSize()
    {
        SetOrthographicSize(maxOrthographicSize);
        sizeBeforeFocus = 0f;
    }

    public void CheckPositionInRange()
    {
        Vector3 _pos = transform.position;
        transform.position = new Vector3(Mathf.Clamp(_pos.x, minPosition.x, maxPosition.x), Mathf.Clamp(_pos.y, minPosition.y, maxPosition.y), _pos.z);
    }

    public float GetOrthographicPercent()
    {
        // Zoom as a ratio to the default size, e.g. a size of 10 over a default of 5 gives 2.
        return cam.orthographicSize / defineOrthographicSize;
    }

    private void SetOrthographicSize(float _size)
    {
        // With the default limits, 12 becomes 10 and 1 becomes 2.5.
        cam.orthographicSize = Mathf.Clamp(_size, minOrthographicSize, maxOrthographicSize);
    }
}
