// Plain stand-in for the OneSignal push-notification SDK: tags are sent nowhere.
public static class OneSignal
{
	public static void SendTag(string key, string value) { }
}
