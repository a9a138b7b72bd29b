/*
 * Relays press events to a target object through SendMessage. The On* handlers are each gated by
 * their own flag and skipped while isWorking is set, and call sendSignal. sendSignal picks a
 * method name, the event name plus TP unless customeMethodName is set, and a payload chosen by
 * callInfo. OnTouch and OnRelease raise onTouchListener and onReleaseListener before their flag
 * checks, so those listeners fire even when messaging is off.
 */
using System;
using UnityEngine;

public class UIButtonII : MonoBehaviour
{
	public GameObject target;

	/// <summary>
	/// When set, methodName from the inspector is used as is; otherwise sendSignal overwrites it on
	/// every signal.
	/// </summary>
	public bool customeMethodName;

	public string methodName;

	public int ID;

	public bool isOntouch;

	public bool isOnRelease;

	public bool isLongPressed;

	public bool isMovedRelease;

	public bool isOnDrag;

	public bool isOntouchII;

	public bool isOnReleaseII;

	public bool canPressThrough;

	/// <summary>
	/// While true, every handler returns before sending; stopWorking clears it.
	/// </summary>
	private bool touched;

	private bool draged;

	public UIButtonII.callMethod callInfo;

	private float original_X = 1f;

	private float original_Y = 1f;

	private bool isWorking;

    /// <summary>
    /// Starts with an empty delegate so Invoke is never called on null, even with no subscribers.
    /// </summary>
    public event System.Action onTouchListener = () => { };

    public event System.Action onReleaseListener = () => { };

	void OnDestroy()
	{
		this.target = null;
	}

	private void Start()
	{
	}

	public void reNew()
	{
		this.draged = false;
	}

	public bool GetIsDraged()
	{
		return this.draged;
	}

	private void OnTouch()
	{
		Debug.Log ("OnTouch");
		this.onTouchListener.Invoke ();
		if (!this.isOntouch || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnTouch");
	}

	private void OnRelease()
	{
		this.onReleaseListener.Invoke ();
		if (!this.isOnRelease || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnRelease");
		this.playClick();
	}

	private void OnLongPressed()
	{
		if (!this.isLongPressed || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnLongPressed");
	}

	private void OnMovedRelease()
	{
		if (!this.isMovedRelease || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnMovedRelease");
		// Unlike OnRelease, this raises onReleaseListener only when isMovedRelease is set, and
		// after the message is sent.
		this.onReleaseListener.Invoke ();
	}

	private void OnTouchII()
	{
		if (!this.isOntouchII || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnTouchII");
	}

	private void OnReleaseII()
	{
		if (!this.isOnReleaseII || this.isWorking)
		{
			return;
		}
		this.sendSignal("OnReleaseII");
	}

	private void OnDrag()
	{
		if (!this.isOnDrag)
		{
			return;
		}
		if (this.isWorking)
		{
			return;
		}
		this.sendSignal("OnDrag");
	}

	private void sendSignal(string _type)
	{
		if (!this.customeMethodName)
		{
			// Example: an OnRelease signal calls OnReleaseTP on target.
			this.methodName = _type + "TP";
		}
		if (this.callInfo == UIButtonII.callMethod.None)
		{
			// SendMessage runs the named method on each MonoBehaviour of target and logs an error
			// if none has it.
			this.target.SendMessage(this.methodName);
		}
		else if (this.callInfo == UIButtonII.callMethod.NameOnly)
		{
			this.target.SendMessage(this.methodName, base.gameObject.name);
		}
		else if (this.callInfo == UIButtonII.callMethod.IdOnly)
		{
			this.target.SendMessage(this.methodName, this.ID);
		}
		else
		{
			// Sends event type, object name and ID, all as strings, in a single array argument.
			this.target.SendMessage(this.methodName, new string[]
			{
				_type,
				base.gameObject.name,
				this.ID.ToString()
			});
		}
	}

	private void ScaleEffect()
	{
	}

	private void stopWorking()
	{
		this.isWorking = false;
	}

    private static Action arr;
    private static Action ars;

	private void playClick()
	{
	}

	/// <summary>
	/// Chooses the SendMessage payload: nothing, this object's name, or ID.
	/// </summary>
	public enum callMethod
	{
		None,
		NameOnly,
		IdOnly
	}
}
