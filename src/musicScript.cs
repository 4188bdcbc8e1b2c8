using UnityEngine;

/// <summary>
/// Plays random clips from musicClips back to back on this object's AudioSource.
/// </summary>
public class musicScript: MonoBehaviour
{
	public AudioClip[] musicClips;
	public AudioSource  musicPlaying;
	
	void  Start ()
	{
		//Random track for race mode start;
		GetComponent<AudioSource>().clip = musicClips[Random.Range(0,musicClips.Length)];
		GetComponent<AudioSource>().Play();
	}
	
	void  Update ()
	{
		//If the track is end play random track again;
		if (!GetComponent<AudioSource>().isPlaying){

			GetComponent<AudioSource>().clip = musicClips[Random.Range(0,musicClips.Length)];
			GetComponent<AudioSource>().Play(); 
		}
	}
}
