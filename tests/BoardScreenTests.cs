/*
 * Checks the board screen's stat bars by comparing their sprite widths with fixed numbers. Each
 * test empties the engine loop, chooses player 1, builds the screen and steps it one frame. It
 * then calls a flush or add method and reads both the board's bars and the player's bars.
 */
using UnityEngine;
using Xunit;

public class BoardScreenTests {

	private BoardShowManager screen;

	public BoardScreenTests(){
		EngineLoop.clear ();
		Settings.curUsingPlayerIndex = 1;
		screen = Scenes.boardScreen ();
		Scenes.frames (1);
	}

	[Fact]
	public void flushBoardInfoShowsTheBoardAgainstTheBestAndThePlayerWithAndWithoutIt(){
		screen.flushBoardInfo (0, 0);
		Assert.Equal (new[] { 40, 27, 18, 16 }, UITests.widths (screen.boardData.yellowBar));
		Assert.Equal (new[] { 36, 28, 37, 21 }, UITests.widths (screen.allData.blueBar));
		Assert.Equal (new[] { 63, 47, 49, 32 }, UITests.widths (screen.allData.yellowBar));
	}

	[Fact]
	public void flushGreenInfoShowsTheBoardAndThePlayerWithItInGreen(){
		screen.flushGreenInfo (0, 0);
		Assert.Equal (new[] { 40, 27, 18, 16 }, UITests.widths (screen.boardData.greenBar));
		Assert.Equal (new[] { 63, 47, 49, 32 }, UITests.widths (screen.allData.greenBar));
		Assert.Equal (new[] { 0, 0, 0, 0 }, UITests.widths (screen.allData.blueBar));
	}

	[Fact]
	public void addBoardInfoAddActionRaisesTheBoardBarsAndSetsThePlayerBarsAtOnce(){
		screen.flushBoardInfo (0, 0);
		// The player's bars take their new widths at once, while the board's bars keep the old
		// ones until eight more frames have run their rise.
		screen.addBoardInfoAddAction (0, 2);
		Assert.Equal (new[] { 81, 66, 74, 54 }, UITests.widths (screen.allData.yellowBar));
		Assert.Equal (new[] { 40, 27, 18, 16 }, UITests.widths (screen.boardData.yellowBar));
		Scenes.frames (8);
		Assert.Equal (new[] { 67, 54, 54, 48 }, UITests.widths (screen.boardData.yellowBar));
	}

	[Fact]
	public void addBoardInfoAddActionWhileRisingDropsTheRiseButStillSetsThePlayerBars(){
		screen.addBoardInfoAddAction (0, 0);
		// This call comes while the first rise still runs. The player bars are still set, but
		// after eight frames the board bars show the first call's widths, not board 2's.
		screen.addBoardInfoAddAction (2, 2);
		Assert.Equal (new[] { 144, 142, 149, 129 }, UITests.widths (screen.allData.yellowBar));
		Scenes.frames (8);
		Assert.Equal (new[] { 40, 27, 18, 16 }, UITests.widths (screen.boardData.yellowBar));
	}

	[Fact]
	public void maxedRoleOnTheBestBoardFillsThePlayerBars(){
		Settings.curUsingPlayerIndex = 2;
		screen.flushBoardInfo (2, 2);
		// 162 is the width of a full bar, as UITests shows with a fraction of 1.
		Assert.Equal (new[] { 162, 162, 162, 162 }, UITests.widths (screen.boardData.yellowBar));
		Assert.Equal (new[] { 162, 162, 162, 162 }, UITests.widths (screen.allData.yellowBar));
	}
}
