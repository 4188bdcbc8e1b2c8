/*
 * Plays a random clip from sounds at this object's position on entering any trigger not tagged
 * checkpoint, Start or Finish, and labels the screen with name.
 */
using UnityEngine;

public class crashSounds : MonoBehaviour {
	public AudioClip[] sounds;
	public Collider collider;
	public Collision coll;
	public string name;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider col){
		if(col.tag != "checkpoint" && col.tag != "Start" && col.tag != "Finish"){
			AudioSource.PlayClipAtPoint(sounds[Random.Range(0, sounds.Length)], transform.position);
		}
	}
	
	void OnGUI(){
		GUI.Label(new Rect(235, 155, 200, 200), name);
	}
}
