/// <summary>
/// The player's account on the game's server.
/// </summary>
public static class UserProfile
{
	public static bool isInitialized;

	public static int GetCredits() { return 0; }
	public static int GetTickets() { return 0; }
	public static string GetRefCode() { return string.Empty; }
	public static string GetEmail() { return string.Empty; }
	public static string GetUserName() { return string.Empty; }
	public static bool HasPagaToken() { return false; }
	public static void SetHasPagaToken(bool value) { }
	public static bool IsFirstTimer() { return true; }
	public static void SetIsFirstTimer(bool value) { }
	public static void SaveData() { }
}
