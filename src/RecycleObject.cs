using UnityEngine;

public class RecycleObject : MonoBehaviour {
	public float recycleTime = 2.0f;

	// Use this for initialization
	void Start () {
		// Recycling is scheduled once in Start; if a pooled object is reused without Start running
		// again, it is not rescheduled.
		Invoke ("Recycle", recycleTime);
	}
	
	void Recycle(){
		gameObject.Recycle ();
	}
}
