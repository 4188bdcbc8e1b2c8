// Plain stand-in for the car-physics package: no physics, only the members the race scene sets,
// kept so that the game's own scripts can run around them.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public Skidmarks skidmarks;
	public string controller;

	public void SetController(string name) {
		controller = name;
	}
}

public class Skidmarks : MonoBehaviour {
}

public class CarCameras : MonoBehaviour {
	public Transform target;
}

/// <summary>Touch driving: each pedal and steering button reads touches through its GUITexture.</summary>
public class MobileCarController : MonoBehaviour {
	public class TouchButton {
		public GUITexture texture;
	}

	public TouchButton throttleButton = new TouchButton();
	public TouchButton brakeButton = new TouchButton();
	public TouchButton handbrakeButton = new TouchButton();
	public TouchButton leftButton = new TouchButton();
	public TouchButton rightButton = new TouchButton();
	public bool isButtons = true;
	public bool isGameOver;
}
