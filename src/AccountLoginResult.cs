/*
 * Holds a login reply parsed from JSON; code 0 makes Toy_Platform build a UserInfo from its uid,
 * session and key.
 */
namespace Prisatia
{
	class AccountLoginResult
	{
		public int code;
		public string message;
		public string key;
		public string uid;
		public string session;

		public AccountLoginResult()
		{

		}
		public AccountLoginResult(int code, string message, string key, string uid, string session)
		{
			this.code = code;
			this.message = message;
			this.key = key;
			this.uid = uid;
			this.session = session;
		}
	}
}
