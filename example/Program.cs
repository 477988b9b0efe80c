/*
 * Runs a fixed series of scenes against the game's scripts and prints what each one leaves on
 * screen. Each scene starts with title and builds its objects through Scenes. It advances time
 * with Scenes.frames in steps of 1/30 s, then calls the scripts' methods or sends taps and drags
 * through UICamera.touch, printing state between steps. The overloads of print are chosen by
 * argument type. Small helpers turn bars, tweeners and particles into text. Static state such as
 * Settings, GameState.Instance and FlurryAgent.events is written and read across these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for each scene, steps its frames, delivers the taps and drags
/// a player would, and prints what the screen shows.
/// </summary>
public static class Program {

	public static void Main(){
		statBars ();
		boardScreen ();
		spinners ();
		scrollItems ();
		shopPage ();
		shop ();
		rolePreview ();
		waveBSQX ();
		waveFBL ();
	}

	/// <summary>
	/// Called at the top of every scene, before its objects are made. The blank line and "== name"
	/// separate each scene's output.
	/// </summary>
	private static void title(string name){
		EngineLoop.clear ();
		Console.WriteLine ();
		Console.WriteLine ("== " + name);
	}

	/// <summary>
	/// Turns a bar's sprites into their widths in list order; widths 10, 20, 30 and 40 print as "10
	/// 20 30 40".
	/// </summary>
	private static string widths(List<UISprite> bar){
		return string.Join (" ", bar.ConvertAll (s => s.width.ToString ()));
	}

	/// <summary>
	/// The ?? falls back to the object's name only when the label text is null, so an empty name
	/// prints empty. " | rising" is added while isActing returns true.
	/// </summary>
	private static void print(UIProcessManager bars){
		Console.WriteLine ("  {0} | blue {1} | yellow {2} | green {3}{4}", bars.nameLabel.text ?? bars.gameObject.name, widths (bars.blueBar),
			widths (bars.yellowBar), widths (bars.greenBar), bars.isActing () ? " | rising" : "");
	}

	/// <summary>
	/// Each rise call's return value is printed, including a blue rise asked for while the yellow
	/// one is still running. The loop steps 2 frames four times, 8 frames or about 0.27 s, which
	/// passes the 0.2 s of the yellow rise. The blue fall's 4 frames, about 0.13 s, pass its 0.1 s.
	/// The green rise with duration 0 is read 2 frames later.
	/// </summary>
	private static void statBars(){
		title ("Stat bars");
		UIProcessManager bars = Scenes.statBars ("Bars");
		Scenes.frames (1);
		bars.flushName ("Ocean Blue");
		bars.flushBlueBar (0.25f, 0.5f, 0.75f, 1f);
		bars.flushYellowBar (0.5f, 0.5f, 0.5f, 0.5f);
		bars.flushGreenBar (1f, 0.75f, 0.5f, 0.25f);
		print (bars);
		Console.WriteLine ("  yellow rises to 1 1 1 1 over 0.2 s: " + bars.addYellowBarRiseAction (1, 1, 1, 1, 0.2f));
		Console.WriteLine ("  a blue rise while it runs: " + bars.addBlueBarRiseAction (0, 0, 0, 0, 0.2f));
		for (int i = 0; i < 4; i++) {
			Scenes.frames (2);
			print (bars);
		}
		Console.WriteLine ("  blue falls to 0 0 0 0 over 0.1 s: " + bars.addBlueBarRiseAction (0, 0, 0, 0, 0.1f));
		Scenes.frames (4);
		print (bars);
		Console.WriteLine ("  green rises to 1 1 1 1 at once: " + bars.addGreenBarRiseAction (1, 1, 1, 1, 0));
		Scenes.frames (2);
		print (bars);
	}

	private static void boardScreen(){
		title ("Board screen");
		BoardShowManager screen = Scenes.boardScreen ();
		Scenes.frames (1);
		// Set before the first flush, matching the "role 1" the printout names.
		Settings.curUsingPlayerIndex = 1;
		Console.WriteLine ("  role 1; board 0 level 0:");
		screen.flushBoardInfo (0, 0);
		print (screen.boardData);
		print (screen.allData);
		Console.WriteLine ("  upgraded to level 1:");
		screen.addBoardInfoAddAction (0, 1);
		// Three prints 3 frames apart, 0.1 s each, follow the board bars through the upgrade to
		// level 1.
		for (int i = 0; i < 3; i++) {
			Scenes.frames (3);
			print (screen.boardData);
		}
		print (screen.allData);
		Console.WriteLine ("  board 2 level 2, in green:");
		screen.flushGreenInfo (2, 2);
		print (screen.boardData);
		print (screen.allData);
	}

	private static void spinners(){
		title ("Spinners");
		UIRotationTweener tweener = Scenes.add<UIRotationTweener> ("Loading");
		ShowCarRotating car = Scenes.add<ShowCarRotating> ("ShowCar");
		SprinWithTouch spin = Scenes.add<SprinWithTouch> ("RolePanel");
		// Only the role panel gets a target, a separate object, so the role and the panel print
		// apart; the board spinner gets no target here.
		spin.target = new GameObject ("Role").transform;
		SprinWithTouch self = Scenes.add<SprinWithTouch> ("Board");
		SprinWithTouchZ spinZ = Scenes.add<SprinWithTouchZ> ("Wheel");
		// 30 frames of 1/30 s make one second between prints.
		for (int i = 0; i < 3; i++) {
			Scenes.frames (30);
			Console.WriteLine ("  {0:F0} s: loading icon {1}, show car {2}", Time.time, tweener.transform.localEulerAngles, car.transform.localEulerAngles);
		}
		// The two drags, 60 then 40, add up to the 100 the printout names; each is an OnDrag
		// between press and release.
		UICamera.touch (spin.gameObject, new Vector2 (60, 0), new Vector2 (40, 0));
		UICamera.touch (self.gameObject, new Vector2 (-100, 0));
		UICamera.touch (spinZ.gameObject, new Vector2 (100, 0));
		Console.WriteLine ("  drag 100 right on the role panel: role {0}, panel {1}", spin.target.localEulerAngles, spin.transform.localEulerAngles);
		Console.WriteLine ("  drag 100 left on the board: board {0}", self.transform.localEulerAngles);
		Console.WriteLine ("  drag 100 right on the wheel: wheel {0}", spinZ.transform.localEulerAngles);
	}

	private static void scrollItems(){
		title ("Scroll items");
		Transform scrollView;
		List<UIScrollItemShowManager> items = Scenes.scrollItems (3, out scrollView);
		items [0].setSpriteKind ("board_0");
		items [1].setSpriteKind ("board_1");
		items [2].setSpriteKind ("board_2");
		items [0].setIsBoughtState (true);
		items [1].setIsBoughtState (false);
		items [2].setIsBoughtState (false);
		// Stops at 0, -40, -80, -120 and -160. With items 80 apart, at -80 item 1 sits at the
		// view's origin, and at -160 item 2 does.
		for (int x = 0; x >= -160; x -= 40) {
			scrollView.localPosition = new Vector3 (x, 0, 0);
			Scenes.frames (1);
			Console.WriteLine ("  scrolled to {0}:", x);
			foreach (UIScrollItemShowManager item in items) {
				// The scale is the x of the sprite's parent, the Scale node that
				// Scenes.scrollItems puts between item and sprite.
				Console.WriteLine ("    {0} {1} alpha {2:F3} scale {3:F2}{4}", item.gameObject.name, item.sprite.spriteName,
					item.sprite.alpha, item.sprite.transform.parent.localScale.x, item.IsShowing () ? " showing" : "");
			}
		}
	}

	/// <summary>
	/// Lists each enabled tweener on the page and its first three parts as "name group n", or
	/// "none". It indexes parts 0 to 2, so a page with fewer parts throws.
	/// </summary>
	private static string running(UIShopPartActionManager page){
		List<string> names = new List<string> ();
		foreach (Transform part in new[] { page.transform, page.parts [0], page.parts [1], page.parts [2] }) {
			foreach (UITweener tweener in part.GetComponents<UITweener>()) {
				if (tweener.enabled)
					names.Add (part.gameObject.name + " group " + tweener.tweenGroup);
			}
		}
		return names.Count == 0 ? "none" : string.Join (", ", names);
	}

	/// <summary>
	/// Keeps only pages that have running tweeners, then prints layout, balances and ownership. The
	/// closing 10 frames, about 0.33 s, are longer than the 0.3 s duration Scenes gives each
	/// tweener.
	/// </summary>
	private static void print(UIShopManager shop){
		List<string> moving = new List<string> ();
		foreach (Transform group in new[] { shop.dolarGroup, shop.goldGroup, shop.specialGroup }) {
			string names = running (group.GetComponent<UIShopPartActionManager> ());
			if (names != "none")
				moving.Add (names);
		}
		Console.WriteLine ("  shop at {0}, screens [{1}], < {2} | {3} >, tweening: {4}", shop.transform.localPosition,
			string.Join (", ", GameState.Instance.screenKinds), shop.leftLabel.text, shop.rightLabel.text, moving.Count == 0 ? "none" : string.Join (", ", moving));
		Console.WriteLine ("  gold {0}, dollars {1}, roles owned [{2}], boards owned [{3}], specials bought [{4}], gift window at {5}: {6}",
			Settings.coinCnt, Settings.dollarCnt, string.Join (" ", Settings.isPlayerBought), string.Join (" ", Settings.isBoardBought),
			string.Join (" ", Settings.isDailyShopBought), shop.giftWindowManager.transform.localPosition, shop.giftWindowManager.giftLabel.text);
		Scenes.frames (10);
	}

	/// <summary>
	/// A tap with no drags is a press, a release and OnClick, unless a handler turns the click off;
	/// the shop is printed after.
	/// </summary>
	private static void tap(UIShopManager shop, string what, GameObject button){
		Console.WriteLine (what + ":");
		UICamera.touch (button);
		print (shop);
	}

	private static void shop(){
		title ("Shop");
		// Board 2 is owned before the shop opens, so the special granting board 2 meets an owned
		// board.
		Settings.coinCnt = 300;
		Settings.dollarCnt = 30;
		Settings.BoardBuy (2);
		UIShopManager shop = Scenes.shop ();
		Scenes.frames (1);
		print (shop);
		Console.WriteLine ("open the shop:");
		shop.addShowAction ();
		print (shop);
		tap (shop, "page right", shop.rightButton);
		// Platform.Billing credits a pack only when Store.purchase returns true.
		tap (shop, "buy gold pack 2, not paid at the store", shop.goldButtons [1]);
		tap (shop, "page left", shop.leftButton);
		tap (shop, "page left", shop.leftButton);
		// Slots are tapped 1, 3, 2. At the opening balances, slot 1's 200 gold leaves 100, short
		// of slot 2's 500, and slot 3's 30 dollars are the whole dollar balance.
		foreach (int i in new[] { 0, 2, 1 }) {
			// Settings.curDailyShopIndex maps each slot to an offer, starting as 0, 1, 2.
			DailyShop offer = AttributionInfo.dailyShop [Settings.curDailyShopIndex [i]];
			tap (shop, string.Format ("buy special {0}: {1} {2} for {3} {4}", i + 1, offer.giftKind, offer.id, offer.price, offer.priceKind), shop.specialButtons [i]);
		}
		tap (shop, "buy special 1 again", shop.specialButtons [0]);
		// Holds every event logged so far, in order, as "name value".
		Console.WriteLine ("  analytics: " + string.Join (", ", FlurryAgent.events));
		Console.WriteLine ("close the shop:");
		shop.addHideAction ();
		print (shop);
	}

	/// <summary>
	/// Prints the tree depth first, each level two spaces deeper than its parent, with each
	/// object's layer.
	/// </summary>
	private static void print(Transform node, string indent){
		Console.WriteLine ("{0}{1} (layer {2})", indent, node.gameObject.name, node.gameObject.layer);
		for (int i = 0; i < node.childCount; i++) {
			print (node.GetChild (i), indent + "  ");
		}
	}

	private static void rolePreview(){
		title ("Role preview");
		GameObject boardPrefab;
		Role3DActionManager preview = Scenes.rolePreview (out boardPrefab);
		Scenes.frames (1);
		preview.setRole (1, boardPrefab);
		Console.WriteLine ("  setRole (1, board):");
		print (preview.roleParent, "    ");
		// Assumes setRole left the role as the stage's first child; with no child this throws.
		Animation animation = preview.roleParent.GetChild (0).GetComponent<Animation> ();
		preview.initActionShow (ActionKind.Jump);
		// 50 frames, about 1.67 s, are longer than the 1.2 s jump clip (36 frames). playOnce goes
		// in at frame 10, before that frame's step. A line prints on each fifth frame and on any
		// frame where updatePlayingAnimation returns true.
		for (int frame = 1; frame <= 50; frame++) {
			if (frame == 10) {
				Console.WriteLine ("  playOnce");
				preview.playOnce ();
			}
			Scenes.frames (1);
			bool ended = preview.updatePlayingAnimation ();
			if (frame % 5 == 0 || ended)
				Console.WriteLine ("  frame {0}: jump at {1:P0}, speed {2}{3}", frame, animation ["jump"].normalizedTime, animation ["jump"].speed, ended ? ", ended" : "");
		}
	}

	private static void heights(WaveShapeSource wave, float z, params float[] xs){
		Console.Write ("  heights at z {0}:", z);
		foreach (float x in xs) {
			Console.Write (" x {0}: {1:F1}", x, wave.getPlayerHeight (x, z));
		}
		Console.WriteLine ();
	}

	/// <summary>
	/// Samples depths 40, 150 and 250 for height scale, slope angle and edge.
	/// </summary>
	private static void points(WaveShapeSource wave){
		foreach (float z in new float[] { 40, 150, 250 }) {
			Console.WriteLine ("  at z {0}: wave height scale {1:F3}, player z angle {2:F2}, x edge {3:F1}", z,
				wave.getWaveHeightScale (z), wave.getPlayerZAngle (z), wave.getWaveXEdge (z));
		}
	}

	/// <summary>
	/// Indices of the spray particles that are playing, space-separated; empty when none are.
	/// </summary>
	private static string spraying(WaveShapeSource wave){
		List<int> playing = new List<int> ();
		for (int i = 0; i < wave.waveDownParticles.Count; i++) {
			if (wave.waveDownParticles [i].isPlaying)
				playing.Add (i);
		}
		return string.Join (" ", playing);
	}

	private static void waveBSQX(){
		title ("Wave BSQX");
		WaveShapeBSQX wave = Scenes.ocean<WaveShapeBSQX> ();
		for (int frame = 1; frame <= 30; frame++) {
			Scenes.frames (1);
			// Process runs from 1/30 to 1 over 30 frames, so the prints at frames 10, 20 and 30
			// show 33 %, 67 % and 100 %.
			wave.updateWaveStandUp (frame / 30f);
			if (frame % 10 == 0)
				Console.WriteLine ("  standing up, {0:P0}: crest at z 40 {1:F1}", frame / 30f, wave.getPlayerHeight (-5, 40));
		}
		heights (wave, 40, -30, -20, -5, 0, 5, 30, 100);
		heights (wave, 150, -20, -5, 0, 5, 30, 100);
		points (wave);
		// Read before the index getters, which report the row, column and fraction of the last
		// height read.
		float height = wave.getRealPlayerHeight (2, 60);
		Console.WriteLine ("  real height at x 2, z 60: {0:F2}, row {1}, column {2}, x scale {3:F2}", height,
			wave.getCurHeightZIndex (), wave.getCurHeightXIndex (), wave.getCurHeightXScale ());
		// 100 frames, about 3.3 s, with head flow driven at 1 and max height updated every frame.
		for (int frame = 1; frame <= 100; frame++) {
			Scenes.frames (1);
			wave.updateWaveHeadFlow (1);
			wave.updateWaveMaxHeight ();
			if (frame % 10 == 0)
				Console.WriteLine ("  {0:F2} s: head offset {1:F1}, crest at z 40 {2:F1}, spraying [{3}]", Time.time,
					wave.getWaveHeadOffsetDis (), wave.getPlayerHeight (-5, 40), spraying (wave));
		}
	}

	private static void waveFBL(){
		title ("Wave FBL");
		WaveShapeFBL wave = Scenes.ocean<WaveShapeFBL> ();
		heights (wave, 40, 0, 10, 20, 28, 30, 32, 35);
		heights (wave, 150, 0, 10, 20, 28, 30, 32, 35);
		points (wave);
		Console.WriteLine ("  real height at x 30, z 60: {0:F2}", wave.getRealPlayerHeight (30, 60));
		// 120 frames, 4 s, printing the head edge at three depths on every tenth frame.
		for (int frame = 1; frame <= 120; frame++) {
			Scenes.frames (1);
			wave.updateWaveHeadFlow (1);
			wave.updateWaveMaxHeight ();
			if (frame % 10 == 0)
				Console.WriteLine ("  {0:F2} s: head edge at z 20 {1:F1}, at z 40 {2:F1}, at z 60 {3:F1}", Time.time,
					wave.getWaveXEdge (20), wave.getWaveXEdge (40), wave.getWaveXEdge (60));
		}
	}

	private static void shopPage(){
		title ("Shop page");
		UIShopPartActionManager page = Scenes.shopPage ("Page");
		// Parked at x 1000 before the first show; the print shows where addLeftShowAction leaves
		// it.
		page.transform.localPosition = new Vector3 (1000, 0, 0);
		Scenes.frames (1);
		page.addLeftShowAction ();
		Console.WriteLine ("  left show: page at {0}, running: {1}", page.transform.localPosition, running (page));
		// 10 frames, about 0.33 s, are more than the 0.3 s tweener duration, so each step begins
		// after the previous tweeners' time.
		Scenes.frames (10);
		Console.WriteLine ("  0.33 s later, running: " + running (page));
		page.addRightShowAction ();
		Console.WriteLine ("  right show, running: " + running (page));
		Scenes.frames (10);
		page.addLeftHideAction ();
		Console.WriteLine ("  left hide, running: " + running (page));
		Scenes.frames (10);
		page.addRightHideAction ();
		Console.WriteLine ("  right hide, running: " + running (page));
	}
}
