/*
 * Carries the user name, password, app id and app key that Toy_Platform serializes to JSON as a
 * login request body.
 */
namespace Prisatia
{
	class AccountLogin
	{
		public string user_name;
		public string password;
		public int app_id;
		public string app_key;

		public AccountLogin()
		{

		}
		public AccountLogin(string user_name, string password, int app_id, string app_key)
		{
			this.user_name = user_name;
			this.password = password;
			this.app_id = app_id;
			this.app_key = app_key;
		}
	}
}
