using UnityEngine;

public class destroySkidmark : MonoBehaviour {
	public float lifeTime = 1;
	private float startTime;
    // Use this for initialization
    void Start() {
		// remember when this object intialized
		startTime = Time.time;
    }
    
    // Update is called once per frame
    void FixedUpdate() {
    	// The mark is removed on the first physics step after lifeTime seconds have passed since
    	// Start.
    	if (Time.time > startTime + lifeTime)
    		Destroy(gameObject);
    }
}
