/*
 * Applies the same drag rotation as SprinWithTouch but about the parent's Z axis, so 10 pixels
 * right at speed 1 give -5 degrees.
 */
using UnityEngine;

public class SprinWithTouchZ : MonoBehaviour {
	
	public Transform target;
	public float speed = 1f;
	
	private bool isOnDrag;
	
	private Transform mTrans;
	
	// Use this for initialization
	void Start () {
		mTrans = transform;
		
		isOnDrag = false;
	}
	
	void OnDrag(Vector2 delta){
		// Keeps the drag from also counting as a click when the touch is released.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		isOnDrag = true;
		
		if(target != null){
			target.localRotation = Quaternion.Euler(0, 0, - 0.5f * delta.x * speed) * target.localRotation;
		}else{
			mTrans.localRotation = Quaternion.Euler(0, 0, - 0.5f * delta.x * speed) * mTrans.localRotation;
		}
	}
	
	void OnPress(bool isDown){
		if(isDown){
			isOnDrag = false;
		}else if(!isOnDrag){
		}
	}
}
