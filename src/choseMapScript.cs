/*
 * Runs a track-chooser screen with 20 track buttons in a 5x4 grid. Start picks each button's
 * background from the open or closed texture arrays by the saved "trackN" flags. OnGUI draws the
 * grid in a 480x320 layout, and tapping an open track stores its number as "locationIndex" and
 * loads the "loading" scene. Track 0 is always open, and tracks, trackOpenTexture and
 * trackCloseTexture all need at least 20 entries.
 */
using UnityEngine;

public class choseMapScript : MonoBehaviour {
	public GUITexture[] scenes;
	public GUIStyle buttonBack;
	
	public GUITexture mainTexture;
	
	public Vector2 touchCoord;
	public bool isTouched;
	public int sceneIndex;
	public GUIStyle[] tracks;
	public Texture2D[] trackOpenTexture;
	public Texture2D[] trackCloseTexture;
	
	void Start () {
		Vector3 texturePos = mainTexture.transform.position;
		texturePos.z = -1;
		mainTexture.transform.position = texturePos;
		// The inset is shifted by half its size, so the texture is centred and covers the whole
		// screen.
		mainTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		
		// Track 0 gets the open look without any saved key being checked.
		tracks[0].normal.background = trackOpenTexture[0];
		// The first pass marks tracks 1 to 19 closed, and the second opens those whose key equals
		// 1. Swapping the passes would leave every track closed. A missing key or any other value
		// keeps a track closed.
		for(int i=1; i<20; i++){
			tracks[i].normal.background = trackCloseTexture[i];
		}
		for(int i=1; i<20; i++){
			if(PlayerPrefs.HasKey("track"+i.ToString()) && PlayerPrefs.GetInt("track"+i.ToString()) == 1){
				tracks[i].normal.background = trackOpenTexture[i];
			}
		}
	}
	
	void OnGUI(){
		AutoResize(480, 320);
		// Columns sit at x 50, 130, 210, 290 and 370, and rows at y 10, 80, 150 and 220. Track n
		// is in column n%5 and row n/5, so track 7 is at (210, 80).
		if(GUI.Button(new Rect(50, 10, 60, 60), string.Empty, tracks[0])){
			// Track 0 loads with no flag check.
			PlayerPrefs.SetInt("locationIndex", 0);
			Application.LoadLevel("loading");
		}
		if(GUI.Button(new Rect(130, 10, 60, 60), string.Empty, tracks[1])){
			// A closed track still draws and takes taps but does nothing. The check repeats
			// Start's test, and the textures are set only in Start, so a track opened elsewhere
			// shows as open on the next load of this scene.
			if(PlayerPrefs.HasKey("track1") && PlayerPrefs.GetInt("track1") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 1);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(210, 10, 60, 60), string.Empty, tracks[2])){
			if(PlayerPrefs.HasKey("track2") && PlayerPrefs.GetInt("track2") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 2);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(290, 10, 60, 60), string.Empty, tracks[3])){
			if(PlayerPrefs.HasKey("track3") && PlayerPrefs.GetInt("track3") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 3);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(370, 10, 60, 60), string.Empty, tracks[4])){
			if(PlayerPrefs.HasKey("track4") && PlayerPrefs.GetInt("track4") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 4);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(50, 80, 60, 60), string.Empty, tracks[5])){
			if(PlayerPrefs.HasKey("track5") && PlayerPrefs.GetInt("track5") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 5);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(130, 80, 60, 60), string.Empty, tracks[6])){
			if(PlayerPrefs.HasKey("track6") && PlayerPrefs.GetInt("track6") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 6);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(210, 80, 60, 60), string.Empty, tracks[7])){
			if(PlayerPrefs.HasKey("track7") && PlayerPrefs.GetInt("track7") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 7);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(290, 80, 60, 60), string.Empty, tracks[8])){
			if(PlayerPrefs.HasKey("track8") && PlayerPrefs.GetInt("track8") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 8);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(370, 80, 60, 60), string.Empty, tracks[9])){
			if(PlayerPrefs.HasKey("track9") && PlayerPrefs.GetInt("track9") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 9);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(50, 150, 60, 60), string.Empty, tracks[10])){
			if(PlayerPrefs.HasKey("track10") && PlayerPrefs.GetInt("track10") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 10);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(130, 150, 60, 60), string.Empty, tracks[11])){
			if(PlayerPrefs.HasKey("track11") && PlayerPrefs.GetInt("track11") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 11);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(210, 150, 60, 60), string.Empty, tracks[12])){
			if(PlayerPrefs.HasKey("track12") && PlayerPrefs.GetInt("track12") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 12);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(290, 150, 60, 60), string.Empty, tracks[13])){
			if(PlayerPrefs.HasKey("track13") && PlayerPrefs.GetInt("track13") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 13);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(370, 150, 60, 60), string.Empty, tracks[14])){
			if(PlayerPrefs.HasKey("track14") && PlayerPrefs.GetInt("track14") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 14);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(50, 220, 60, 60), string.Empty, tracks[15])){
			if(PlayerPrefs.HasKey("track15") && PlayerPrefs.GetInt("track15") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 15);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(130, 220, 60, 60), string.Empty, tracks[16])){
			if(PlayerPrefs.HasKey("track16") && PlayerPrefs.GetInt("track16") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 16);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(210, 220, 60, 60), string.Empty, tracks[17])){
			if(PlayerPrefs.HasKey("track17") && PlayerPrefs.GetInt("track17") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 17);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(290, 220, 60, 60), string.Empty, tracks[18])){
			if(PlayerPrefs.HasKey("track18") && PlayerPrefs.GetInt("track18") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 18);
			Application.LoadLevel("loading");
			}
		}
		if(GUI.Button(new Rect(370, 220, 60, 60), string.Empty, tracks[19])){
			if(PlayerPrefs.HasKey("track19") && PlayerPrefs.GetInt("track19") == 1)
			{
			PlayerPrefs.SetInt("locationIndex", 19);
			Application.LoadLevel("loading");
			}
		}
		
		
		// Back sits at (6, 260), the same spot as the garage's Prev button.
		if(GUI.Button(new Rect(6, 260, 70, 80), string.Empty, buttonBack)){
			Application.LoadLevel("garage");
		}
	}
	
	void AutoResize(float screenWidth, float screenHeight) {	
		// Same scaling as the garage screen: the 480x320 layout is stretched to the real width and
		// height.
		Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	} 
	
	void Update () {
	}
}
