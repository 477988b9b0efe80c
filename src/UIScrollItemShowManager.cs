using UnityEngine;

public class UIScrollItemShowManager : MonoBehaviour {
	
	public Transform scrollViewPos;
	public Transform gridPos;
	public UISprite sprite;

	private float offset;
	private float lenth = 80f;

	public float darkColor = 0.4117647f;
	public float minScale = 0.8f;

	private Transform parentScale;

	private Transform m_Transform;

	private bool isShowing;

	// Use this for initialization
	void Start () {
		m_Transform = transform;
		// Scale goes on the sprite's parent, so the sprite itself keeps its pixel-perfect size.
		parentScale = sprite.transform.parent;
		if (gridPos == null) {
			gridPos = transform.parent;
		}
		if (scrollViewPos == null)
			scrollViewPos = gridPos.parent;

		offset = gridPos.localPosition.x + m_Transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		updateSpriteState ();
	}

	public void setIsBoughtState(bool isBought){
		if (isBought) {
			sprite.color = Color.white;
		} else {
			sprite.color = Color.gray;
		}
	}

	public void setSpriteKind(string name){
		sprite.spriteName = name;
		sprite.MakePixelPerfect ();
	}

	private void updateSpriteState(){
		offset = gridPos.localPosition.x + m_Transform.localPosition.x;
		// Distance of the item from the scroll view's centre, as a fraction of 80 units, clamped
		// to 0..1.
		float alpha = Mathf.Clamp01( Mathf.Abs(scrollViewPos.localPosition.x+offset)/lenth );
		// Counts as shown within 40 units of the centre.
		if (alpha < 0.5f) {
			isShowing = true;
		} else {
			isShowing = false;
		}
		// Linear fade and shrink. At alpha 0.5, the sprite alpha is about 0.706 and the scale 0.9.
		// At full distance the dark, smallest end values are set once and then left as they are.
		if (alpha <= 1 - ValvoVex.Eps || sprite.alpha > darkColor) {
			sprite.alpha=(1-alpha)*(1-darkColor)+darkColor;
			parentScale.localScale = Vector3.one*((1-minScale)*(1-alpha)+minScale);
		}
	}

	public bool IsShowing(){
		return isShowing;
	}
}
