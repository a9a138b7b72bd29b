/*
 * Positions a tutorial pointer and its message, and picks one of four corner layouts so the finger
 * and text face away from the screen edge the point is near. While a target is set, Update keeps
 * the child on that transform every frame. The state setter offsets and rotates nested transforms,
 * mirroring the finger with a negative X scale for the left states.
 */
using UnityEngine;
using UnityEngine.UI;

public  class TutorialFinger : MonoBehaviour
{
    [Header("Finger")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranPositionY;
	public Transform tranPositionX;
	public Transform tranRotate;
	public Transform tranFlipX;
	public Transform tranScale;
	public Transform tranText;
	public MainFont txtMsg;
	public Transform tranTarget;
			
	[Header("State")]
	public FingerState fingerState = FingerState.RightTop;
	
	void Start()
	{
		
	}
	
	/// <summary>
	/// Following a target overrides any position from SetFingerPoint every frame; pass null to
	/// SetTarget to stop following.
	/// </summary>
	void Update()
	{
		if(tranTarget != null)
		{
			tranChild.position = tranTarget.position;
		}
	}
	
	public void SetTarget(Transform _targer)
	{
		this.tranTarget = _targer;
	}
	
	public void ShowFinger(bool _show)
	{
		tranChild.gameObject.SetActive(_show);
	}
	
	public void SetFingerPoint(Vector3 _point)
	{
		this.tranChild.position = _point;
	
		SetFingerState(tranChild.position);	

	}
	
	/// <summary>
	/// Sets the local position, then reads back the world position, which is the value the quadrant
	/// test compares.
	/// </summary>
	public void SetFinger_LocalPoint(Vector3 _point)
	{
		this.tranChild.localPosition = _point;
	
		SetFingerState(tranChild.position);	

	}
	
	/// <summary>
	/// Compares directly with Screen pixels at one third of each axis. On a 1080 by 1920 screen the
	/// split is x 356.4 and y 633.6, so the point (200, 1500) gives LeftTop.
	/// </summary>
	public void SetFingerState(Vector3 _point)
	{
		if(_point.x >= Screen.width * 0.33f)
		{
		    if(_point.y >= Screen.height * 0.33f)
			{
				SetFingerState(FingerState.RightTop);
			}
			else
			{
				SetFingerState(FingerState.RightDown);
			}
		}
		else		
		{
			if(_point.y >= Screen.height * 0.33f)
			{
				SetFingerState(FingerState.LeftTop);
			}
			else
			{
				SetFingerState(FingerState.LeftDown);
			}
		}
	}
	
	[ContextMenu("SetFingerState_LeftTop")]
	public void SetFingerState_LeftTop()
	{
		SetFingerState(FingerState.LeftTop);
	}
	
	[ContextMenu("SetFingerState_RightTop")]
	public void SetFingerState_RightTop()
	{
		SetFingerState(FingerState.RightTop);
	}
	
	[ContextMenu("SetFingerState_LeftDown")]
	public void SetFingerState_LeftDown()
	{
		SetFingerState(FingerState.LeftDown);
	}
	
	[ContextMenu("SetFingerState_RightDown")]
	public void SetFingerState_RightDown()
	{
		SetFingerState(FingerState.RightDown);
	}
	
	/// <summary>
	/// Left states flip X to -1 and place the text to the right; right states keep scale 1 and
	/// place the text to the left. Top states lower the finger by 70, and down states raise it by
	/// 100.
	/// </summary>
	public void SetFingerState(FingerState _fingerState)
	{
		this.fingerState = _fingerState;
		
		switch (this.fingerState)
		{
			case FingerState.LeftTop:
			tranPositionX.localPosition = new Vector3(100, 0, 0);
			tranPositionY.localPosition = new Vector3(0, -70, 0);
			tranRotate.localEulerAngles = new Vector3(0, 0, 45);
			tranFlipX.localScale = new Vector3(-1, 1, 1);
			tranText.localPosition = new Vector3(280, -210, 0);
			break;
			
			case FingerState.LeftDown:
			tranPositionX.localPosition = new Vector3(70, 0, 0);
			tranPositionY.localPosition = new Vector3(0, 100, 0);
			tranRotate.localEulerAngles = new Vector3(0, 0, 135);
			tranFlipX.localScale = new Vector3(-1, 1, 1);
			tranText.localPosition = new Vector3(280, 185, 0);
			break;
			
			case FingerState.RightTop:
			tranPositionX.localPosition = new Vector3(-100, 0, 0);
			tranPositionY.localPosition = new Vector3(0, -70, 0);
			tranRotate.localEulerAngles = new Vector3(0, 0, -45);
			tranFlipX.localScale = new Vector3(1, 1, 1);
			tranText.localPosition = new Vector3(-280, -200, 0);
			break;
			
			case FingerState.RightDown:
			tranPositionX.localPosition = new Vector3(-70, 0, 0);
			tranPositionY.localPosition = new Vector3(0, 100, 0);
			tranRotate.localEulerAngles = new Vector3(0, 0, -135);
			tranFlipX.localScale = new Vector3(1, 1, 1);
			tranText.localPosition = new Vector3(-280, 200, 0);
			break;
		}		
	}
	
	public void SetMessage(string _msg)
	{
		this.txtMsg.SetText(_msg);
	}
	
	public enum FingerState
	{
		LeftTop,
		LeftDown,
		RightTop,
		RightDown
	}
}
