using UnityEngine;

public class UIRotationTweener : MonoBehaviour {
	
	private Transform m_transform;

	private float curTime;
	public float DeltaTime = 4f;
	public float aimRotation = 360f;
	public Vector3 dir = new Vector3(0,0,1);

	// Use this for initialization
	void Start () {
		m_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Subtracting instead of zeroing keeps the leftover time, so the loop doesn't drift.
		curTime += Time.deltaTime;
		if (curTime >= DeltaTime) {
			curTime-=DeltaTime;
		}
		// Angle is dir × (elapsed fraction) × aimRotation. With the defaults, it turns 90° about Z
		// at 1 s and makes one full turn every 4 s.
		m_transform.localRotation = Quaternion.Euler (dir * curTime / DeltaTime * aimRotation);
	}
}
