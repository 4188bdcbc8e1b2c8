using UnityEngine;

public class selectCarScript : MonoBehaviour {
	public GameObject[] cars;
	public Camera camera;
	public int carIndex;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("carIndex")){
			// The camera follows the saved car.
			carIndex = PlayerPrefs.GetInt("carIndex");
			camera.gameObject.GetComponent<followTargetCar>().target = cars[carIndex].transform;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
