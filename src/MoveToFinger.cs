using UnityEngine;

/// <summary>
/// Move the object to the location where a finger goes down.
/// </summary>
/// <remarks>
/// The conversion to world space uses the camera tagged as 'MainCamera'
/// </remarks>
public class MoveToFinger : MonoBehaviour
{
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled object ignores finger-down
	/// events.
	/// </summary>
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDown;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDown;
	}

	void OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		// convert to world position
		transform.position = GetWorldPos( fingerPos );
	}

	/// <summary>
	/// Utility function for converting a screen point to a Vector3 world point
	/// </summary>
	/// <remarks>
	/// The depth of the returned point will be relative to the current position of this GameObject
	/// </remarks>
	/// <param name="screenPos">A point in screen space</param>
	/// <returns>A vector3 world point that corresponds to the given screen point</returns>
	Vector3 GetWorldPos( Vector2 screenPos )
	{
		Camera cam = Camera.main;
		// The depth is the z distance from the camera, so the object keeps its depth. A camera at
		// z -10 and an object at z 0 give depth 10.
		return cam.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( transform.position.z - cam.transform.position.z ) ) );
	}
}
