// Stand-in for the NGUI user-interface library, which can't be had here: only the members that the
// game's scripts and the host call. Sprites are blank placeholders with no art of their own.
using UnityEngine;

public class UISprite : MonoBehaviour {

	public int width;
	public string spriteName;
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// The art is a blank placeholder with no size of its own, so the width stays as it is.
	/// </summary>
	public void MakePixelPerfect(){
	}
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UICamera : MonoBehaviour {

	public enum ClickNotification {
		None,
		Always,
	}

	public class MouseOrTouch {
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch;

	/// <summary>
	/// For the host: a finger goes down on the object, moves by each drag, and lifts; OnClick
	/// follows unless a handler has set the touch's clickNotification to None.
	/// </summary>
	public static void touch(GameObject go, params Vector2[] drags){
		currentTouch = new MouseOrTouch ();
		go.SendMessage ("OnPress", true);
		foreach (Vector2 delta in drags) {
			go.SendMessage ("OnDrag", delta);
		}
		go.SendMessage ("OnPress", false);
		if (currentTouch.clickNotification != ClickNotification.None)
			go.SendMessage ("OnClick");
		currentTouch = null;
	}
}

public class UIEventListener : MonoBehaviour {

	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>
	/// The object's listener, added the first time it is asked for.
	/// </summary>
	public static UIEventListener GetPressSmall(GameObject go){
		UIEventListener listener = go.GetComponent<UIEventListener> ();
		return listener ?? go.AddComponent<UIEventListener> ();
	}

	void OnClick(){
		if (onClick != null)
			onClick (gameObject);
	}
}

/// <summary>
/// While enabled, tweenFactor runs from 0 to 1 over duration seconds; then the tweener disables
/// itself.
/// </summary>
public class UITweener : MonoBehaviour {

	public int tweenGroup;
	public float duration = 1f;
	public float tweenFactor;

	public void ResetToBeginning(){
		tweenFactor = 0;
	}

	void Update(){
		tweenFactor = Mathf.Clamp01 (tweenFactor + Time.deltaTime / duration);
		if (tweenFactor >= 1)
			enabled = false;
	}
}
