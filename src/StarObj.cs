/*
 * Sends this star from the centre to a random point on a circle while it shrinks to nothing, then
 * hides it; each ShotStar restarts this.
 */
using UnityEngine;

// One star of the level-up effect: shoots out from the centre and shrinks away.
public class StarObj : MonoBehaviour
{
    [Header("Setting")]
    public float distance = 1.5f;
    public float time = 0.6f;

    public void ShotStar()
    {
        // Cancels tweens from an earlier shot so they don't fight the new one or hide the star
        // partway.
        LeanTween.cancel(gameObject);
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        float _angle = Random.Range(0f, Mathf.PI * 2f);
        // Random direction, at a distance between half of distance and the full value (0.75 to 1.5
        // by default).
        Vector3 _to = new Vector3(Mathf.Cos(_angle), Mathf.Sin(_angle), 0) * Random.Range(distance * 0.5f, distance);
        LeanTween.moveLocal(gameObject, _to, time).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(gameObject, Vector3.zero, time).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
