/*
 * Builds a display copy of a character holding a board and plays one of its actions on demand.
 * setRole must run first because it stores the Animation, then initActionShow picks the clip and
 * holds it near its start. playOnce lets the clip run, and updatePlayingAnimation, called each
 * frame, reports when one pass has ended and rewinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Role3DActionManager : MonoBehaviour {

	public Transform roleParent;
	public List<GameObject> roles;
	private Animation PlayerAnimation;
	private string actionName;

	private bool isPlay;
	private bool isPause;
	private float baseSpeed = 1f;

	private float preNormalTime = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The role prefab goes under roleParent, or under this object when none is set. The board copy
	/// and only its direct children move to the "ActionShow" layer, then the board is attached to
	/// boardParent of the role's first child.
	/// </summary>
	public void setRole(int playerIndex, GameObject _board){
		Transform playRole = ((GameObject)Instantiate(roles[playerIndex])).transform;
		if (roleParent == null) {
			roleParent = transform;
		}
		playRole.parent = roleParent;
		playRole.localPosition = Vector3.zero;
		playRole.localEulerAngles = Vector3.zero;

		Transform board = ((GameObject)Instantiate(_board)).transform;
		int actionLayer = LayerMask.NameToLayer("ActionShow");
		board.gameObject.layer = actionLayer;
		for(int i=0, len=board.childCount; i<len; i++){
			board.GetChild(i).gameObject.layer = actionLayer;
		}

		PlayerPart parts = playRole.GetChild (0).GetComponent<PlayerPart> ();
		board.parent = parts.boardParent;
		board.localPosition = Vector3.zero;
		board.localEulerAngles = Vector3.zero;

		PlayerAnimation = playRole.GetComponent<Animation> ();
	}

	public void initActionShow(ActionKind actionKind){
		actionName = ABCtrlUtil.ActionNames [(int)actionKind];
		initActionShow ();
	}

	private void initActionShow(){
		PlayerAnimation.Play (actionName);
		PlayerAnimation [actionName].time = 0f;
		isPlay = false;
		isPause = false;
		PlayerAnimation [actionName].speed = 1f;
	}

	public void playOnce(){
		if (isPlay) {
			return;
		}
		isPlay = true;
		PlayerAnimation.Play (actionName);
	}

	/// <summary>
	/// While idle, the clip advances to 1% and its speed is then set to 0 to hold that pose. While
	/// playing, a pass ends at 99%, or when normalizedTime drops below the last frame's value (for
	/// example 0.97 then 0.02 on a wrap); the clip then rewinds and the method returns true.
	/// preNormalTime is -1 while idle, so the first playing frame never counts as a drop.
	/// </summary>
	public bool updatePlayingAnimation(){
		if (!isPlay) {
			if(!isPause && PlayerAnimation [actionName].normalizedTime>=0.01f){
				isPause = true;
				PlayerAnimation [actionName].speed = 0f;
			}
			else if(!isPause)
				PlayerAnimation [actionName].speed = 1f;
			preNormalTime = -1;
		} else {
			PlayerAnimation [actionName].speed = 1f;

			float curNormalTime = PlayerAnimation [actionName].normalizedTime;
			if (PlayerAnimation [actionName].normalizedTime >= 0.99f || preNormalTime>curNormalTime) {
				initActionShow ();
				return true;
			}
			preNormalTime = curNormalTime;
			
		}
		return false;
	}
}
