/// <summary>
/// The packs sold through the app store: dollar packs from entry 0, gold packs from entry 6.
/// </summary>
public class Platform {

	public static int[] coinCount = { 10, 25, 60, 130, 280, 600, 1000, 2500, 6000, 13000, 28000, 60000 };
	public static string[] coinSkus = {
		"dollar_pack_1", "dollar_pack_2", "dollar_pack_3", "dollar_pack_4", "dollar_pack_5", "dollar_pack_6",
		"gold_pack_1", "gold_pack_2", "gold_pack_3", "gold_pack_4", "gold_pack_5", "gold_pack_6",
	};

	/// <summary>
	/// Hands the purchase to the store, and credits the pack only when the store says it is paid.
	/// </summary>
	public static void Billing(string sku){
		if (!Store.Instance.purchase (sku))
			return;
		int index = System.Array.IndexOf (coinSkus, sku);
		if (index < 6)
			Settings.addDollarCnt (coinCount [index]);
		else
			Settings.addCoinCnt (coinCount [index]);
	}
}
