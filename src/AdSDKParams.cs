/// <summary>
/// 商品列表
/// </summary>
public class AdSDKParams
{
	// The products that this game sells.
	public static string[] SKUs = { "killbfremovead" };
}
