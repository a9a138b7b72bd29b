using UnityEngine;

public class Actor3DAnimation : MonoBehaviour
{
    public static float SPEED_UP_RATE = 2f;

    [Header("State")]
    public string animName = string.Empty;
    public bool isPlaying;
    public float animSpeed = 1f;

    public void PlayAnimation(string _animName)
    {
        animName = _animName;
        isPlaying = true;
    }

    public void StopAnimation()
    {
        isPlaying = false;
    }

    public void SetSpeedUp(bool _speedUp)
    {
        animSpeed = _speedUp ? SPEED_UP_RATE : 1f;
    }
}
