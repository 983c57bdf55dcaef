/// <summary>
/// Product ids of the coin packs.
/// </summary>
public class GameDefine {
	public const string ANDROID_PURCHASE_COINS01 = "coins01";
	public const string ANDROID_PURCHASE_COINS02 = "coins02";
	public const string ANDROID_PURCHASE_COINS03 = "coins03";
	public const string ANDROID_PURCHASE_COINS04 = "coins04";
}
