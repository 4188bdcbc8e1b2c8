/*
 * Runs a garage screen where the player browses cars and buys locked ones. Start reads the saved
 * money and the per-car unlock flags from PlayerPrefs, sizes the GUI texts and textures to the
 * screen, and spawns the first car. OnGUI draws every button in a 480x320 layout. The arrow
 * buttons swap the shown car by destroying it and spawning the next one, and the isBuyMessage and
 * isNotEnough flags decide which purchase panel and buttons are up. After any change to carIndex
 * or carLocked, setCarParameters refreshes the price and lock text, and Next saves carIndex before
 * leaving.
 */
using UnityEngine;

public class changeCarScript : MonoBehaviour {
	public GameObject[] cars;
	public int[] carPrices;
	public int[] carLocked;
	
	public GameObject currentVhicle;
	
	/////Buttons
	
	public GUIStyle buttonLeft;
	public GUIStyle buttonRight;
	public GUIStyle buttonPrev;
	public GUIStyle buttonNext;
	public GUIStyle buttonBuy;
	public GUIStyle buttonYes;
	public GUIStyle buttonNo;
	public GUIStyle buttonOK;
	
	public GUITexture mainTexture;
	public GUITexture buyItTexture;
	public GUITexture notEnoughTexture;
	public GUIText lockedText;
	public GUIText carPrice;
	
	public Vector2 touchCoord;
	public int carIndex;
	public bool isTouched;
	public string lockedCars;
	public bool isLocked;
	public int playerMoney;
	public GUIText playerMoneyText;
	public GameObject neededMoneyText;
	public string division;
	public GameObject circle;
	public bool isBuyMessage;
	public bool isNotEnough;
	
	void Start() {
		playerMoneyText.pixelOffset = new Vector2(Screen.width/2.9f, Screen.height/2.03f);
		playerMoneyText.fontSize = Screen.height/15;
		
		if(PlayerPrefs.HasKey("playerMoney")){
			playerMoney = PlayerPrefs.GetInt("playerMoney");
		}else{
			playerMoney = 0;
		}
		playerMoneyText.text = playerMoney.ToString()+"$";
		
		
		// Index 0 is skipped, so the first car keeps its inspector value. Car i uses the key
		// "car"+(i+1)+"open", so carLocked[2] reads "car3open". A missing key or a stored 0 marks
		// the car locked (1).
		for(int i=1; i<carLocked.Length; i++){
			if(PlayerPrefs.HasKey("car"+(i+1).ToString()+"open")){
				if(PlayerPrefs.GetInt("car"+(i+1).ToString()+"open") == 0){
					carLocked[i] = 1;
				}else{
					carLocked[i] = 0;
				}
			}else{
				carLocked[i] = 1;
			} 
		}
		
		lockedText.pixelOffset = new Vector2(0, 0);
		lockedText.fontSize = Screen.height/3;
		
		carPrice.pixelOffset = new Vector2(-Screen.width/6, -Screen.height/20);
		carPrice.fontSize = Screen.height/8;
		
		Vector3 texturePos = mainTexture.transform.position;
		texturePos.z = -8;
		mainTexture.transform.position = texturePos;
		mainTexture.pixelInset = new Rect(-Screen.width/2, Screen.height/2-Screen.height/10, Screen.width, Screen.height/10);
		
		buyItTexture.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
		notEnoughTexture.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
		// The car spawns at this script's own position and rotation, and every later swap reuses
		// that pose.
		currentVhicle = Instantiate(cars[0], transform.position, transform.rotation) as GameObject;
		setCarParameters();
	}

	void Update () {
	}
	
	void OnGUI(){
		// The button rectangles below are in 480x320 units and are scaled to the real screen.
		AutoResize(480, 320);
		if (GUI.Button(new Rect(20, 130, 30, 30), string.Empty, buttonLeft)){
			// Wraps around: going left from index 0 jumps to the last car, and going right from
			// the last car returns to 0.
			if(carIndex > 0){
				carIndex--;	
			}else{
				carIndex = cars.Length - 1;
			}
			// The old instance is destroyed before the new one is spawned, so only one car is on
			// show.
			Destroy(currentVhicle);
			currentVhicle = Instantiate(cars[carIndex], transform.position, transform.rotation) as GameObject;
			setCarParameters();
		}
		if (GUI.Button(new Rect(430, 130, 30, 30), string.Empty, buttonRight)){
			if(carIndex < cars.Length-1){
				carIndex++;	
			}else{
				carIndex = 0;
			}
			Destroy(currentVhicle);
			currentVhicle = Instantiate(cars[carIndex], transform.position, transform.rotation) as GameObject;
			setCarParameters();
		}
				
		if (GUI.Button(new Rect(6, 260, 70, 80), string.Empty, buttonPrev)){
			Prev();
		}
		// Next is drawn only for an unlocked car, so a locked car cannot be taken to the next
		// scene.
		if(carLocked[carIndex] == 0){
			if (GUI.Button(new Rect(405, 260, 70, 80), string.Empty, buttonNext)){
				Next();
			}
		}
		// Buy is not drawn while the question or the notice is up, so it cannot take their taps.
		if(carLocked[carIndex] == 1 && !isBuyMessage && !isNotEnough){
			if (GUI.Button(new Rect(120, 80, 240, 160), string.Empty, buttonBuy)){
				// Money is checked only at the moment of the tap. With 500 money, a price of 300
				// opens the buy question and a price of 800 opens the not-enough notice.
				if(playerMoney >= carPrices[carIndex]){
					isBuyMessage = true;
					buyItTexture.gameObject.SetActive(true);
				}else{
					isNotEnough = true;
					notEnoughTexture.gameObject.SetActive(true);
				}
			}
		}
		
		if(isBuyMessage){
			if (GUI.Button(new Rect(140, 160, 65, 73), string.Empty, buttonYes)){
				// The saved key uses carIndex+1, matching the keys read in Start. The price is
				// deducted and saved, and setCarParameters then clears the LOCKED text.
				carLocked[carIndex] = 0;
				PlayerPrefs.SetInt("car"+(carIndex+1).ToString()+"open", 1);
				playerMoney = playerMoney - carPrices[carIndex];
				PlayerPrefs.SetInt("playerMoney", playerMoney);
				playerMoneyText.text = playerMoney.ToString()+"$";
				buyItTexture.gameObject.SetActive(false);
				isBuyMessage = false;
				setCarParameters();
			}
		}
		
		if(isBuyMessage){
			// No only closes the question; money and the lock stay unchanged.
			if (GUI.Button(new Rect(280, 160, 65, 73), string.Empty, buttonNo)){
				isBuyMessage = false;
				buyItTexture.gameObject.SetActive(false);
			}
		}
		
		
		if(isNotEnough){
			if (GUI.Button(new Rect(220, 175, 50, 55), string.Empty, buttonOK)){
				isNotEnough = false;
				notEnoughTexture.gameObject.SetActive(false);
			}
		}
	}

	void AutoResize(float screenWidth, float screenHeight) {	
		// On a 960x640 screen the scale is (2, 2), so the button at (20, 130) is drawn at (40,
		// 260).
		Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	} 

	void FixedUpdate() {
	}
	
	/// <summary>
	/// Shows the price of the shown car, and the lock mark while it is locked.
	/// </summary>
	public void setCarParameters(){
		isLocked = carLocked[carIndex] == 1;
		carPrice.text = carPrices[carIndex].ToString()+"$";
		lockedText.text = isLocked ? "LOCKED" : string.Empty;
	}
	
	public void RotateCar()
	{
		circle.transform.Rotate(0, 1, 0);
		currentVhicle.transform.Rotate(0, 1, 0);
	}
	
	public void ChangeCar(){
		
		
	}
	
	public void Next(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so without "isFreeRide" the track
		// chooser opens. Any value other than 0 or 1 leaves the scene unchanged.
		if (PlayerPrefs.GetInt ("isFreeRide") == 0) {
			PlayerPrefs.SetInt ("carIndex", carIndex);
			Application.LoadLevelAsync ("choseTrack");
		} else if (PlayerPrefs.GetInt ("isFreeRide") == 1) {
			PlayerPrefs.SetInt ("carIndex", carIndex);
			Application.LoadLevelAsync ("loading");
		}	
	}
	
	public void Prev(){
		// Leaving backwards does not save carIndex.
		Application.LoadLevel("mainMenu");
	}
}
