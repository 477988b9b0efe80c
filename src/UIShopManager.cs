/*
 * Runs a shop panel with three groups (Dollar, Gold and daily specials), cycled by left and right
 * buttons that wrap around. curIndex picks the shown group. Each switch tells the old group's
 * UIShopPartActionManager to play a hide tween and the new one a show tween, and the side labels
 * name the neighbours. Buy buttons take their slot from the last character of their name, then
 * either credit the currency directly in test mode or start platform billing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopManager : MonoBehaviour {

	private Transform m_transform;
	
	public Transform dolarGroup;
	public Transform goldGroup;
	public Transform specialGroup;
	
	public List<GameObject> goldButtons;
	public List<GameObject> dollarButtons;
	public List<GameObject> specialButtons;

	public GameObject leftButton;
	public GameObject rightButton;
	
	public UILabel leftLabel;
	public UILabel rightLabel;

	public GiftWindowManger giftWindowManager;

	/// <summary>
	/// Order matches groupAction: index 0 is Dollar, 1 is Gold, 2 is the specials.
	/// </summary>
	private string[] buttonName = {"Dollar", "Gold", "DAILY SPECIALS"};
	private UIShopPartActionManager[] groupAction;
	private int curIndex;

	// Use this for initialization
	void Awake () {
		m_transform = transform;

		groupAction = new UIShopPartActionManager [3];
		groupAction [0] = dolarGroup.GetComponent<UIShopPartActionManager> ();
		groupAction [1] = goldGroup.GetComponent<UIShopPartActionManager> ();
		groupAction [2] = specialGroup.GetComponent<UIShopPartActionManager> ();
		
		// curIndex is still 0 here, so the left label reads "DAILY SPECIALS" and the right reads
		// "Gold".
		flushButtonShow (curIndex);

		// Every group starts at x 1000, and a show action moves the chosen one back to zero.
		dolarGroup.localPosition = new Vector3 (1000, 0, 0);
		goldGroup.localPosition = new Vector3 (1000, 0, 0);
		specialGroup.localPosition = new Vector3 (1000, 0, 0);

		UIEventListener.GetPressSmall (leftButton).onClick += leftButtonClick;
		UIEventListener.GetPressSmall (rightButton).onClick += rightButtonClick;

		// Passing false hides the panel without touching GameState's screen list.
		addHideAction (false);

		for(int i=0, len=goldButtons.Count; i<len; i++){
			UIEventListener.GetPressSmall (goldButtons[i]).onClick += buyGoldButtonClick;
		}

		for(int i=0, len=dollarButtons.Count; i<len; i++){
			UIEventListener.GetPressSmall (dollarButtons[i]).onClick += buyDollarButtonClick;
		}

		for(int i=0, len=specialButtons.Count; i<len; i++){
			UIEventListener.GetPressSmall (specialButtons[i]).onClick += buySpecialButtonsClick;
		}
	}

	/// <summary>
	/// Adding len - 1 before the modulo keeps the left index non-negative; index 0 with 3 names
	/// gives (0 + 2) % 3 = 2.
	/// </summary>
	private void flushButtonShow(int index){
		int len = buttonName.Length;
		leftLabel.text = buttonName [(index + len - 1) % len];
		rightLabel.text = buttonName [(index + 1) % len];
	}

	/// <summary>
	/// Parks every group at x 1000, and the chosen one returns on the next addShowAction.
	/// </summary>
	public void setCurIndex(int index){
		curIndex = index;
		flushButtonShow (curIndex);
		dolarGroup.localPosition = new Vector3 (1000, 0, 0);
		goldGroup.localPosition = new Vector3 (1000, 0, 0);
		specialGroup.localPosition = new Vector3 (1000, 0, 0);
	}

	/// <summary>
	/// When showCamera is false, ShopScreen is not registered with GameState.
	/// </summary>
	public void addShowAction(bool showCamera = true){

		if(showCamera)
			GameState.Instance.addScreenKind (ScreenKind.ShopScreen);
		m_transform.localPosition = Vector3.zero;
		groupAction[curIndex].addLeftShowAction();
	}

	public void addHideAction(bool showCamera = true){

		if(showCamera)
			GameState.Instance.removeScreenKind (ScreenKind.ShopScreen);
		// y 800 moves the panel away until addShowAction sets it back to zero.
		m_transform.localPosition = new Vector3(0, 800, 0);
	}

	/// <summary>
	/// The hide must be called on the old group before curIndex changes.
	/// </summary>
	private void leftButtonClick(GameObject root){
		groupAction [curIndex].addLeftHideAction ();
		int len = buttonName.Length;
		
		curIndex = (curIndex + len - 1)%len;
		
		flushButtonShow (curIndex);
		
		groupAction [curIndex].addLeftShowAction ();
	}
	
	private void rightButtonClick(GameObject root){
		groupAction [curIndex].addRightHideAction ();
		
		curIndex = (curIndex + 1)%buttonName.Length;
		
		flushButtonShow (curIndex);

		groupAction [curIndex].addRightShowAction ();
	}

	/// <summary>
	/// A name ending in 3 gives id 2. Gold items use slots 6 onward in Platform's coinCount and
	/// coinSkus, so this reads slot 8. A non-digit last character leaves id at -1.
	/// </summary>
	private void buyGoldButtonClick(GameObject root){
		int id = 0;
		int.TryParse ((root.name.Substring(root.name.Length - 1, 1)), out id);
		id--;
		if (Settings.isTestModel) {
			Settings.addCoinCnt(Platform.coinCount [id+6]);
		} else {
			Platform.Billing (Platform.coinSkus [id+6]);
		}
	}

	/// <summary>
	/// Dollar items use the Platform slots from 0, so a name ending in 1 reads slot 0.
	/// </summary>
	private void buyDollarButtonClick(GameObject root){
		int id = 0;
		int.TryParse ((root.name.Substring(root.name.Length - 1, 1)), out id);
		id--;
		if (Settings.isTestModel) {
			Settings.addDollarCnt(Platform.coinCount [id]);
		} else {
			Platform.Billing (Platform.coinSkus [id]);
		}
	}

	/// <summary>
	/// Slots already bought, and an id of -1, are ignored. The price is taken first by adding minus
	/// the price. When that returns false, the view moves one group: left for gold prices and right
	/// for dollar prices. When granting the item returns false, the price is given back and the
	/// slot is still marked bought.
	/// </summary>
	private void buySpecialButtonsClick(GameObject root){
		int id = 0;
		int.TryParse ((root.name.Substring(root.name.Length - 1, 1)), out id);
		id--;
		if(id >= 0){
			if(Settings.isDailyShopBought[id])
				return;

			FlurryManager.SaleChest(Settings.curDailyShopIndex[id]+1);

			DailyShop dailyShop = AttributionInfo.dailyShop[Settings.curDailyShopIndex[id]];
			if(dailyShop.priceKind == GiftKind.gold){
				if(Settings.addCoinCnt(-dailyShop.price)){
					if(!isHasSpecialShopItem(dailyShop)){
						Settings.addCoinCnt(dailyShop.price);
					}else{
						giftWindowManager.addShowAction(dailyShop.giftKind, dailyShop.id);
					}
					Settings.isDailyShopBought[id]=true;
				}else{
					leftButtonClick(leftButton);
				}
			}else{
				if(Settings.addDollarCnt(-dailyShop.price)){
					if(!isHasSpecialShopItem(dailyShop)){
						Settings.addDollarCnt(dailyShop.price);
					}else{
						giftWindowManager.addShowAction(dailyShop.giftKind ,dailyShop.id);
					}
					Settings.isDailyShopBought[id]=true;
				}else{
					rightButtonClick(rightButton);
				}
			}
		}
	}

	/// <summary>
	/// Role and board items go through PlayerBuy and BoardBuy; any other kind passes dailyShop.id
	/// to addDollarCnt.
	/// </summary>
	private bool isHasSpecialShopItem(DailyShop dailyShop){
		if (dailyShop.giftKind == GiftKind.role) {
			return Settings.PlayerBuy(dailyShop.id);
		} else if(dailyShop.giftKind == GiftKind.board){
			return Settings.BoardBuy(dailyShop.id);
		}
		return Settings.addDollarCnt(dailyShop.id);
	}
}
