/*
 * Shows the civil count and the defence count against its maximum, both read from StaticHelper, as
 * text plus a fill bar. Init draws them without any motion, and UpdateSubValue(true) also gives
 * both groups a short scale bump through the static PlayAnim.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActorSubInforBar2DUI : MonoBehaviour
{
    [Header("Civil")]
    public Transform tranCivil;
    public Transform tranCivilCenterPoint;
    public MainFont txtCivil;

    [Header("Defence")]
    public Transform tranDef;
    public Transform tranDefCenterPoint;
    public MainFont txtDef;
    public Image imgDefBar;

    public void Init()
    {
        UpdateSubValue(false);
    }

    public void UpdateSubValue(bool _anim)
    {
        long civil = StaticHelper.GetCivilCount();
        long def = StaticHelper.GetDefenceCount();
        long maxDef = StaticHelper.GetMaxDefenceCount();

        txtCivil.SetText(string.Format("{0}", civil));
        txtDef.SetText(string.Format("{0}/{1}", def, maxDef));
        // A fill of def/maxDef clamped to 0..1, so 30 of 120 gives 0.25 and any overshoot stays
        // full; a zero maximum would divide by zero, so it shows an empty bar instead.
        imgDefBar.fillAmount = maxDef > 0 ? Mathf.Clamp01(def * 1f / maxDef) : 0f;

        if (_anim)
        {
            PlayAnim(tranCivil);
            PlayAnim(tranDef);
        }
    }

    // A quick bump of _tran (StorageInforBox2DUI's box too).
    public static void PlayAnim(Transform _tran)
    {
        // Cancelling the running tween and resetting the scale first keeps quick repeated calls
        // from stacking growth, so each bump goes from 1 to 1.1 and back in about 0.1 s.
        LeanTween.cancel(_tran.gameObject);
        _tran.localScale = Vector3.one;
        LeanTween.scale(_tran.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.05f).setOnComplete(() =>
        {
            LeanTween.scale(_tran.gameObject, Vector3.one, 0.05f);
        });
    }

    public Transform GetCivilCenterPoint()
    {
        return tranCivilCenterPoint;
    }

    public Transform GetDefCenterPoint()
    {
        return tranDefCenterPoint;
    }
}
