// Stand-in for the game engine's built-in components (namespace UnityEngine): HUD elements,
// cameras, physics data and audio. No physics is simulated and nothing is drawn or heard: the
// host delivers triggers and collisions, and these hold the values the scripts set and read.
namespace UnityEngine {
	/// <summary>A HUD picture placed by its transform (viewport 0..1) plus pixelInset.</summary>
	public class GUITexture : Behaviour {
		public Rect pixelInset;

		/// <summary>In screen pixels, origin bottom-left.</summary>
		public Rect GetScreenRect() {
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) {
			return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public Rect pixelRect;

		/// <summary>The camera of the first active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject g in GameObject.scene)
					if (g.activeSelf && g.tag == "MainCamera" && g.GetComponent<Camera>() != null)
						return g.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>A perspective view over the whole screen; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float halfHeight = p.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Rigidbody : Component {
		public float drag;
		public float mass = 1;
		public Vector3 centerOfMass;
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public class WheelCollider : Collider {
		public float rpm;
		public float radius = 0.5f;
		public float brakeTorque;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		/// <summary>Set by Play; clips have no length here, so it stays set until cleared.</summary>
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		/// <summary>As the engine does: a new "One shot audio" object plays the clip there.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			GameObject player = new GameObject("One shot audio");
			player.transform.position = position;
			AudioSource source = player.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
		}
	}
}
