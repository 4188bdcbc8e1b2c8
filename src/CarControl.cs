/*
 * Tracks a car's damage and race progress from physics events. Collisions with a relative speed
 * above 2 lower hitPoints by that speed and spawn sparks, and each frame Update checks hitPoints
 * to show smoke below 20 and fire below zero. Entering triggers sets the start and finish flags,
 * points the compass at the next checkpoint, changes drag in mud and stores car unlocks in
 * PlayerPrefs.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
	
	public int carIndex;
	public bool human;
	public float hitPoints=1000.0f;
	public bool isAlife=true;
	public GameObject sparks;
	public GameObject HUDCamera;
	public Transform steeringWheel;
	public Vector3 relativeVelocity;
	public float sqrVelx;
	public float sqrvelz;
	public GameObject compas;
	public GameObject target;
	public Vector3 contPointCoord;
	public GameObject fire;
	public GameObject smoke;
	public bool isPaused;
	public Vector3 point;
	public bool isStart=false;
	public bool isFinish=false;
	public GameObject checkPoint;
	public bool isCarFound;
	
	void Awake(){
		
		Screen.sleepTimeout = 0; 
	}
	
	void Update()
	{
		ifAlife();
		if(compas){
			// target is set in OnTriggerEnter when a Start or checkpoint trigger is entered.
			compas.transform.LookAt(target.transform);
		}
		
	}
	
	void FixedUpdate()
	{
		
		
	}
	
	private void OnTriggerEnter(Collider col){
		
		if(col.tag == "Start"){
			isStart = true;
			// The first entry of the touched trigger's checkPoints list is switched on and becomes
			// the compass target.
			col.GetComponent<checkPointScript>().checkPoints[0].SetActive(true);
			target  = col.GetComponent<checkPointScript>().checkPoints[0];
		}
		if(col.tag == "Finish"){
			isFinish = true;
		}
		if(col.tag == "mud") {
			
			// The heavy drag lasts while the car is inside mud, and OnTriggerExit drops it back to
			// 0.01.
			rigidbody.drag = 5.0f;
			
		} 
		if(col.tag == "checkpoint") {
			
			col.GetComponent<checkPointScript>().checkPoints[0].SetActive(true);
			target  = col.GetComponent<checkPointScript>().checkPoints[0];
		} 
		
		if(col.tag == "jeep2open") {
			// The unlock persists through PlayerPrefs, and the pickup is then deactivated so it
			// cannot fire again.
			PlayerPrefs.SetInt("car2open",1);
			isCarFound=true;
			col.gameObject.SetActive(false);
		}
		
		if(col.tag == "jeep3open") {
			PlayerPrefs.SetInt("car3open",1);
			isCarFound=true;
			col.gameObject.SetActive(false);
		}
		
		if(col.tag == "jeep4open") {
			PlayerPrefs.SetInt("car4open",1);
			isCarFound=true;
			col.gameObject.SetActive(false);
		}
		
	}
	
	private void OnTriggerExit(Collider col){
		
		if(col.tag == "mud") {
			
			rigidbody.drag = .01f;
			
		} 
		
	}
	
	
	public void OnCollisionEnter(Collision col){
		
		if(col.relativeVelocity.magnitude>2.0f){
			
			// Each pass overwrites contPointCoord and point, so only the last contact is used
			// below.
			foreach (ContactPoint contact in col.contacts) {
				
				contPointCoord = this.transform.InverseTransformPoint(contact.point);
				point = contact.point;
				
			}
			
			// Only contacts above local y -0.4 cause damage. For example, a hit at relative speed
			// 10 takes hitPoints from 1000 to 990.
			if(contPointCoord.y>-0.4f){
				hitPoints = hitPoints-col.relativeVelocity.magnitude;
				
				Instantiate(sparks, point, transform.rotation);
				
				
			}
		}
		
	}
	
	public void ifAlife(){
		
		
		if(hitPoints < 0.0f){
			isAlife = false;
			
			fire.SetActive(true);
			smoke.SetActive(false);
			
			// Pinning hitPoints at -1 keeps it below zero, so this branch runs again every frame
			// and the fire stays on.
			hitPoints=-1f;
			
		} 
		else if(hitPoints < 20.0f){
			
			smoke.SetActive(true);
			
			
		} 
		
	}
	
	
}
