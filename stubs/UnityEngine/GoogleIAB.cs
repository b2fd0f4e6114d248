// Stand-in for Prime31's Google Play billing plugin (GoogleIAB). It answers unpaid: billing is never reported
// as supported, nothing is bought and nothing gives hearts through it.
public class GoogleIAB
{
	public static void init(string publicKey) { }
	public static void queryInventory(string[] skus) { }
	public static void purchaseProduct(string sku) { }
	public static void consumeProduct(string sku) { }
	public static void consumeProducts(string[] skus) { }
	public static void unbindService() { }
}
