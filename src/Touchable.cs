/*
 * Two gesture components store the finger index and position, raise their C# event and then send
 * their configured message. A tap is handled only when the gesture's tap count matches tapCount,
 * and otherwise it returns false. A long press always returns true.
 */
using UnityEngine;

#pragma warning disable 0618

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
	public Message message = new Message("OnLongPress");
	
	public event TBComponent.EventHandler<TBLongPress> OnLongPress;
	
	public bool RaiseLongPress(int fingerIndex, Vector2 fingerPos)
	{
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;
		
		if (OnLongPress != null)
			OnLongPress(this);
		
		Send(message);		
		
		return true;
	}
}

[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
	public int tapCount = 1;
	public Message message = new Message("OnTap");

	public event TBComponent.EventHandler<TBTap> OnTap;

	public bool RaiseTap(int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		// With tapCount left at 1, a double tap (count 2) is rejected before any state changes.
		if (tapCount != this.tapCount)
			return false;

		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		if (OnTap != null)
			OnTap(this);
		
		Send(message);		

		return true;
	}
}
