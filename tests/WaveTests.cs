/*
 * Tests two wave shapes made by Scenes.ocean and the MyUtil.FindMid search. They check player
 * height over flat water and at the crest, and where the wave's head or x edge sits after repeated
 * flow steps. They also check how the number of flows in a fixed frame count depends on
 * SystemInfo.systemMemorySize. Each wave test calls flow, which advances one frame and then
 * updates the head flow and then the maximum height, in that order.
 */
using UnityEngine;
using Xunit;

public class WaveTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so the engine reset and the 4096 memory size
	/// apply before every test.
	/// </summary>
	public WaveTests(){
		EngineLoop.clear ();
		SystemInfo.systemMemorySize = 4096;
	}

	private static void flow(WaveShapeSource wave){
		Scenes.frames (1);
		wave.updateWaveHeadFlow (1);
		wave.updateWaveMaxHeight ();
	}

	[Fact]
	public void bsqxStandsUpToACrestAboveFlatWaterAndItsHeadMovesOn(){
		WaveShapeBSQX wave = Scenes.ocean<WaveShapeBSQX> ();
		Assert.Equal (0, wave.getPlayerHeight (-5, 40), 1);
		// Row 60 (z 69), the furthest that the head flows, keeps the full height.
		Assert.Equal (1f, wave.getWaveHeightScale (69));
		Assert.True (wave.getWaveHeightScale (89) < 1f);
		// Frame/30 raises stand-up progress from 1/30 to exactly 1 on frame 30.
		for (int frame = 1; frame <= 30; frame++) {
			Scenes.frames (1);
			wave.updateWaveStandUp (frame / 30f);
		}
		Assert.InRange (wave.getPlayerHeight (-5, 40), 24, 27);
		Assert.Equal (0, wave.getPlayerHeight (100, 40), 1);
		// Past the far end of the ocean, at z 300, the last rows are read: the wave is flat there.
		Assert.Equal (0, wave.getPlayerHeight (-5, 300), 1);
		flow (wave);
		// A single flow puts the head offset at 24; flowsIn150Frames uses that value to count
		// flows.
		Assert.Equal (24, wave.getWaveHeadOffsetDis ());
		Assert.All (wave.UpEdge, column => Assert.InRange (column, 0, 39));
		for (int i = 0; i < 20; i++)
			flow (wave);
		Assert.InRange (wave.getWaveHeadOffsetDis (), 10, 20);
		Assert.Contains (wave.waveDownParticles, p => p.isPlaying);
	}

	/// <summary>
	/// Resets state itself because one test calls it twice.
	/// </summary>
	private static int flowsIn150Frames(int memorySize){
		EngineLoop.clear ();
		SystemInfo.systemMemorySize = memorySize;
		WaveShapeBSQX wave = Scenes.ocean<WaveShapeBSQX> ();
		wave.updateWaveStandUp (1);
		int flows = 0;
		for (int i = 0; i < 150; i++) {
			flow (wave);
			if (wave.getWaveHeadOffsetDis () == 24)
				flows++;
		}
		return flows;
	}

	[Fact]
	public void bsqxFlowsOnceOnACommonPhoneAndAgainAndAgainOtherwise(){
		// With 1024 the offset reads 24 once in 150 steps; with 4096 it reads 24 four times.
		Assert.Equal (1, flowsIn150Frames (1024));
		Assert.Equal (4, flowsIn150Frames (4096));
	}

	[Fact]
	public void fblCrestsAtItsHeightAboveFlatWaterAndItsHeadMovesOn(){
		WaveShapeFBL wave = Scenes.ocean<WaveShapeFBL> ();
		Assert.Equal (24, wave.getPlayerHeight (28, 40), 1);
		Assert.Equal (0, wave.getPlayerHeight (0, 40));
		Assert.Equal (0, wave.getPlayerHeight (28, 300));
		Assert.Equal (wave.getWaveXEdge (270), wave.getWaveXEdge (300), 1);
		float edge = wave.getWaveXEdge (40);
		for (int i = 0; i < 30; i++)
			flow (wave);
		Assert.True (wave.getWaveXEdge (40) > edge + 2);
		Assert.Equal (24, wave.getPlayerHeight (28, 40), 1);
	}

	[Fact]
	public void findMidGivesMinusOneBeforeTheFirstAndTheLastPastTheLast(){
		// The 9 at index 0 and the 0 at index 4 don't decide these results: 8f gives 3, not 4.
		Vector3[] points = { new Vector3 (9, 0, 0), new Vector3 (1, 0, 0), new Vector3 (2, 0, 0), new Vector3 (3, 0, 0), new Vector3 (0, 0, 0) };
		Assert.Equal (-1, MyUtil.FindMid (0.5f, points, 1, 4));
		Assert.Equal (2, MyUtil.FindMid (2.5f, points, 1, 4));
		Assert.Equal (3, MyUtil.FindMid (8f, points, 1, 4));
		Vector2[] heights = { new Vector2 (1, 0), new Vector2 (2, 0), new Vector2 (3, 0) };
		Assert.Equal (1, MyUtil.FindMid (5f, heights, 2));
		Assert.Equal (-1, MyUtil.FindMid (0f, new[] { 1f, 2f }, 2));
		Assert.Equal (0, MyUtil.FindMid (1f, new[] { 1f, 2f }, 2));
	}
}
