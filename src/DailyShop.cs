public enum GiftKind {
	gold,
	dollar,
	role,
	board,
}

/// <summary>
/// A daily special: what it grants (a role or board by id, or id dollars) and its price in gold
/// or dollars.
/// </summary>
public class DailyShop {
	public GiftKind priceKind;
	public int price;
	public GiftKind giftKind;
	public int id;

	public DailyShop(GiftKind priceKind, int price, GiftKind giftKind, int id){
		this.priceKind = priceKind;
		this.price = price;
		this.giftKind = giftKind;
		this.id = id;
	}
}
