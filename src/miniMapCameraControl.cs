/*
 * The M key toggles a square minimap camera, with sides of screen height minus 20, centred across
 * the screen and 10 pixels up from the bottom. While the map is shown, Time.timeScale is 0, which
 * pauses the game.
 */
using UnityEngine;

public class miniMapCameraControl : MonoBehaviour {
	
	bool isMapDisplay;
	public float screenWidth;
	public float screenHeight;
	
	// Use this for initialization
	void Start () {
	screenWidth = Screen.width;
			screenHeight = Screen.height;
		
		camera.pixelRect = new Rect(screenWidth/2-screenHeight/2, 10, screenHeight-20, screenHeight-20);
		
	}
	
	// Update is called once per frame
	void Update () {
		miniMapDisplay();
	}
	
	void miniMapDisplay()
	{
		if(Input.GetKeyDown(KeyCode.M))
		{
			
		if (!isMapDisplay)
				{
					isMapDisplay =true;
					camera.enabled = true;
					Time.timeScale = 0;
				}
				else{	
					isMapDisplay = false;
					camera.enabled = false;
					Time.timeScale = 1;
				}	
		}
			
	}	
		
}
