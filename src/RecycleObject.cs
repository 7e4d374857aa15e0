using UnityEngine;

public class RecycleObject : MonoBehaviour {
	public float recycleTime = 2.0f;

	// Use this for initialization
	void OnEnable () {
		// Recycling is scheduled on every enable, so a pooled object reused after a recycle is
		// recycled again.
		Invoke ("Recycle", recycleTime);
	}
	
	void Recycle(){
		gameObject.Recycle ();
	}
}
