/*
 * Pulses and spins a light sprite while enabled, using a coroutine started in OnEnable and stopped
 * in OnDisable; its tint is set from outside.
 */
using UnityEngine;
using System.Collections;

public class LightBG3DUI : MonoBehaviour {
    public Transform tranSelf;
    public Transform tranChild;

    [Header("Setting")] public float scaleSpeed = 1f;
    public float minVal = 0.5f;
    public float maxVal = 1f;

    public SpriteRenderer spriteLight;
    IEnumerator ienumScale;

    void OnEnable()
    {
        PlayAction();
    }

    void OnDisable()
    {
        StopAction();
    }
    
    public void SetLightColor(Color _color)
    {
        spriteLight.color = _color;
    }

    [ContextMenu("PlayAction")]
    public void PlayAction()
    {
        // Stopping first keeps a repeat call from running two coroutines on the same transform.
        StopAction();
        ienumScale = IEnumScale();
        StartCoroutine(ienumScale);
    }

    IEnumerator IEnumScale()
    {
        float frameTime = 0.03f;
        float scaleValue = minVal;
        float subValue = Mathf.Abs(maxVal - minVal);
        while (true)
        {
            // Scale moves from minVal to minVal plus the range and back; with 0.5 and 1, at
            // Time.time*scaleSpeed = 0.7 PingPong gives 0.3, so scale is 0.8.
            scaleValue = minVal + Mathf.PingPong(Time.time * scaleSpeed, subValue);
            tranChild.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
            tranChild.localEulerAngles = new Vector3(0, 0, tranChild.localEulerAngles.z - frameTime * 10);
            yield return new WaitForSeconds(frameTime);
        }
    }

    public void StopAction()
    {
        if (ienumScale != null)
        {
            StopCoroutine(ienumScale);
            ienumScale = null;
        }
    }
}
