/*
 * Runs a race or free-ride scene. Awake spawns the saved car at a random spawn point, links it to
 * the camera, compass and start object, and lays out the touch HUD from the screen size. Each
 * frame, Update handles pausing, shows the speed, marks the game over if the car is not alive, and
 * times the run against timeToWin. OnGUI draws the win, car-found and lost screens on a 480 by 320
 * grid and loads a scene when they are tapped. The car's CarControl and MobileCarController carry
 * the flags read and written here.
 */
using UnityEngine;
public class mainSceneScript : MonoBehaviour
{
	public float timeToWin;
	
	public string nextTrack;
	
	
	public GameObject[] vehicles;
	public GameObject currentVhicle;
	public int currentVehicleIndex;
	
	//spawn
	public GameObject[] playerResps;
	public GameObject[] botCars;
	
	public Skidmarks skidmarks;
	
	public GameObject start;
	public GameObject finish;
	
	//HUD
	//mobile version
	public Vector2 Acc;
	public GUITexture buttonHandbrake;
	public GUITexture buttonUp;
	public GUITexture buttonDown;
	public GUITexture buttonLeft;
	public GUITexture buttonRight;
	public GUITexture buttonPause;
	public GUITexture timerTexture;
	public GUIStyle buttonHiLow;
	public Texture2D Hi;
	public Texture2D Low;
	public GUIStyle buttonLockOnOff;
	public Texture2D lockOn;
	public Texture2D lockOff;
	
	public GUITexture pausedMenu;
	public GUITexture pauseExitButton;
	public GUITexture pausePlayButton;
	public GUITexture youLoose;
	
	
	
	private GUIStyle tempStyle;
	
	public GUIStyle looseMenu; //Stayle for "You Lost" screen
	public GUIStyle looseRestart;//Stayle for "You Lost" screen	
	public GUIStyle youWin;//Stayle for "You Won" screen	
	public GUIStyle carFound;//Stayle for "Car Found" screen	
	
	public GUIText speedText;
	public GUIText timeText;
	public GUIText timeToWinText;
	
	public bool isPaused;
	public bool isMap;
	public bool isPressed;
	public bool isLow;
	public bool isLock;
	
	public float startTime;
	public float gameTime;
	public bool isLoose;
	public bool isWin;
	private bool isHuman;
	
	//camera
	public GameObject camera;
	
	//hud stuff
	private GameObject HUDCamera;
	public GameObject compas;
	
	
	void  Awake ()
	{
		
		AdmobAd.Instance().LoadInterstitialAd(true);
		
		// carIndex defaults to 0 on first run. It must index vehicles, and playerResps must not be
		// empty, or the lookups below go out of range.
		if (!PlayerPrefs.HasKey ("carIndex")) {
			PlayerPrefs.SetInt ("carIndex", 0);
		}
		
		currentVehicleIndex = PlayerPrefs.GetInt ("carIndex");
		// Random.Range with int arguments excludes the upper bound, so respIndex runs from 0 to
		// playerResps.Length - 1.
		int respIndex = Random.Range(0,playerResps.Length);
		
		currentVhicle = Instantiate (vehicles [currentVehicleIndex], playerResps[respIndex].transform.position, playerResps[respIndex].transform.rotation) as GameObject;
		currentVhicle.GetComponent<CarControl> ().compas = compas;
		currentVhicle.GetComponent<CarControl> ().target = start;
		currentVhicle.GetComponent<CarDynamics> ().SetController ("Axis");
		currentVhicle.GetComponent<CarDynamics> ().SetController ("Mobile");
		//camera Make Start position = CarPosition
		camera.transform.position = currentVhicle.transform.position;
		camera.GetComponent<CarCameras> ().target = currentVhicle.transform;
		camera.transform.position = currentVhicle.transform.position;
		// The far clip plane comes from the saved cameraFar value, falling back to 200 units when
		// none is saved.
		if (PlayerPrefs.HasKey ("cameraFar")) {
			camera.GetComponent<Camera> ().farClipPlane = PlayerPrefs.GetFloat ("cameraFar");
		} else {
			camera.GetComponent<Camera> ().farClipPlane = 200.0f;
		}
		
		//make Skid Marks
		if (currentVhicle.transform.GetComponent<CarDynamics> ().skidmarks == null && skidmarks) {
			Skidmarks skidMarksInstance = Instantiate (skidmarks, Vector3.zero, Quaternion.identity) as Skidmarks;
			currentVhicle.transform.GetComponent<CarDynamics> ().skidmarks = skidMarksInstance;
		}
		
		// In the freeride scene the compass, timer icon and time text are switched off, though
		// startFinish can still write to the hidden text.
		if (Application.loadedLevelName == "freeride") {
			//Hide timer thing
			compas.SetActive(false);
			timerTexture.gameObject.SetActive (false);
			timeToWinText.gameObject.SetActive (false);
			
		}
		//===MOBILE CONTROLS====
		var newPosition = youLoose.transform.position;
		// Setting z to 10 draws the full-screen lost texture in front of GUI textures with a lower
		// z.
		newPosition.z = 10.0f;
		youLoose.transform.position = newPosition;
		
		
		//------HUD position 
		buttonHandbrake.pixelInset = new Rect (Screen.width / 2 - Screen.width / 15 - Screen.width / 30, Screen.height / 20, Screen.width / 15, Screen.width / 15);
		// On 1280 by 720 the throttle sits at x 640 - 182 - 42 = 416 and y -360 + 64 = -296, and
		// is 256 pixels square.
		buttonUp.pixelInset = new Rect (Screen.width / 2 - Screen.width / 7 - Screen.width / 30, -Screen.height / 2 + Screen.width / 20, Screen.width / 5, Screen.width / 5);
		buttonDown.pixelInset = new Rect (Screen.width / 2 - Screen.width / 7 * 2 - Screen.width / 30, -Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);
		buttonPause.pixelInset = new Rect (Screen.width / 2 - Screen.width /12 , Screen.height/2 - Screen.height/10 , Screen.width/20, Screen.width/20);
		youLoose.pixelInset = new Rect (-Screen.width/2,-Screen.height /2,Screen.width,Screen.height);
		
		timerTexture.pixelInset = new Rect (-Screen.width/2.05f, -Screen.height/10f, Screen.height/10,Screen.height/12);

		// The car's MobileCarController button entries receive these GUITextures, linking the
		// drawn HUD to the spawned car.
		currentVhicle.GetComponent<MobileCarController> ().throttleButton.texture = buttonUp;
		currentVhicle.GetComponent<MobileCarController> ().brakeButton.texture = buttonDown;
		currentVhicle.GetComponent<MobileCarController> ().handbrakeButton.texture = buttonHandbrake;

		buttonLeft.pixelInset = new Rect (-Screen.width / 2 + Screen.width / 20, - Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);
		buttonRight.pixelInset = new Rect (-Screen.width /2 + Screen.width / 20 + Screen.width / 7, -Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);

		currentVhicle.GetComponent<MobileCarController> ().leftButton.texture = buttonLeft;
		currentVhicle.GetComponent<MobileCarController> ().rightButton.texture = buttonRight;
		
		// A saved isButtons of 0 hides the steering buttons and clears isButtons on the
		// controller. A value of 1, or no key at all, leaves them as set up above.
		if (PlayerPrefs.HasKey ("isButtons")) {
			if (PlayerPrefs.GetInt ("isButtons") == 0) {
				//Buttons are off
				buttonLeft.gameObject.SetActive (false);
				buttonRight.gameObject.SetActive (false);
				currentVhicle.GetComponent<MobileCarController> ().isButtons = false;
			}else if(PlayerPrefs.GetInt("isButtons") == 1){
				//Buttons are on already Set on start
			}
		}
		//===PAUSE MENU===
		pausedMenu.pixelInset = new Rect(Screen.width/2,Screen.height/2,0,0);
		pausePlayButton.pixelInset = new Rect(Screen.width/2,Screen.height/2,0,0);
		pauseExitButton.pixelInset = new Rect(Screen.width/2,Screen.height/2,0,0);
		
		// Text offsets and font sizes follow the screen size; at 720 pixels high the speed and
		// time fonts are 72.
		speedText.pixelOffset = new Vector2(-Screen.width/8,-Screen.height/2.5f);
		speedText.fontSize = Screen.height/10;
		
		timeToWinText.pixelOffset = new Vector2(-Screen.width/2.37f,-Screen.height/15.7f);
		timeToWinText.fontSize = Screen.height/10;
		// Before the run starts, the time text shows the target time; startFinish later overwrites
		// it with the elapsed time.
		timeToWinText.text = timeToWin.ToString();
		
	}
	
	void  Update (){
		
		
		
		GetInput ();
		
		PauseMenu();
		
		getSpeed ();
		getCarAlife ();
		
		startFinish();
				
	}
	private void startFinish(){
		if (currentVhicle.GetComponent<CarControl>().isStart && !currentVhicle.GetComponent<CarControl>().isFinish){
			// A startTime of 0 means the run has not started, so it is captured on the first frame
			// where the car has started and not yet finished.
			if (startTime == 0){
				startTime = Time.time;
			}
			// Elapsed time is rounded to hundredths: a start of 3.0 and a Time.time of 15.4567
			// give round(1245.67) / 100 = 12.46. This block stops once isFinish is set, so
			// gameTime then holds the finish time compared below.
			gameTime = Mathf.Round((Time.time - startTime)*100)/100;
			timeToWinText.text = gameTime.ToString();
		}
		// Runs every frame once finished, so the win flag and nextTrack unlock are rewritten each
		// frame. A finish within timeToWin wins; a slower one is lost.
		if (currentVhicle.GetComponent<CarControl>().isFinish){
			// A tie counts as a win: finishing at exactly timeToWin sets isWin.
			if(gameTime <= timeToWin){
				isWin = true;
				PlayerPrefs.SetInt(nextTrack,1);
				currentVhicle.GetComponent<MobileCarController>().isGameOver = true;
			}
			else{
				isLoose = true;
				currentVhicle.GetComponent<MobileCarController>().isGameOver = true;
			}
		}
	}
	
	void AutoResize(float screenWidth, float screenHeight) {
         Vector3 _lScale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
         GUI.matrix = (Matrix4x4.TRS (Vector3.zero, Quaternion.identity, _lScale));
    }
	
	void OnGUI(){
		// Every rectangle below is on a 480 by 320 grid scaled by AutoResize. The 240 by 160
		// result buttons at 120,80 are centred in that grid.
		AutoResize(480, 320);
		
		//You won GUI css stayle
		if(isWin){
			// Tapping the win screen shows an interstitial and loads the track selection scene.
			if(GUI.Button(new Rect(120, 80,240,160),string.Empty,youWin)){
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("choseTrack");
			}
		}
		// The car-found screen stays up until tapped, and the tap clears isCarFound on the car.
		if (currentVhicle.GetComponent<CarControl>().isCarFound){
			if(GUI.Button(new Rect(120, 80,240,160),string.Empty,carFound)){
				currentVhicle.GetComponent<CarControl>().isCarFound = false;
			}
		}

		//You lost stuff
		if (!currentVhicle.GetComponent<CarControl> ().isAlife || isLoose) {
			
			
			youLoose.gameObject.SetActive (true);

			//You lost touch GUI css stayle
			if(GUI.Button(new Rect(280, 160,65,73),string.Empty,looseMenu)){
			
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("mainMenu");
			}
		
		
			//You restart touch GUI c css stayle
			if(GUI.Button(new Rect(140, 160,65,73),string.Empty,looseRestart))
			{
			
				AdmobAd.Instance().ShowInterstitialAd();
				Application.LoadLevel("loading");
			}
		}
	}
	
	public void  getCarAlife (){
		// A car that is no longer alive marks the controller as game over on each frame; OnGUI
		// draws the lost screen separately.
		if (!currentVhicle.GetComponent<CarControl> ().isAlife) {
			currentVhicle.GetComponent<MobileCarController> ().isGameOver = true;
		}
	}
	
	/// <summary>
	/// Shows the car's speed in km/h, rounded.
	/// </summary>
	public void  getSpeed (){
		// Rigidbody velocity is in metres per second, so multiplying by 3.6 gives km/h: 25 m/s
		// shows 90.
		speedText.text = Mathf.Round(currentVhicle.GetComponent<Rigidbody>().velocity.magnitude*3.6f).ToString();
	}
	
	
	public void  PauseMenu (){
		
	}
	
	public void  GetInput ()
	{
		// Pause input is read only on Android, from touches on the GUITexture buttons.
		if (Application.platform == RuntimePlatform.Android) {
			for(var i = 0; i <Input.touchCount; i++){
				Touch touch = Input.GetTouch(i);
				
				if (!isPaused){
					// Pausing needs a touch held still on the pause button (Stationary phase), not
					// just a touch that begins there.
					if (touch.phase == TouchPhase.Stationary && buttonPause.HitTest(touch.position) && !isPaused) {
						
					// A timeScale of 0 freezes scaled time. Time.time stops advancing, so paused
					// time is not added to the race timer.
					Time.timeScale = 0;
						
					var newPosition = pausedMenu.transform.position;
					
					// z -1 with a half-screen inset shows the menu: on 1280 by 720 it is 640 by
					// 360, starting at -320,-180.
					newPosition.z = -1.0f;
					
					pausedMenu.transform.position = newPosition;
				
					pausedMenu.pixelInset = new Rect(-Screen.width /4,-Screen.height /4,Screen.width/2,Screen.height/2);			
					pausePlayButton.pixelInset = new Rect(Screen.width /5 - Screen.width/7 ,-Screen.height /5,Screen.width/7 , Screen.height/7);
					pauseExitButton.pixelInset = new Rect(-Screen.width /5  ,-Screen.height /5,Screen.width/7  , Screen.height/7);
					//Buttons off while on pause
					buttonUp.pixelInset = new Rect (0,0, 0, 0);
					buttonDown.pixelInset = new Rect (0,0,0,0);
					buttonLeft.pixelInset = new Rect(0,0, 0, 0);
					buttonRight.pixelInset = new Rect(0,0,0,0);
					
					isPaused = true;
					}
			}else if(isPaused){
				
				// Resuming restores a timeScale of 1, shows an interstitial, collapses the pause
				// menu and puts the driving buttons back using the same formulas as Awake.
				if (touch.phase == TouchPhase.Began && pausePlayButton.HitTest (touch.position)){
					
					Time.timeScale = 1;
						
					AdmobAd.Instance().ShowInterstitialAd();


					pausedMenu.pixelInset = new Rect (Screen.width/2,Screen.height/2,0 , 0);
					pausePlayButton.pixelInset = new Rect (Screen.width /2,Screen.height/2 ,0 , 0);
					pauseExitButton.pixelInset = new Rect (Screen.width /2 ,Screen.height/2 ,0 , 0);
					//Game start again set old pos
					buttonUp.pixelInset = new Rect (Screen.width / 2 - Screen.width / 7 - Screen.width / 30, -Screen.height / 2 + Screen.width / 20, Screen.width / 5, Screen.width / 5);
					buttonDown.pixelInset = new Rect (Screen.width / 2 - Screen.width / 7 * 2 - Screen.width / 30, -Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);
					buttonLeft.pixelInset = new Rect (-Screen.width / 2 + Screen.width / 20, - Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);
					buttonRight.pixelInset = new Rect (-Screen.width /2 + Screen.width / 20 + Screen.width / 7, -Screen.height / 2 + Screen.width / 20, Screen.width / 7, Screen.width / 7);
						
					isPaused = false;
				}
								
				// timeScale is global and carries over into the next scene, so it is reset to 1
				// before loading the garage.
				if(touch.phase == TouchPhase.Began && pauseExitButton.HitTest(touch.position)){
					
					Time.timeScale = 1;
				
					AdmobAd.Instance().ShowInterstitialAd();
					Application.LoadLevel("garage"); 
					
				}
				
			}
		}
		}
	}
}//Class
