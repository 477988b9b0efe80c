// Stand-in for the app store's billing service, which can't be had here: it takes each purchase
// and answers that it was not paid.
using UnityEngine;

public class Store {

	public static Store Instance = new Store ();

	/// <summary>
	/// Whether the player paid for the product.
	/// </summary>
	public virtual bool purchase(string sku){
		Debug.Log ("store: " + sku + " not paid");
		return false;
	}
}
