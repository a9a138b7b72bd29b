/*
 * Base class that gives clickable objects one CallClick entry point.
 */
using UnityEngine;

public abstract class GameObjClick : MonoBehaviour
{
    public abstract void CallClick();
}
