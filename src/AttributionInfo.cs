/// <summary>
/// The stats of every board at each upgrade level and of every role (player), as the game ships
/// them. The last board at its top level and the last role are the best in every stat.
/// </summary>
public class AttributionInfo {

	/// <summary>
	/// Three boards with levels 0 to 2. Each entry is control, jump height, coin and score in
	/// constructor order; board 2 at level 2 is 12, 12, 9, 10.
	/// </summary>
	public static BoardData[] boardData = {
		new BoardData (new BoardAttribution (3, 2, 1, 1), new BoardAttribution (4, 3, 2, 2), new BoardAttribution (5, 4, 3, 3)),
		new BoardData (new BoardAttribution (6, 5, 3, 4), new BoardAttribution (8, 6, 4, 5), new BoardAttribution (9, 8, 5, 6)),
		new BoardData (new BoardAttribution (9, 8, 6, 6), new BoardAttribution (11, 10, 7, 8), new BoardAttribution (12, 12, 9, 10)),
	};

	public static PlayerAttribution[] playerAttribution = {
		new PlayerAttribution (2, 2, 1, 1),
		new PlayerAttribution (4, 3, 3, 2),
		new PlayerAttribution (6, 5, 4, 5),
	};

	/// <summary>
	/// Arguments are price kind, price, gift kind and id, so offer 0 costs 200 gold for role 2.
	/// </summary>
	public static DailyShop[] dailyShop = {
		new DailyShop (GiftKind.gold, 200, GiftKind.role, 2),
		new DailyShop (GiftKind.gold, 500, GiftKind.dollar, 50),
		new DailyShop (GiftKind.dollar, 30, GiftKind.board, 2),
	};

	/// <summary>
	/// Static initializers run in text order, so these must stay below boardData and
	/// playerAttribution. Above them they would read null, and the type would fail to initialize.
	/// </summary>
	public static BoardAttribution maxBoardAttribution = boardData [boardData.Length - 1].getBoardInfo (2);
	public static PlayerAttribution maxPlayerAttribution = playerAttribution [playerAttribution.Length - 1];
}

public class BoardData {

	private BoardAttribution[] levels;

	public BoardData(params BoardAttribution[] levels){
		this.levels = levels;
	}

	/// <summary>
	/// The level indexes the array directly; outside 0 to 2 for these boards it throws
	/// IndexOutOfRangeException.
	/// </summary>
	public BoardAttribution getBoardInfo(int level){
		return levels [level];
	}
}

public class BoardAttribution {
	public int contrlFactor;
	public int jumpHeight;
	public int coinAddtion;
	public int scoreAddtion;

	public BoardAttribution(int contrlFactor, int jumpHeight, int coinAddtion, int scoreAddtion){
		this.contrlFactor = contrlFactor;
		this.jumpHeight = jumpHeight;
		this.coinAddtion = coinAddtion;
		this.scoreAddtion = scoreAddtion;
	}
}

public class PlayerAttribution {
	public int contrlFactor;
	public int jumpHeight;
	public int coinAddtion;
	public int scoreAddtion;

	public PlayerAttribution(int contrlFactor, int jumpHeight, int coinAddtion, int scoreAddtion){
		this.contrlFactor = contrlFactor;
		this.jumpHeight = jumpHeight;
		this.coinAddtion = coinAddtion;
		this.scoreAddtion = scoreAddtion;
	}
}
