/*
 * Replays the UITweener components tagged with a tween group on a shop group or on its three
 * parts. Show actions move the group to the origin and replay group 1 (left) or group 0 (right) on
 * the three parts. Hide actions replay the same group numbers on the group's own tweeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopPartActionManager : MonoBehaviour {

	public List<Transform> parts;

	private UITweener[] groupAction;

	private UITweener[] LParts;
	private UITweener[] MParts;
	private UITweener[] RParts;

	private Transform m_transform;

	// Use this for initialization
	void Awake () {
		m_transform = transform;

		groupAction = m_transform.GetComponents<UITweener> ();
		// parts must hold at least three transforms.
		LParts = parts [0].GetComponents<UITweener> ();
		MParts = parts [1].GetComponents<UITweener> ();
		RParts = parts [2].GetComponents<UITweener> ();
	}

	/// <summary>
	/// Only tweeners whose tweenGroup matches restart from their beginning; the others keep their
	/// state.
	/// </summary>
	private void addAction(UITweener[] actions, int groupIndex){
		for (int j=0, len1=actions.Length; j<len1; j++) {
			if(actions[j].tweenGroup == groupIndex){
				actions[j].ResetToBeginning();
				actions[j].enabled = true;
			}
		}
	}

	public void addLeftShowAction(){

		m_transform.localPosition = Vector3.zero;
		addAction (LParts, 1);
		addAction (MParts, 1);
		addAction (RParts, 1);
	}

	public void addRightShowAction(){
		m_transform.localPosition = Vector3.zero;
		addAction (LParts, 0);
		addAction (MParts, 0);
		addAction (RParts, 0);
	}

	public void addRightHideAction(){
		addAction (groupAction, 0);
	}

	public void addLeftHideAction(){
		addAction (groupAction, 1);
	}
}
