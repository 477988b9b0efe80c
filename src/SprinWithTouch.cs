/*
 * Turns target, or this object when target is null, about the parent's Y axis while a touch drags
 * on it. Each horizontal pixel gives -0.5 × speed degrees, so 10 pixels right at speed 1 turn it
 * -5 degrees.
 */
using UnityEngine;

public class SprinWithTouch : MonoBehaviour {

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
		// Clearing the click notification keeps a drag from also firing a click on release.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		isOnDrag = true;
		
		if(target != null){
			target.localRotation = Quaternion.Euler(0, - 0.5f * delta.x * speed, 0) * target.localRotation;
		}else{
			mTrans.localRotation = Quaternion.Euler(0, - 0.5f * delta.x * speed, 0) * mTrans.localRotation;
		}
	}
	
	void OnPress(bool isDown){
		if(isDown){
			isOnDrag = false;
		}else if(!isOnDrag){
		}
	}
}
