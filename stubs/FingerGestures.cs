// Small replacement for the finger-gestures input library: a FingerGestures component in the scene
// reads the engine's touches each frame and raises OnFingerDown for each touch that begins. The
// Toolbox components (TBTap, TBLongPress in src/) are raised by the console host's input.
using UnityEngine;

public class FingerGestures : MonoBehaviour {
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public static event FingerDownEventHandler OnFingerDown;

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && OnFingerDown != null)
				OnFingerDown(touch.fingerId, touch.position);
		}
	}
}

/// <summary>Base of the Toolbox components: the last finger's data and message sending.</summary>
public class TBComponent : MonoBehaviour {
	public delegate void EventHandler<T>(T sender);

	public int FingerIndex;
	public Vector2 FingerPos;

	/// <summary>Sends the message's method to this object, with this component as its argument.</summary>
	protected void Send(Message message) {
		gameObject.SendMessage(message.methodName, this);
	}
}

public class Message {
	public string methodName;

	public Message(string methodName) {
		this.methodName = methodName;
	}
}
