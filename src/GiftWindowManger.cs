using UnityEngine;

/// <summary>
/// The window that shows what the player was granted.
/// </summary>
public class GiftWindowManger : MonoBehaviour {

	public UILabel giftLabel;

	public void addShowAction(GiftKind giftKind, int id){
		transform.localPosition = Vector3.zero;
		giftLabel.text = giftKind.ToString ().ToUpper () + " " + id;
	}
}
