/*
 * Read-only record of a logged-in account: the user name from the request plus the uid, session
 * and key from the server reply.
 */
namespace Prisatia
{
	public class UserInfo
	{
		public string user
		{
			get;
			private set;
		}
		public string uid
		{
			get;
			private set;
		}
		public string session
		{
			get;
			private set;
		}
		public string key
		{
			get;
			private set;
		}

		public UserInfo(string user, string uid, string session, string key)
		{
			this.user = user;
			this.uid = uid;
			this.session = session;
			this.key = key;
		}
	}
}
