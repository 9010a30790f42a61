/// <summary>
/// Three shop item kinds: Heart, Kame or Power.
/// </summary>
public enum ShopItemType {
	Heart,
	Kame,
	Power
}
