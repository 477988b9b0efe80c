using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part for each scene: builds the objects with their components and sets their
/// Inspector fields, as the scene files would.
/// </summary>
public static class Scenes {

	public const float Frame = 1f / 30f;

	public static T add<T>(string name, Transform parent = null) where T : Component {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		return go.AddComponent<T> ();
	}

	public static void frames(int count){
		for (int i = 0; i < count; i++) {
			EngineLoop.step (Frame);
		}
	}

	/// <summary>
	/// Stat bars: a name label and four sprites of each colour.
	/// </summary>
	public static UIProcessManager statBars(string name){
		UIProcessManager bars = add<UIProcessManager> (name);
		bars.nameLabel = add<UILabel> ("Name", bars.transform);
		bars.blueBar = sprites ("Blue", bars.transform);
		bars.yellowBar = sprites ("Yellow", bars.transform);
		bars.greenBar = sprites ("Green", bars.transform);
		return bars;
	}

	/// <summary>
	/// The board screen: the board's bars and the player's bars with and without it.
	/// </summary>
	public static BoardShowManager boardScreen(){
		BoardShowManager screen = add<BoardShowManager> ("BoardScreen");
		screen.boardData = statBars ("BoardData");
		screen.allData = statBars ("AllData");
		screen.boardData.transform.parent = screen.transform;
		screen.allData.transform.parent = screen.transform;
		return screen;
	}

	/// <summary>
	/// The role preview, with role prefabs (Animation on the root, PlayerPart on the first child,
	/// the board mount under it) and a board prefab with children and a grandchild.
	/// </summary>
	public static Role3DActionManager rolePreview(out GameObject boardPrefab){
		Role3DActionManager preview = add<Role3DActionManager> ("RolePreview");
		preview.roleParent = new GameObject ("Stage").transform;
		preview.roleParent.parent = preview.transform;
		preview.roles = new List<GameObject> ();
		for (int i = 0; i < 2; i++) {
			Animation animation = add<Animation> ("Role" + i);
			animation.clips ["idle"] = 2f;
			animation.clips ["jump"] = 1.2f;
			animation.clips ["spin"] = 1.5f;
			PlayerPart part = add<PlayerPart> ("Body", animation.transform);
			part.boardParent = new GameObject ("Feet").transform;
			part.boardParent.parent = part.transform;
			preview.roles.Add (animation.gameObject);
		}
		boardPrefab = new GameObject ("Board");
		new GameObject ("Deck").transform.parent = boardPrefab.transform;
		Transform fin = new GameObject ("Fin").transform;
		fin.parent = boardPrefab.transform;
		new GameObject ("Tip").transform.parent = fin;
		return preview;
	}

	/// <summary>
	/// An ocean of the given wave kind, 40 by 130 vertices over 39 by 129, so that a vertex
	/// stands one unit from the next before the kind stretches the rows; with spray particles
	/// along its length, 16 apart from z -48, and its grid handed to the kind as the ocean's
	/// code does.
	/// </summary>
	public static T ocean<T>() where T : WaveShapeSource {
		T wave = add<T> ("Ocean");
		wave.oceanTransform = wave.transform;
		wave.xWidth = 20;
		wave.xHeight = 24;
		wave.waveDownParticles = new List<ParticleSystem> ();
		for (int i = 0; i < 16; i++) {
			wave.waveDownParticles.Add (add<ParticleSystem> ("Spray" + i, wave.transform));
		}
		wave.initWaveShape (new Vector3[40 * 130], new Vector2[40 * 130], new Vector3 (39, 1, 129), 40, 130);
		return wave;
	}

	private static List<UISprite> sprites(string name, Transform parent){
		List<UISprite> list = new List<UISprite> ();
		for (int i = 0; i < 4; i++) {
			list.Add (add<UISprite> (name + i, parent));
		}
		return list;
	}

	/// <summary>
	/// A scroll view holding a grid whose items stand 80 apart, each item holding a scale node
	/// with the item's sprite.
	/// </summary>
	public static List<UIScrollItemShowManager> scrollItems(int count, out Transform scrollView){
		scrollView = new GameObject ("ScrollView").transform;
		Transform grid = new GameObject ("Grid").transform;
		grid.parent = scrollView;
		List<UIScrollItemShowManager> items = new List<UIScrollItemShowManager> ();
		for (int i = 0; i < count; i++) {
			UIScrollItemShowManager item = add<UIScrollItemShowManager> ("Item" + i, grid);
			item.transform.localPosition = new Vector3 (80 * i, 0, 0);
			item.sprite = add<UISprite> ("Sprite", new GameObject ("Scale").transform);
			item.sprite.transform.parent.parent = item.transform;
			items.Add (item);
		}
		return items;
	}

	/// <summary>
	/// A shop page: three parts, each with a show tweener for each group (0 right, 1 left), and
	/// the page itself with a hide tweener for each group. All tweeners start still.
	/// </summary>
	public static UIShopPartActionManager shopPage(string name, Transform parent = null){
		UIShopPartActionManager page = add<UIShopPartActionManager> (name, parent);
		tweeners (page.gameObject);
		page.parts = new List<Transform> ();
		for (int i = 0; i < 3; i++) {
			Transform part = new GameObject (name + "Part" + i).transform;
			part.parent = page.transform;
			tweeners (part.gameObject);
			page.parts.Add (part);
		}
		return page;
	}

	/// <summary>
	/// The shop: the Dollar, Gold and Specials pages with their buy buttons (named with a closing
	/// digit and spread over the page's parts), the left and right buttons with their labels, and
	/// the gift window, parked out of view.
	/// </summary>
	public static UIShopManager shop(){
		UIShopManager shop = add<UIShopManager> ("Shop");
		shop.dolarGroup = shopPage ("Dollar", shop.transform).transform;
		shop.goldGroup = shopPage ("Gold", shop.transform).transform;
		shop.specialGroup = shopPage ("Specials", shop.transform).transform;
		shop.dollarButtons = buttons (shop.dolarGroup, 6);
		shop.goldButtons = buttons (shop.goldGroup, 6);
		shop.specialButtons = buttons (shop.specialGroup, 3);
		shop.leftLabel = add<UILabel> ("Left", shop.transform);
		shop.rightLabel = add<UILabel> ("Right", shop.transform);
		shop.leftButton = shop.leftLabel.gameObject;
		shop.rightButton = shop.rightLabel.gameObject;
		shop.giftWindowManager = add<GiftWindowManger> ("GiftWindow");
		shop.giftWindowManager.giftLabel = add<UILabel> ("GiftLabel", shop.giftWindowManager.transform);
		shop.giftWindowManager.transform.localPosition = new Vector3 (0, 800, 0);
		return shop;
	}

	private static List<GameObject> buttons(Transform group, int count){
		List<Transform> parts = group.GetComponent<UIShopPartActionManager> ().parts;
		List<GameObject> list = new List<GameObject> ();
		for (int i = 0; i < count; i++) {
			GameObject button = new GameObject ("Buy" + (i + 1));
			button.transform.parent = parts [i * parts.Count / count];
			list.Add (button);
		}
		return list;
	}

	private static void tweeners(GameObject go){
		for (int group = 0; group < 2; group++) {
			UITweener tweener = go.AddComponent<UITweener> ();
			tweener.tweenGroup = group;
			tweener.duration = 0.3f;
			tweener.enabled = false;
		}
	}
}
