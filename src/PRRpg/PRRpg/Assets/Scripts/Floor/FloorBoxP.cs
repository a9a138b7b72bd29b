using UnityEngine;

// A clickable part inside a floor box: hands its clicks to the floor box above it.
public class FloorBoxP : MonoBehaviour
{
    public void Clicked(RayCastCall.Caller _caller)
    {
        FloorBox _floorBox = transform.parent != null ? transform.parent.GetComponentInParent<FloorBox>() : null;
        if (_floorBox != null)
        {
            _floorBox.Clicked(_caller);
        }
    }
}
