/*
 * Holds an inspector-set array of checkpoint GameObjects; Start and Update are empty.
 */
using UnityEngine;

public class checkPointScript : MonoBehaviour {
	
	public GameObject[] checkPoints;
		
	void  Start ()
	{
		
	}
	
	void  Update ()
	{
		
	}
	
	
}
