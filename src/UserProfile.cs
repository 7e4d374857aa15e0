using UnityEngine;

/// <summary>
/// The player's account on the game's server, saved under "userProfile". Credits and tickets are
/// the server's balances; a change raises CCreditsUpdatedEvent or CTicketsUpdatedEvent.
/// </summary>
public static class UserProfile
{
	public static bool isInitialized;

	private static string token = string.Empty;
	private static string userName = string.Empty;
	private static string email = string.Empty;
	private static string refCode = string.Empty;
	private static int credits;
	private static int tickets;
	private static bool hasPagaToken;
	private static bool isFirstTimer = true;

	public static string GetToken() { return token; }
	public static int GetCredits() { return credits; }
	public static int GetTickets() { return tickets; }
	public static string GetRefCode() { return refCode; }
	public static string GetEmail() { return email; }
	public static string GetUserName() { return userName; }
	public static bool HasPagaToken() { return hasPagaToken; }
	public static void SetHasPagaToken(bool value) { hasPagaToken = value; }
	public static bool IsFirstTimer() { return isFirstTimer; }
	public static void SetIsFirstTimer(bool value) { isFirstTimer = value; }

	private static void SetCredits(int value)
	{
		credits = value;
		Events.instance.Raise(new CCreditsUpdatedEvent());
	}

	private static void SetTickets(int value)
	{
		tickets = value;
		Events.instance.Raise(new CTicketsUpdatedEvent());
	}

	/// <summary>
	/// Keeps the credits and tickets the server answered with.
	/// </summary>
	public static void SetWallet(JSONObject wallet)
	{
		SetCredits((int)wallet["credits"].n);
		SetTickets((int)wallet["tickets"].n);
		SaveData();
	}

	/// <summary>
	/// Takes the account the server answered a sign-in with, and the session token that goes with
	/// every later request.
	/// </summary>
	public static void SetAccount(string sessionToken, JSONObject user)
	{
		token = sessionToken;
		userName = user["name"].str;
		email = user["email"].str ?? string.Empty;
		refCode = user["refCode"].str;
		isInitialized = true;
		SetWallet(user);
	}

	public static void SaveData()
	{
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("token", token);
		data.AddField("name", userName);
		data.AddField("email", email);
		data.AddField("refCode", refCode);
		data.AddField("credits", credits);
		data.AddField("tickets", tickets);
		data.AddField("hasPagaToken", hasPagaToken);
		data.AddField("isFirstTimer", isFirstTimer);
		PlayerPrefs.SetString("userProfile", data.print(false));
	}

	/// <summary>
	/// Reads the saved profile; without one, the profile is empty and not initialized.
	/// </summary>
	public static void LoadData()
	{
		JSONObject data = new JSONObject(PlayerPrefs.GetString("userProfile"));
		isInitialized = data.HasField("token");
		token = isInitialized ? data["token"].str : string.Empty;
		userName = isInitialized ? data["name"].str : string.Empty;
		email = isInitialized ? data["email"].str : string.Empty;
		refCode = isInitialized ? data["refCode"].str : string.Empty;
		credits = isInitialized ? (int)data["credits"].n : 0;
		tickets = isInitialized ? (int)data["tickets"].n : 0;
		hasPagaToken = isInitialized && data["hasPagaToken"].b;
		isFirstTimer = !isInitialized || data["isFirstTimer"].b;
	}
}
