using UnityEngine;

public class TestMessage2DUI : MonoBehaviour
{
    public MainFont txtMsg;

    void Update()
    {
        if (GameManager.Instance() == null) { return; }

        FloorBox floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        txtMsg.SetText(string.Format("FPS : {0:0}  State : {1}  FloorBox : {2}  Time : {3}",
            1f / Mathf.Max(0.0001f, Time.deltaTime),
            GameManager.Instance().GetState(),
            floorBox != null ? floorBox.GetID() : -1,
            MonkeyTimer.GetTimeFormatYMDHMS()));
    }
}
