using UnityEngine;

public class setTargetCar : MonoBehaviour {
	public GameObject[] cars;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("carIndex")){
			// The saved index must lie within cars. This has to run before followTargetCar's
			// Start, because that copies target only once.
			gameObject.GetComponent<followTargetCar>().target = cars[PlayerPrefs.GetInt("carIndex")].transform;
		}else{
			gameObject.GetComponent<followTargetCar>().target = cars[0].transform;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
