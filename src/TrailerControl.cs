/*
 * Simulates a towable trailer. A trigger named "head" couples it, and from then on each physics
 * step reads the vertical input axis. Each FixedUpdate first recomputes wheel friction from speed,
 * then moves the support leg, then sets every wheel's brake torque from the input direction
 * against the wheel speed. Start must run first: it sets the mass and centre of mass, builds the
 * friction curves and records the support position that setSupport adjusts.
 */
using UnityEngine;

public class TrailerControl : MonoBehaviour {
	
	public bool isConnected;
	public GameObject support;
	public float supportUpY;
	public float supportLength;
	public WheelCollider []wColAll;
	public float carSpeedKPH;
	public float inputTorque;
	public Transform COM;
	private float averageWheelRPM;
	private WheelFrictionCurve wfcF;
	private WheelFrictionCurve wfcS;
	public float testSQRVel;
	private Vector3 supportStartPos;
	private bool isStartMission=false;
	private bool isEnterTruckCollider=false;
	public AudioClip connectSound;
	public GameObject destinationMarker;
	public Vector3 cargoDestinationPosition;
	public bool isActive = true;
	public float maxBrake = 5000.0f; 
	public float minBrake = 50.0f; 
	public float frictionForwardExtremumValue = 300.0f;
	public float frictionForwardMinValue = 100.0f;
	public float frictionSidewaysExtremumValue = 300.0f;
	public float frictionSidewaysMinValue = 100.0f;
	public float cargoMass;
	public float trailerMass = 8000.0f;
	public float cargoReward;
	public float cargoCost;
	public float cargoBreakable;
	public string cargoName;
	
	
	void Start()
	{
		
		// COM must be assigned. The mass combines both parts, for example 8000 + 2000 cargo =
		// 10000.
		rigidbody.centerOfMass= COM.localPosition;
		rigidbody.mass =  trailerMass + cargoMass;
		Screen.sleepTimeout = 0; 
		SetupWheelFrictionCurve();
		supportStartPos= support.transform.localPosition;
		
	}
	
	void OnGUI () {
		
	}
	
	void FixedUpdate()
	{
		if(isConnected==true){
			// While uncoupled, inputTorque keeps its last value, starting at 0, so every wheel
			// gets minBrake.
			inputTorque = Input.GetAxis ("Vertical");
		}
		CalculateStiffness();
		setSupport();
		
		
		foreach (WheelCollider wCol in wColAll) {
			
			 {
				// Input against the direction of travel brakes hard. At carSpeedKPH 20 with input
				// -1, each wheel gets 5000, and other cases get minBrake.
				if(inputTorque < 0.0f){
					if(carSpeedKPH>0){
						wCol.brakeTorque = maxBrake;
					}else{
						wCol.brakeTorque = minBrake;
					}  
				} 
				
				if(inputTorque > 0.0f){
					if(carSpeedKPH<0){
						wCol.brakeTorque = maxBrake;
					}else{
						wCol.brakeTorque = minBrake;
					}  
				} 
				
				
				if(inputTorque == 0f){
					wCol.brakeTorque = minBrake;
				}
				
			}
			
			
		}
		
	}
	
	public void OnTriggerEnter(Collider other){
		
		// Touching the truck's head couples the trailer.
		if(other.name=="head"){
			isConnected = true;
			AudioSource.PlayClipAtPoint(connectSound, transform.position);
		}
		
		
	}
	
	public void OnTriggerExit(Collider other){
		
		
	}
	
	public void setSupport(){
		
		if(isConnected==false){
			
			// While uncoupled, the leg lowers 0.01 per step until it sits supportLength below
			// supportUpY. When coupled, it rises back to supportUpY.
			if(support.transform.localPosition.y>(supportUpY-supportLength))
			{
				supportStartPos.y-=0.01f;
			}
			
		}else{
			
			if(support.transform.localPosition.y<supportUpY){
				supportStartPos.y+=0.01f;
			}
			
		}
		support.transform.localPosition  = supportStartPos;
		
	}
	
	
	
	
	public void CalculateStiffness(){
		
		Vector3 carVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		// Speed comes from the first wheel: rpm times circumference gives metres per minute, and
		// ×60/1000 gives km/h. At rpm 100 and radius 0.5 this is 18.84.
		carSpeedKPH = wColAll[0].rpm*wColAll[0].radius*2.0f*3.14f*60.0f/1000.0f;
		
		
		float sqrVelocity_x2=carVelocity.x*carVelocity.x;
		float sqrVelocity_z2=carVelocity.z*carVelocity.z;
		
		// At low speed with little sideways motion, sideways grip falls as speed rises: at 5 km/h
		// the curve is 500/250. At exactly zero it uses 2500/1250, which avoids dividing by zero.
		if(Mathf.Abs(carSpeedKPH)<15&&Mathf.Abs(sqrVelocity_x2)<2){
			
			if(carSpeedKPH!=0){
				wfcS.extremumValue = 2500/Mathf.Abs(carSpeedKPH);
				wfcS.asymptoteValue = 1250/Mathf.Abs(carSpeedKPH);
			}else if(carSpeedKPH==0){
				wfcS.extremumValue = 2500f;
				wfcS.asymptoteValue = 1250f;
			}
			
		}else{
			// Otherwise grip drops by the squared lateral speed. A lateral speed of 10 gives
			// 200/100 with the defaults, clamped at zero.
			wfcS.extremumValue = Mathf.Clamp(frictionSidewaysExtremumValue-sqrVelocity_x2, 0.0f, frictionSidewaysExtremumValue);
			wfcS.asymptoteValue = Mathf.Clamp((frictionSidewaysExtremumValue/2.0f)-sqrVelocity_x2/2.0f, 0.0f, frictionSidewaysExtremumValue/2.0f); 
		}
		
		testSQRVel = wfcS.asymptoteValue;
		
		// Almost no forward motion and no input gives very high forward grip, which holds the
		// trailer still.
		if (Mathf.Abs(sqrVelocity_z2)<1 && inputTorque==0 )
		{
			wfcF.extremumValue = 2500; 
			wfcF.asymptoteValue = 1250; 
			
		}else{
			// The forward curve is also reduced by the squared sideways speed, not the forward
			// one.
			wfcF.extremumValue = Mathf.Clamp(frictionForwardExtremumValue-sqrVelocity_x2, 0.0f, frictionForwardExtremumValue);
			wfcF.asymptoteValue = Mathf.Clamp((frictionForwardExtremumValue/2.0f)-sqrVelocity_x2/2.0f, 0.0f, frictionForwardExtremumValue/2.0f); 
			
		}
		
		// With the defaults, these floors keep the extremum at 100 or more and the asymptote at 50
		// or more for both curves.
		if(wfcF.extremumValue < frictionForwardMinValue){
			wfcF.extremumValue = frictionForwardMinValue;
		}
		
		if(wfcF.asymptoteValue < (frictionForwardMinValue/2f)){
			wfcF.asymptoteValue = (frictionForwardMinValue/2f);
		}
		
		
		
		
		if(wfcS.extremumValue < frictionSidewaysMinValue){
			wfcS.extremumValue = frictionSidewaysMinValue;
		}
		
		if(wfcS.asymptoteValue < (frictionSidewaysMinValue/2f)){
			wfcS.asymptoteValue = (frictionSidewaysMinValue/2f);
		}
		
		
		// Both curves are reassigned to every wheel each step.
		foreach (WheelCollider wCol in wColAll) {
			
			wCol.forwardFriction = wfcF;
			wCol.sidewaysFriction = wfcS;
		}	
		
	}
	
	
	
	public void SetupWheelFrictionCurve(){
		// Both curves peak at slip 1 and level off at slip 2. CalculateStiffness later rewrites
		// only the values, not the slips.
		wfcF = new WheelFrictionCurve ();
		wfcF.extremumSlip = 1;
		wfcF.extremumValue = 300;
		wfcF.asymptoteSlip = 2;
		wfcF.asymptoteValue = 150;
		wfcF.stiffness = 1;
		
		wfcS = new WheelFrictionCurve ();
		wfcS.extremumSlip = 1;
		wfcS.extremumValue = 300;
		wfcS.asymptoteSlip = 2;
		wfcS.asymptoteValue = 150;
		wfcS.stiffness = 1;
		
	}
}
