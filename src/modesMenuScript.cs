/*
 * Shows the game-mode menu: a full-screen background at z -8, plus OnGUI buttons on a 480 by 320
 * grid scaled by AutoResize. Free Ride and Police Madness save raceIndex as 0 or 1 and load the
 * garage. Back returns to the main menu, and Campaign only sets isComingSoon.
 */
using UnityEngine;

public class modesMenuScript : MonoBehaviour
{
	
	public GUIStyle buttonBack;
	public GUIStyle buttonFreeRide;
	public GUIStyle buttonPoliceMadness;
	public GUIStyle buttonCampaign;
	
	public GUIStyle buttonIsComingSoon;
	
	public GUITexture mainTexture;
	
	public bool isComingSoon;
	
	void  Start ()
	{
		var newPosition = mainTexture.transform.position;
		
		newPosition.z = -8.0f; 
		
		mainTexture.transform.position = newPosition;
		
		mainTexture.pixelInset = new Rect (-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		
	}
	
	void  Update ()
	{
		
		
		
	}
	
	private void OnGUI(){
		AutoResize(480,320);
		
		if(GUI.Button(new Rect (0,240,70,80),string.Empty , buttonBack))
			 Application.LoadLevel("mainMenu");
			
		if(GUI.Button(new Rect (370,50,90,100),string.Empty,buttonFreeRide))
			{
			PlayerPrefs.SetInt("raceIndex",0);
			Application.LoadLevel("garage");
			}
		if(GUI.Button(new Rect (370,130,90,100),string.Empty,buttonPoliceMadness))
			{
			PlayerPrefs.SetInt("raceIndex",1);
			Application.LoadLevel("garage");
			}
		if(GUI.Button(new Rect (370,210,90,100),string.Empty,buttonCampaign))
			{
			isComingSoon = true;
			
			}
		// The && short-circuits, so the notice button is drawn only while isComingSoon is set.
		// Pressing it clears the flag, and the notice is gone on the next GUI pass.
		if (isComingSoon&&GUI.Button(new Rect(120, 80,240,160),string.Empty,buttonIsComingSoon)){
			isComingSoon = false;
		}
		
	}
	void AutoResize(float screenWidth, float screenHeight) {
         Vector3 _lScale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
         GUI.matrix = (Matrix4x4.TRS (Vector3.zero, Quaternion.identity, _lScale));
    }
}
