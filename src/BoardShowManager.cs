/*
 * Turns a board's stats at a given level into bar fractions for two UIProcessManager panels.
 * boardData shows the board alone against the best board, and allData shows the current player
 * with and without the board against the best board plus the best player. Each public method reads
 * AttributionInfo fresh, fills boardData, then passes both attribution records to a private helper
 * for allData. Yellow methods pair with yellow and green with green.
 */
using UnityEngine;

public class BoardShowManager : MonoBehaviour {

	/// <summary>
	/// Panel holding only the board's four bars, in the order control, jump, coin, score.
	/// </summary>
	public UIProcessManager boardData;
	/// <summary>
	/// Panel comparing player-only and player-plus-board totals.
	/// </summary>
	public UIProcessManager allData;

	/// <summary>
	/// Sets the yellow bars at once. Each fraction is the level's value over the max board value.
	/// For example, jumpHeight 4 against a max of 8 gives 0.5, which the panel turns into a width
	/// of 81 when maxLenth is 162.
	/// </summary>
	public void flushBoardInfo(int id, int level){
		BoardAttribution maxBoardInfo = AttributionInfo.maxBoardAttribution;
		BoardAttribution boardInfo = AttributionInfo.boardData[id].getBoardInfo(level);

		boardData.flushYellowBar(
			(float)boardInfo.contrlFactor/(float)maxBoardInfo.contrlFactor,
			(float)boardInfo.jumpHeight/(float)maxBoardInfo.jumpHeight,
			(float)boardInfo.coinAddtion/(float)maxBoardInfo.coinAddtion,
			(float)boardInfo.scoreAddtion/(float)maxBoardInfo.scoreAddtion
		);

		flushAllData(maxBoardInfo, boardInfo);
	}

	/// <summary>
	/// Uses the same fractions as flushBoardInfo but on the green bars. In allData only the green
	/// combined bars change, and its blue and yellow bars keep what they showed.
	/// </summary>
	public void flushGreenInfo(int id, int level){
		BoardAttribution maxBoardInfo = AttributionInfo.maxBoardAttribution;
		BoardAttribution boardInfo = AttributionInfo.boardData[id].getBoardInfo(level);
		
		boardData.flushGreenBar(
			(float)boardInfo.contrlFactor/(float)maxBoardInfo.contrlFactor,
			(float)boardInfo.jumpHeight/(float)maxBoardInfo.jumpHeight,
			(float)boardInfo.coinAddtion/(float)maxBoardInfo.coinAddtion,
			(float)boardInfo.scoreAddtion/(float)maxBoardInfo.scoreAddtion
			);
		
		flushGreenAllData(maxBoardInfo, boardInfo);
	}

	/// <summary>
	/// Animates the yellow bars to the new fractions over 0.2 seconds instead of setting them. If
	/// the panel is already animating, addYellowBarRiseAction returns false and the board bars stay
	/// put, while allData is still refreshed at once.
	/// </summary>
	public void addBoardInfoAddAction(int id, int level){
		BoardAttribution maxBoardInfo = AttributionInfo.maxBoardAttribution;
		BoardAttribution boardInfo = AttributionInfo.boardData[id].getBoardInfo(level);

		float p1 = (float)boardInfo.contrlFactor/(float)maxBoardInfo.contrlFactor;
		float p2 = (float)boardInfo.jumpHeight/(float)maxBoardInfo.jumpHeight;
		float p3 = (float)boardInfo.coinAddtion/(float)maxBoardInfo.coinAddtion;
		float p4 = (float)boardInfo.scoreAddtion/(float)maxBoardInfo.scoreAddtion;

		boardData.addYellowBarRiseAction(p1, p2, p3, p4, 0.2f);

		flushAllData(maxBoardInfo, boardInfo);
	}

	/// <summary>
	/// The denominator is the max board value plus the max player value, so a maxed player on a
	/// maxed board fills the bar. For example, with player control 3, board 2 and both maxima 5,
	/// blue is 3/10 = 0.3 and yellow is 5/10 = 0.5.
	/// </summary>
	private void flushAllData(BoardAttribution maxBoardInfo, BoardAttribution boardInfo){
		PlayerAttribution maxPlayerInfo = AttributionInfo.maxPlayerAttribution;
		PlayerAttribution curPlayerInfo = AttributionInfo.playerAttribution[Settings.curUsingPlayerIndex];

		float tp1 = (float)curPlayerInfo.contrlFactor/((float)maxBoardInfo.contrlFactor+(float)maxPlayerInfo.contrlFactor);
		float tp2 = (float)curPlayerInfo.jumpHeight/((float)maxBoardInfo.jumpHeight+(float)maxPlayerInfo.jumpHeight);
		float tp3 = (float)curPlayerInfo.coinAddtion/((float)maxBoardInfo.coinAddtion+(float)maxPlayerInfo.coinAddtion);
		float tp4 = (float)curPlayerInfo.scoreAddtion/((float)maxBoardInfo.scoreAddtion+(float)maxPlayerInfo.scoreAddtion);
		
		// The argument order is control, jump, coin, score, the same as boardData.
		allData.flushBlueBar(tp1, tp2, tp3, tp4);

		// The same variables are reused for the player-plus-board fractions.
		tp1 = ((float)curPlayerInfo.contrlFactor+(float)boardInfo.contrlFactor)/((float)maxBoardInfo.contrlFactor+(float)maxPlayerInfo.contrlFactor);
		tp2 = ((float)curPlayerInfo.jumpHeight+(float)boardInfo.jumpHeight)/((float)maxBoardInfo.jumpHeight+(float)maxPlayerInfo.jumpHeight);
		tp3 = ((float)curPlayerInfo.coinAddtion+(float)boardInfo.coinAddtion)/((float)maxBoardInfo.coinAddtion+(float)maxPlayerInfo.coinAddtion);
		tp4 = ((float)curPlayerInfo.scoreAddtion+(float)boardInfo.scoreAddtion)/((float)maxBoardInfo.scoreAddtion+(float)maxPlayerInfo.scoreAddtion);
		
		allData.flushYellowBar(tp1, tp2, tp3, tp4);
	}

	/// <summary>
	/// Only the combined fraction is computed, and the player-only blue bar is left as it was.
	/// </summary>
	private void flushGreenAllData(BoardAttribution maxBoardInfo, BoardAttribution boardInfo){
		PlayerAttribution maxPlayerInfo = AttributionInfo.maxPlayerAttribution;
		PlayerAttribution curPlayerInfo = AttributionInfo.playerAttribution[Settings.curUsingPlayerIndex];

		float tp1 = ((float)curPlayerInfo.contrlFactor+(float)boardInfo.contrlFactor)/((float)maxBoardInfo.contrlFactor+(float)maxPlayerInfo.contrlFactor);
		float tp2 = ((float)curPlayerInfo.jumpHeight+(float)boardInfo.jumpHeight)/((float)maxBoardInfo.jumpHeight+(float)maxPlayerInfo.jumpHeight);
		float tp3 = ((float)curPlayerInfo.coinAddtion+(float)boardInfo.coinAddtion)/((float)maxBoardInfo.coinAddtion+(float)maxPlayerInfo.coinAddtion);
		float tp4 = ((float)curPlayerInfo.scoreAddtion+(float)boardInfo.scoreAddtion)/((float)maxBoardInfo.scoreAddtion+(float)maxPlayerInfo.scoreAddtion);
		
		allData.flushGreenBar(tp1, tp2, tp3, tp4);
	}
}
