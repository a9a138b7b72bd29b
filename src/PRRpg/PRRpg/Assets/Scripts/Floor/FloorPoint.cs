using UnityEngine;

// The plot point of a floor tile.
public class FloorPoint : MonoBehaviour
{
}
