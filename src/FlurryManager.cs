/// <summary>
/// Sends the game's analytics events to Flurry.
/// </summary>
public class FlurryManager {

	public static void SaleChest(int index){
		FlurryAgent.logEvent ("SaleChest", index.ToString ());
	}
}
