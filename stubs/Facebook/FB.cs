// Stand-in for the Facebook SDK (a sign-in and friends service).
public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
}
