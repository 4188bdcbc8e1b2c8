/*
 * Pressing C cycles through the cameras. Every Camera except the selected one is disabled, and the
 * index wraps from the last entry back to 0.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {
	
	public int camNumber;
	public GameObject []cameras;
	public string []type;
	
	// Use this for initialization
	void Start  () {
	
		
	}
	
	// Update is called once per frame
	void Update  () {
		if(Input.GetKeyDown(KeyCode.C)){
			ChangeCamera();
		}
		
	}
	
	public void ChangeCamera(){
		// With three cameras, camNumber 2 wraps to 0.
		if (camNumber < cameras.Length-1){
			camNumber++;
		}else {
			camNumber = 0;
		}
		
		for (int i = 0; i < cameras.Length; i++)	{
			if (i != camNumber)	{
				cameras[i].GetComponent<Camera>().enabled = false;
			}
		}
		
		cameras[camNumber].GetComponent<Camera>().enabled = true;
	}
	
}
