using UnityEngine;

/// <summary>
/// This class holds no fields or behaviour of its own.
/// </summary>
public class TestMessage2DUI : MonoBehaviour
{
}
