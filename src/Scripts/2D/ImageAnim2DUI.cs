/*
 * Flips imgTarget through the sprites list, one frame every frameTime, looping until StopAction,
 * which also shows frame 0 again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageAnim2DUI : MonoBehaviour
{
    public Image imgTarget;
    public List<Sprite> sprites;
    public float frameTime = 0.1f;

    [Header("State")]
    public int frameIndex = 0;

    private IEnumerator ienumAnim;

    public void PlayAction()
    {
        // Stops any running loop first so that only one coroutine moves frameIndex.
        StopAction();

        ienumAnim = IEnumAnim();
        StartCoroutine(ienumAnim);
    }

    public void StopAction()
    {
        if (ienumAnim != null)
        {
            StopCoroutine(ienumAnim);
            ienumAnim = null;
        }

        SetFrame(0);
    }

    IEnumerator IEnumAnim()
    {
        while (true)
        {
            // PlayAction has just reset to frame 0, so frame 1 shows at once. With 3 sprites the
            // order is 1, 2, 0, 1 and so on.
            SetFrame(frameIndex + 1);
            yield return new WaitForSeconds(frameTime);
        }
    }

    private void SetFrame(int _index)
    {
        // With no sprites the index resets and the image is left unchanged.
        if (sprites == null || sprites.Count == 0)
        {
            frameIndex = 0;
            return;
        }

        frameIndex = _index % sprites.Count;
        imgTarget.sprite = sprites[frameIndex];
    }
}
