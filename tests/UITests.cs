/*
 * Checks the smaller UI parts one at a time: the stat bars, the rotation tweener and spinning car,
 * drag-to-turn, scroll items and shop pages. Each test empties the engine loop first. The assembly
 * turns off xUnit's parallel running, since the loop, Settings and other state these tests touch
 * are static and shared. The widths and running helpers read a bar's sprite widths and a part's
 * tweeners in component order, and the other test classes use them too.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class UITests {

	public UITests(){
		EngineLoop.clear ();
	}

	internal static int[] widths(List<UISprite> bar){
		return bar.ConvertAll (s => s.width).ToArray ();
	}

	[Fact]
	public void flushSetsNameAndFourBarsOfEachColour(){
		UIProcessManager bars = Scenes.statBars ("Bars");
		Scenes.frames (1);
		bars.flushName ("Kai");
		bars.flushBlueBar (0.25f, 0.5f, 0.75f, 1f);
		bars.flushYellowBar (1f, 0.75f, 0.5f, 0.25f);
		bars.flushGreenBar (0.5f, 0.5f, 0.5f, 0.5f);
		Assert.Equal ("NAME Kai", bars.nameLabel.text);
		// A full bar is 162 wide and the fraction part is dropped: 0.25 gives 40 of 40.5, and 0.75
		// gives 121 of 121.5.
		Assert.Equal (new[] { 40, 81, 121, 162 }, widths (bars.blueBar));
		Assert.Equal (new[] { 162, 121, 81, 40 }, widths (bars.yellowBar));
		Assert.Equal (new[] { 81, 81, 81, 81 }, widths (bars.greenBar));
	}

	[Fact]
	public void riseMovesEachColourToItsWidthsOverItsTime(){
		UIProcessManager bars = Scenes.statBars ("Bars");
		Scenes.frames (1);
		// A rise over 0.2 is expected halfway after three frames (81 of 162) and finished by the
		// seventh.
		Assert.True (bars.addBlueBarRiseAction (1, 0.5f, 0, 0.25f, 0.2f));
		Scenes.frames (3);
		Assert.True (bars.isActing ());
		Assert.Equal (new[] { 81, 40, 0, 20 }, widths (bars.blueBar));
		Scenes.frames (4);
		Assert.False (bars.isActing ());
		Assert.Equal (new[] { 162, 81, 0, 40 }, widths (bars.blueBar));
		Assert.True (bars.addYellowBarRiseAction (1, 1, 1, 1, 0.1f));
		Scenes.frames (4);
		// This is accepted because the 0.1 yellow rise has ended within four frames.
		Assert.True (bars.addGreenBarRiseAction (0.5f, 0.5f, 0.5f, 0.5f, 0.1f));
		Scenes.frames (4);
		Assert.Equal (new[] { 162, 162, 162, 162 }, widths (bars.yellowBar));
		Assert.Equal (new[] { 81, 81, 81, 81 }, widths (bars.greenBar));
	}

	[Fact]
	public void riseIsRefusedWhileAnotherRunsAndCanShrinkABar(){
		UIProcessManager bars = Scenes.statBars ("Bars");
		Scenes.frames (1);
		bars.flushGreenBar (1, 1, 1, 1);
		Assert.True (bars.addGreenBarRiseAction (0.5f, 0.25f, 0, 1, 0.2f));
		// This is refused while the green rise runs, so the yellow bar stays at 0. The green rise
		// can also shrink a bar, here from 162 to 81, 40 and 0.
		Assert.False (bars.addYellowBarRiseAction (1, 1, 1, 1, 0.2f));
		Scenes.frames (8);
		Assert.Equal (new[] { 81, 40, 0, 162 }, widths (bars.greenBar));
		Assert.Equal (new[] { 0, 0, 0, 0 }, widths (bars.yellowBar));
	}

	[Fact]
	public void rotationTweenerAndShowCarTurnFrameByFrame(){
		UIRotationTweener tweener = Scenes.add<UIRotationTweener> ("Loading");
		ShowCarRotating car = Scenes.add<ShowCarRotating> ("Car");
		Scenes.frames (30);
		// The last argument is the number of decimal places compared. After 120 more frames the
		// tweener is expected to read 90 again.
		Assert.Equal (90, tweener.transform.localEulerAngles.z, 1);
		Assert.Equal (1f / 6f * Mathf.Rad2Deg, car.transform.localEulerAngles.z, 1);
		Scenes.frames (120);
		Assert.Equal (90, tweener.transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void dragTurnsTheTargetOrItselfAboutYOrZWithoutAClick(){
		SprinWithTouch spin = Scenes.add<SprinWithTouch> ("Panel");
		spin.target = new GameObject ("Role").transform;
		SprinWithTouch self = Scenes.add<SprinWithTouch> ("Board");
		SprinWithTouchZ spinZ = Scenes.add<SprinWithTouchZ> ("Wheel");
		bool clicked = false;
		UIEventListener.GetPressSmall (spin.gameObject).onClick += go => clicked = true;
		Scenes.frames (1);
		UICamera.touch (spin.gameObject, new Vector2 (100, 0));
		UICamera.touch (self.gameObject, new Vector2 (-40, 0));
		UICamera.touch (spinZ.gameObject, new Vector2 (100, 0));
		// The expected angles follow minus half the drag in x. A drag of 100 gives -50, read as
		// 310 because eulerAngles lie in 0..360, and -40 gives 20. With a target set, only the
		// target turns.
		Assert.Equal (310, spin.target.localEulerAngles.y, 1);
		Assert.Equal (0, spin.transform.localEulerAngles.y, 1);
		Assert.Equal (20, self.transform.localEulerAngles.y, 1);
		Assert.Equal (310, spinZ.transform.localEulerAngles.z, 1);
		Assert.False (clicked);
	}

	[Fact]
	public void scrollItemsFadeAndShrinkWithDistanceFromTheCentre(){
		Transform scrollView;
		List<UIScrollItemShowManager> items = Scenes.scrollItems (2, out scrollView);
		items [1].setSpriteKind ("board_1");
		items [1].setIsBoughtState (false);
		scrollView.localPosition = new Vector3 (-40, 0, 0);
		Scenes.frames (1);
		Assert.Equal ("board_1", items [1].sprite.spriteName);
		// A sprite that is not bought takes Color.gray, whose red is 0.5; once bought, it turns
		// white.
		Assert.Equal (0.5f, items [1].sprite.color.r);
		Assert.Equal (0.706f, items [1].sprite.alpha, 3);
		Assert.Equal (0.9f, items [1].sprite.transform.parent.localScale.x, 3);
		Assert.False (items [1].IsShowing ());
		scrollView.localPosition = new Vector3 (-70, 0, 0);
		Scenes.frames (1);
		Assert.True (items [1].IsShowing ());
		Assert.False (items [0].IsShowing ());
		items [1].setIsBoughtState (true);
		Assert.Equal (Color.white, items [1].sprite.color);
	}

	[Fact]
	public void scrollItemJumpingToFullDistanceTakesTheEndValues(){
		Transform scrollView;
		List<UIScrollItemShowManager> items = Scenes.scrollItems (1, out scrollView);
		scrollView.localPosition = new Vector3 (-60, 0, 0);
		Scenes.frames (1);
		// A jump straight to a far position is expected to give the end values 0.4118 and 0.8
		// directly.
		scrollView.localPosition = new Vector3 (-200, 0, 0);
		Scenes.frames (1);
		Assert.Equal (0.4118f, items [0].sprite.alpha, 3);
		Assert.Equal (0.8f, items [0].sprite.transform.parent.localScale.x, 3);
	}

	internal static bool[] running(Transform part){
		return System.Array.ConvertAll (part.GetComponents<UITweener> (), t => t.enabled);
	}

	[Fact]
	public void shopPageShowsAndHidesWithTheTweenersOfItsGroup(){
		UIShopPartActionManager page = Scenes.shopPage ("Page");
		page.transform.localPosition = new Vector3 (1000, 0, 0);
		Scenes.frames (1);
		page.addLeftShowAction ();
		// Left show puts the page at zero at once and starts the second tweener of every part, but
		// none of the page's own tweeners.
		Assert.Equal (Vector3.zero, page.transform.localPosition);
		foreach (Transform part in page.parts)
			Assert.Equal (new[] { false, true }, running (part));
		Assert.Equal (new[] { false, false }, running (page.transform));
		Scenes.frames (10);
		Assert.Equal (new[] { false, false }, running (page.parts [1]));
		page.addRightShowAction ();
		// Right-hand moves use a group's first tweener and left-hand moves its second. The left
		// hide's tweener is still running when the right hide starts.
		Assert.Equal (new[] { true, false }, running (page.parts [2]));
		page.addLeftHideAction ();
		Assert.Equal (new[] { false, true }, running (page.transform));
		page.addRightHideAction ();
		Assert.Equal (new[] { true, true }, running (page.transform));
	}
}
