/// <summary>
/// The player's settings and progress, as statics.
/// </summary>
public class Settings {

	public static int curUsingBoardIndex;
	public static int curUsingPlayerIndex;

	/// <summary>
	/// Purchases credit the pack without the store. Only for testing, never in a shipped build.
	/// </summary>
	public static bool isTestModel = false;

	public static int coinCnt;
	public static int dollarCnt;

	/// <summary>
	/// The roles and boards the player owns, by id. The first of each comes with the game.
	/// </summary>
	public static bool[] isPlayerBought = { true, false, false };
	public static bool[] isBoardBought = { true, false, false };

	/// <summary>
	/// One slot for each daily special button: the offer it shows and whether it was bought.
	/// </summary>
	public static int[] curDailyShopIndex = { 0, 1, 2 };
	public static bool[] isDailyShopBought = new bool[3];

	/// <summary>
	/// Returns false and changes nothing when the balance can't cover a negative amount.
	/// </summary>
	public static bool addCoinCnt(int cnt){
		if (coinCnt + cnt < 0)
			return false;
		coinCnt += cnt;
		return true;
	}

	public static bool addDollarCnt(int cnt){
		if (dollarCnt + cnt < 0)
			return false;
		dollarCnt += cnt;
		return true;
	}

	/// <summary>
	/// Grants the role, or returns false when it is owned already.
	/// </summary>
	public static bool PlayerBuy(int id){
		if (isPlayerBought [id])
			return false;
		isPlayerBought [id] = true;
		return true;
	}

	public static bool BoardBuy(int id){
		if (isBoardBought [id])
			return false;
		isBoardBought [id] = true;
		return true;
	}
}
