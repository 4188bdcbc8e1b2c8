/*
 * Draws the main menu with immediate-mode GUI buttons laid out on a 480 by 320 grid, which
 * AutoResize scales to the real screen. Free Ride and Quick Race store isFreeRide as 1 or 0 before
 * loading the garage. These two and Options show the loading effect before changing scene. Exit
 * shows an interstitial ad and quits.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour
{
	public GUITexture mainTexture;
	
	public GUIStyle freeRideButton;
	public GUIStyle quickRaceButton;
	public GUIStyle optionsButton;
	public GUIStyle exitButton;
	public Vector2 touchCoord = Vector2.zero;
	public bool isTouched;
	
	public string lockedCars;
	
	public GameObject loadingEffect;
	
	void  Start ()
	{
		var newPosition = mainTexture.transform.position;
		newPosition.z = -8.0f;
		mainTexture.transform.position = newPosition;
		
		mainTexture.pixelInset = new Rect (-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		
		loadingEffect.SetActive(false);		
	}
	private void OnGUI(){
		
		AutoResize(480, 320);
		
		if (GUI.Button(new Rect(310, 220, 160, 40), string.Empty, quickRaceButton)){
			PlayerPrefs.SetInt("isFreeRide",0);
			loadingEffect.SetActive(true);
			Application.LoadLevel("garage");                                                     
		}
		
		if (GUI.Button(new Rect (310, 265, 160, 40), string.Empty, optionsButton)){
		loadingEffect.SetActive(true);
		Application.LoadLevel("options");
		}
		
		if (GUI.Button(new Rect (310, 175, 160, 40), string.Empty, freeRideButton)){
			PlayerPrefs.SetInt("isFreeRide",1);
			loadingEffect.SetActive(true);
			Application.LoadLevel("garage");	
		}
		
		if (GUI.Button(new Rect (440,10,40,40), string.Empty, exitButton)){
			AdmobAd.Instance().ShowInterstitialAd();
			Application.Quit();
		}
		
				
	}
	
	/// <summary>
	/// Scales the GUI matrix so fixed coordinates stretch to the screen: on 960 by 640 the scale is
	/// 2, so a button at 310,220 is drawn at 620,440.
	/// </summary>
	void AutoResize(float screenWidth, float screenHeight) {
         Vector3 _lScale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
         GUI.matrix = (Matrix4x4.TRS (Vector3.zero, Quaternion.identity, _lScale));
    }
	
	void  Update(){

	}
}
