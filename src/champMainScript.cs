/*
 * Runs the championship menu: Start sizes a full-screen background and three buttons, and each
 * frame Update reads touches and either loads another scene or opens or closes a confirm dialog.
 * The isDialogBox flag holds the shared state. New Championship sets it, No clears it, and Yes
 * clears it, resets the saved score, race progress and division, then loads selectDivision. While
 * the flag is set, Continue and Back ignore touches. After the touch loop the flag sets the dialog
 * layout: when open, Yes, No and the splash get a size, and when closed they collapse to zero.
 */
using UnityEngine;

public class champMainScript : MonoBehaviour
{
	public GUITexture newChampionship;
	public GUITexture continueChamp;
	public GUITexture buttonPrev;
	public GUITexture mainTexture;
	public GUITexture buttonNo;
	public GUITexture buttonYes;
	public GUITexture newChampSplash;
	public bool isDialogBox;
	
	void  Start ()
	{
		var newPosition = mainTexture.transform.position;
		newPosition.z = -8.0f; 
		mainTexture.transform.position = newPosition;
		
		mainTexture.pixelInset = new Rect (-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		newChampionship.pixelInset = new Rect (-Screen.width /2.8f, 0, Screen.width/3, Screen.height/8);
		continueChamp.pixelInset = new Rect (-Screen.width /2.8f, -Screen.height/6, Screen.width/3, Screen.height/8);
		buttonPrev.pixelInset = new Rect (-Screen.width / 2.1f, -Screen.height / 2.1f, Screen.width / 5, Screen.height / 10);
		
		// The splash and both dialog buttons reuse the background's x and y. The splash is at z 2
		// and the buttons at z 3, so the buttons draw over the splash. All three start with zero
		// size, so nothing of the dialog shows until it opens.
		newPosition.z = 2.0f;
		newChampSplash.transform.position = newPosition;
		newChampSplash.pixelInset = new Rect (0, 0, 0, 0);
		
		newPosition.z = 3.0f;
		buttonYes.transform.position = newPosition;
		buttonYes.pixelInset = new Rect (0, 0, 0, 0);
		
		buttonNo.transform.position = newPosition;
		buttonNo.pixelInset = new Rect (0, 0, 0, 0);
		
		
		
	}
	
	void  Update ()
	{
		for (var i = 0; i < Input.touchCount; i++) {
			
			Touch touch = Input.touches [i];	
			
			if (touch.phase == TouchPhase.Began && newChampionship.HitTest (touch.position)) {
				isDialogBox = true;
			}
			
			if (touch.phase == TouchPhase.Began && continueChamp.HitTest (touch.position) && !isDialogBox) {
				Application.LoadLevel ("garage");
			}
			
			if (touch.phase == TouchPhase.Began && buttonPrev.HitTest (touch.position) && !isDialogBox) {
				Application.LoadLevel ("mainMenu");
			}
			
			if (touch.phase == TouchPhase.Began && buttonYes.HitTest (touch.position)) {
				isDialogBox = false;
				PlayerPrefs.SetInt ("playerScore", 0);
				PlayerPrefs.SetInt ("playerRaceProgress", 0);
				PlayerPrefs.SetString ("division", "c");
				Application.LoadLevel ("selectDivision");
			}
			
			if (touch.phase == TouchPhase.Began && buttonNo.HitTest (touch.position)) {
				isDialogBox = false;
			}
			
			
			
			
		}
		
		if (isDialogBox) {
			
			buttonYes.pixelInset = new Rect (-Screen.width/4, -Screen.height/4 , Screen.width /8 , Screen.height/8);
			buttonNo.pixelInset = new Rect (Screen.width/4 - Screen.width/8, -Screen.height/4 , Screen.width /8 , Screen.height/8);
			
			newChampSplash.pixelInset = new Rect (-Screen.width/3, -Screen.height/3 , Screen.width/1.5f , Screen.height/1.5f);
			
		} else {
			buttonYes.pixelInset = new Rect (0, 0, 0, 0);
			buttonNo.pixelInset = new Rect (0, 0, 0, 0);
			newChampSplash.pixelInset = new Rect (0, 0, 0, 0);
		
		}
		
	}
}
