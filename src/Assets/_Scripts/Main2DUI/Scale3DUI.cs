/*
 * Pulses a child transform's scale between minSize and maxSize from a coroutine, and can also
 * flicker an image's grey level. Stopping resets the scale to one. PlayAction restarts the
 * coroutine, and enabling the component starts it when autoPlay is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Scale3DUI : MonoBehaviour
{
    public Transform tranSelf;
    public Transform tranChild;

    [Header( "Scale" )]
    public float minSize = 0.9f;
    public float maxSize = 1.2f;
    public float speed = 0.03f;
    public float updateTime = 0.03f;


    [Space( 5f )]
    public bool autoPlay = true;

    [Header( "Color" )]
    public bool colorChange = false;
    public Image imgBox;


    void OnEnable()
    {
        if( autoPlay )
        {
            PlayAction();
        }
    }

    void OnDisable()
    {
        StopAction();
    }

    public void PlayAction()
    {
        StopAction();

        // Nothing starts while tranSelf is inactive, though the scale has already been reset by
        // StopAction.
        if( IsActive() )
        {
            ienumScale = IEnumScale();
            StartCoroutine( ienumScale );
        }
    }

    private IEnumerator ienumScale;

    IEnumerator IEnumScale()
    {
        // PingPong over Time.time makes every instance share one phase; with 0.9 to 1.2 and speed
        // 0.03, one rise takes 10 seconds.
        float scaleValue = minSize + Mathf.PingPong( Time.time * speed , maxSize - minSize );

        while( true )
        {
            tranChild.localScale = new Vector3( scaleValue , scaleValue , scaleValue );

            scaleValue = minSize + Mathf.PingPong( Time.time * speed , maxSize - minSize );

            if( colorChange )
            {
                // The grey level sweeps between 0.8 and 1.0.
                float iColorVal = 0.8f + Mathf.PingPong( Time.time , 0.2f );

                imgBox.color = new Color( iColorVal , iColorVal , iColorVal );
            }

            yield return new WaitForSeconds( updateTime );
        }
    }

    public void StopAction()
    {
        if( ienumScale != null )
        {
            StopCoroutine( ienumScale );
            ienumScale = null;
        }

        // The scale is reset even when no pulse was running.
        tranChild.localScale = Vector3.one;
    }

    public bool IsActive()
    {
        return tranSelf.gameObject.activeSelf;
    }
}
