// Stand-in for the F.O.X ad-attribution SDK (FoxPlugin): plain .NET code so the client runs without
// it. Nothing is sent anywhere; the calls do nothing.
public static class FoxPlugin
{
	public static void sendConversion(string url)
	{
	}

	public static void sendStartSession()
	{
	}

	public static void sendLtv(int ltvId)
	{
	}

	public static void addParameter(string name, string value)
	{
	}

	public static void sendEvent(string eventName)
	{
	}

	public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string currency, double price)
	{
	}
}
