using UnityEngine;

public class Actor3DAnimation : MonoBehaviour
{
    public void PlayAnimation(string _animName)
    {
    }

    public void StopAnimation()
    {
    }

    public void SetSpeedUp(bool _speedUp)
    {
    }
}
