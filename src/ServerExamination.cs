/// <summary>
/// Where the game server is. The address is a setting: SERVER_BASE_URL, or this machine by
/// default.
/// </summary>
public static class ServerExamination {
	public static string BaseURL = System.Environment.GetEnvironmentVariable("SERVER_BASE_URL") ?? "http://localhost/vampire/";
}
