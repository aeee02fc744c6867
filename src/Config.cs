/*
 * Builds the account endpoint URLs once, from the ACCOUNT_SERVER_URL environment variable or a
 * built-in default.
 */
namespace Prisatia
{
	static class Config
	{
		private static readonly string SERVER_URL = System.Environment.GetEnvironmentVariable("ACCOUNT_SERVER_URL") ?? "http://www.accounts-service.example:10000/Account/src/process/";
		/// <summary>
		/// The base is joined by plain concatenation, so it must end with a slash.
		/// </summary>
		public static readonly string REGISTER_URL = SERVER_URL + "register.php";
		public static readonly string LOGIN_URL = SERVER_URL + "login.php";
	}
}
