/*
 * Resets the tutorial overlay to hidden, with no message and no pointing finger.
 */
using UnityEngine;

public class GameTutorial2DUI : MonoBehaviour
{
    public Transform tranSelf;
    public Transform tranFinger;
    public MainFont txtMsg;

    public void Init()
    {
        txtMsg.SetText(string.Empty);
        tranFinger.gameObject.SetActive(false);
        tranSelf.gameObject.SetActive(false);
    }
}
