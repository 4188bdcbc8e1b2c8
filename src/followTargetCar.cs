/*
 * Runs a chase camera. Each LateUpdate puts this object distance units behind the target, along a
 * yaw eased toward the target's yaw plus yawAngle, and at the target's height plus height. It then
 * aims at a point pitchAngle below that height. The target is copied once in Start, so later
 * changes to target are not followed.
 */
using UnityEngine;

public class followTargetCar : MonoBehaviour
{
	public Transform target;
	private Transform mtarget;
	public float distance = 10.0f;
	public float height = 2.5f;
	public float yawAngle = 0.0f;
	public float pitchAngle = -2.5f;
	private float rotationDamping = 3f;
	private float damping = 10f;
	private Vector3 angles;
	private float x;
	private float y;
	private int i;
	private float currentYawRotationAngle;
	private float wantedYawRotationAngle;

    private Transform mTransform;


    // Use this for initialization
    void Start()
    {
        mTransform = transform;
		mtarget = target;
    }

    // LateUpdate is called once per frame
    void LateUpdate() {
    	
		
		if(mtarget) {
			
			wantedYawRotationAngle = mtarget.eulerAngles.y + yawAngle;
			
			currentYawRotationAngle = mTransform.eulerAngles.y;
			
			// LerpAngle takes the short way across 0/360 degrees. With rotationDamping 3 and 0.02
			// s frames, the camera covers 6% of the remaining gap each frame.
			currentYawRotationAngle = Mathf.LerpAngle(currentYawRotationAngle, wantedYawRotationAngle, rotationDamping * Time.deltaTime);
			
			 Quaternion currentRotation = Quaternion.Euler(0, currentYawRotationAngle, 0);
			
			
			mTransform.position = mtarget.position;
			mTransform.position -= currentRotation * Vector3.forward * distance;
			
			
			float currentHeight = mtarget.position.y + height;
			
			mTransform.position = new Vector3(mTransform.position.x, currentHeight, mTransform.position.z);
			
			 // With the default height 2.5 and pitchAngle -2.5, the camera aims at the target's
			 // own pivot height.
			 mTransform.LookAt(new Vector3(mtarget.position.x, mtarget.position.y + height+pitchAngle, mtarget.position.z));
		}
    }

	static float ClampAngle(float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
