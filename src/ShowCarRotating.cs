using UnityEngine;

public class ShowCarRotating : MonoBehaviour {

	private Transform target;

	// Use this for initialization
	void Start () {
		target = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// This RotateAround overload takes radians, so 1/6 rad per second is one full turn about
		// every 38 s.
		target.RotateAround (transform.forward, Time.deltaTime/6f);
	}
}
