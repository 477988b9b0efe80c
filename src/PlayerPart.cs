using UnityEngine;

/// <summary>
/// The parts of a role's body that others hang things on.
/// </summary>
public class PlayerPart : MonoBehaviour {

	/// <summary>
	/// Where the role's board is mounted.
	/// </summary>
	public Transform boardParent;
}
