/*
 * Checks the shop screen: opening and closing, paging between its three pages, buying packs
 * through Store.Instance and buying daily specials with coins or dollars. The constructor swaps in
 * a TestStore and resets the Settings fields, the screen list and the recorded Flurry events. All
 * of these are static and would otherwise carry over from the test before. Buttons are pressed
 * through UICamera.touch.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests {

	/// <summary>
	/// A store for tests alone: it records each purchase and answers as told.
	/// </summary>
	private class TestStore : Store {
		/// <summary>
		/// This starts false, so purchases are refused unless a test sets it.
		/// </summary>
		public bool paid;
		public List<string> skus = new List<string> ();

		public override bool purchase(string sku){
			skus.Add (sku);
			return paid;
		}
	}

	private UIShopManager shop;
	private TestStore store = new TestStore ();

	public ShopTests(){
		EngineLoop.clear ();
		Store.Instance = store;
		Settings.isTestModel = false;
		Settings.coinCnt = 0;
		Settings.dollarCnt = 0;
		Settings.isPlayerBought = new[] { true, false, false };
		Settings.isBoardBought = new[] { true, false, false };
		Settings.isDailyShopBought = new bool[3];
		GameState.Instance.screenKinds.Clear ();
		FlurryAgent.events.Clear ();
		shop = Scenes.shop ();
		Scenes.frames (1);
	}

	private UIShopPartActionManager page(Transform group){
		return group.GetComponent<UIShopPartActionManager> ();
	}

	[Fact]
	public void openAndCloseMoveTheShopAndKeepTheScreenInGameState(){
		Assert.Equal (new Vector3 (0, 800, 0), shop.transform.localPosition);
		Assert.Empty (GameState.Instance.screenKinds);
		shop.addShowAction ();
		Assert.Equal (Vector3.zero, shop.transform.localPosition);
		Assert.Equal (new[] { ScreenKind.ShopScreen }, GameState.Instance.screenKinds);
		Assert.Equal (Vector3.zero, shop.dolarGroup.localPosition);
		// The dollar page comes in at once, and only the second tweener of its part 1 is left
		// running.
		Assert.Equal (new[] { false, true }, UITests.running (page (shop.dolarGroup).parts [1]));
		shop.addHideAction ();
		Assert.Equal (new Vector3 (0, 800, 0), shop.transform.localPosition);
		Assert.Empty (GameState.Instance.screenKinds);
	}

	[Fact]
	public void pagingHidesTheCurrentPageAndShowsTheNext(){
		shop.addShowAction ();
		Scenes.frames (10);
		UICamera.touch (shop.rightButton);
		Assert.Equal (new[] { true, false }, UITests.running (shop.dolarGroup));
		Assert.Equal (new[] { true, false }, UITests.running (page (shop.goldGroup).parts [0]));
		// The labels name the pages on either side of the current one. In the order these tests
		// show, Dollar, Gold and DAILY SPECIALS follow each other and wrap round.
		Assert.Equal ("Dollar", shop.leftLabel.text);
		Assert.Equal ("DAILY SPECIALS", shop.rightLabel.text);
		Scenes.frames (10);
		UICamera.touch (shop.leftButton);
		Assert.Equal (new[] { false, true }, UITests.running (shop.goldGroup));
		Assert.Equal (new[] { false, true }, UITests.running (page (shop.dolarGroup).parts [2]));
		Assert.Equal ("Gold", shop.rightLabel.text);
	}

	[Fact]
	public void labelsWrapRoundBothWays(){
		Assert.Equal ("DAILY SPECIALS", shop.leftLabel.text);
		UICamera.touch (shop.leftButton);
		Assert.Equal ("Gold", shop.leftLabel.text);
		Assert.Equal ("Dollar", shop.rightLabel.text);
		UICamera.touch (shop.rightButton);
		UICamera.touch (shop.rightButton);
		Assert.Equal ("Dollar", shop.leftLabel.text);
		Assert.Equal ("DAILY SPECIALS", shop.rightLabel.text);
	}

	[Fact]
	public void packPurchaseGoesToTheStoreAndIsNotCreditedUnpaid(){
		UICamera.touch (shop.dollarButtons [2]);
		UICamera.touch (shop.goldButtons [1]);
		// Button index i asks for pack i plus one; while the store answers unpaid, neither balance
		// moves.
		Assert.Equal (new[] { "dollar_pack_3", "gold_pack_2" }, store.skus);
		Assert.Equal (0, Settings.dollarCnt);
		Assert.Equal (0, Settings.coinCnt);
	}

	[Fact]
	public void paidStoreOrTestModelCreditsThePack(){
		store.paid = true;
		UICamera.touch (shop.dollarButtons [0]);
		UICamera.touch (shop.goldButtons [1]);
		// When paid, dollar pack 1 gives 10 and gold pack 2 gives 2500.
		Assert.Equal (10, Settings.dollarCnt);
		Assert.Equal (2500, Settings.coinCnt);
		store.paid = false;
		Settings.isTestModel = true;
		UICamera.touch (shop.goldButtons [2]);
		UICamera.touch (shop.dollarButtons [1]);
		// In test model the store is skipped, as the count of two skus shows. Gold pack 3 adds
		// 6000 (2500 to 8500) and dollar pack 2 adds 25 (10 to 35).
		Assert.Equal (8500, Settings.coinCnt);
		Assert.Equal (35, Settings.dollarCnt);
		Assert.Equal (2, store.skus.Count);
	}

	[Fact]
	public void specialPurchasePaysGrantsAndShowsTheGift(){
		Settings.coinCnt = 250;
		UICamera.touch (shop.specialButtons [0]);
		// Slot 0 costs 200 coins (250 to 50), grants role 2, and logs SaleChest with the slot
		// number counted from 1.
		Assert.Equal (50, Settings.coinCnt);
		Assert.True (Settings.isPlayerBought [2]);
		Assert.True (Settings.isDailyShopBought [0]);
		Assert.Equal ("ROLE 2", shop.giftWindowManager.giftLabel.text);
		Assert.Equal (Vector3.zero, shop.giftWindowManager.transform.localPosition);
		Assert.Equal (new[] { "SaleChest 1" }, FlurryAgent.events);
	}

	[Fact]
	public void boughtSlotIsIgnoredAndADollarGiftIsCredited(){
		Settings.coinCnt = 1000;
		UICamera.touch (shop.specialButtons [1]);
		UICamera.touch (shop.specialButtons [1]);
		// Slot 1 costs 500 coins and gives 50 dollars. The second touch finds the slot bought,
		// changes nothing and logs no second event.
		Assert.Equal (500, Settings.coinCnt);
		Assert.Equal (50, Settings.dollarCnt);
		Assert.Single (FlurryAgent.events);
	}

	[Fact]
	public void ownedGiftIsRefundedButTheSlotStillMarkedBought(){
		Settings.dollarCnt = 40;
		Settings.isBoardBought [2] = true;
		UICamera.touch (shop.specialButtons [2]);
		// Board 2 is owned already, so the 40 dollars end unchanged and no gift label is set, yet
		// the slot still counts as bought.
		Assert.Equal (40, Settings.dollarCnt);
		Assert.True (Settings.isDailyShopBought [2]);
		Assert.Null (shop.giftWindowManager.giftLabel.text);
	}

	[Fact]
	public void shortOfACurrencyMovesToItsPage(){
		Settings.coinCnt = 100;
		shop.setCurIndex (2);
		UICamera.touch (shop.specialButtons [0]);
		Assert.Equal (100, Settings.coinCnt);
		Assert.False (Settings.isDailyShopBought [0]);
		// With 100 coins the 200-coin slot is refused and the shop moves to the Gold page, whose
		// left neighbour is Dollar. The dollar slot, with no dollars, moves the shop to the Dollar
		// page. Both refusals are still logged.
		Assert.Equal ("Dollar", shop.leftLabel.text);
		shop.setCurIndex (2);
		UICamera.touch (shop.specialButtons [2]);
		Assert.Equal ("DAILY SPECIALS", shop.leftLabel.text);
		Assert.Equal (new[] { "SaleChest 1", "SaleChest 3" }, FlurryAgent.events);
	}
}
