/*
 * Client for an account service: after Initialize stores an app id and key, Register and Login
 * post JSON to the Config endpoints and report results through listener delegates. Each request
 * hands the HTTP helper an object array of the listener and the request parameters, and the
 * matching callback unpacks it, parses the reply and calls the listener, using code -1 for
 * transport or parse failures. A login reply with code 0 stores a UserInfo that GetUID, GetSession
 * and IsLogin read and Quit clears. GetInstance lazily creates a shared instance that
 * ResetInstance drops.
 */
using System;

namespace Prisatia
{
	/// <summary>
	/// The userInfo argument is non-null only when code is 0.
	/// </summary>
	public delegate void LoginListener(int code, string message, UserInfo userInfo);
	/// <summary>
	/// Returns the submitted user name and password along with the server code and message.
	/// </summary>
	public delegate void RegisterListener(int code, string message, string user_name, string password);

	public class Toy_Platform
	{
		private static Toy_Platform	instance = null;

		/// <summary>
		/// Creates and initializes the shared instance on first call, then returns that same one
		/// until ResetInstance.
		/// </summary>
		public static Toy_Platform GetInstance()
		{
			if(instance == null)
			{
				instance = new Toy_Platform();
				instance.InitializeInstance();
			}
			return instance;
		}
		
		/// <summary>
		/// The next GetInstance builds a fresh instance, so the stored app id, key and login are
		/// lost.
		/// </summary>
		public static void ResetInstance()
		{
			if(instance != null)
			{
				instance.ShutdownInstance();
				instance = null;
			}
		}
		 
		protected void InitializeInstance()
		{

		}
		
		protected void ShutdownInstance()
		{

		}

		public Toy_Platform()
		{
			
		}

		/// <summary>
		/// These defaults make CheckInitialize fail until Initialize supplies valid values.
		/// </summary>
		int m_appId = -1;
		string m_appKey = "";
		public void Initialize(int appId, string appKey)
		{
			m_appId = appId;
			m_appKey = appKey;
		}
		
		UserInfo m_UserInfo = null;

		public string GetUID()
		{
			return m_UserInfo != null ? m_UserInfo.uid : "";
		}

		public string GetSession()
		{
			return m_UserInfo != null ? m_UserInfo.session : "";
		}

		public bool IsLogin()
		{
			return m_UserInfo != null;
		}

		public void Quit()
		{
			m_UserInfo = null;
		}

		/// <summary>
		/// Needs a positive app id and a non-empty key, so Initialize(0, key) fails here; the
		/// calling operation then returns without ever invoking its listener.
		/// </summary>
		bool CheckInitialize()
		{
			if(m_appId <= 0 || string.IsNullOrEmpty(m_appKey))
			{
				Commons.Util.Logger.error("请先初始化数据");
				return false;
			}
			return true;
		}

		public void Register(string user_name, string password, RegisterListener listener)
		{
			if(CheckInitialize() == false)
			{
				return;
			}
			AccountRegister register_params = new AccountRegister(user_name, password);
			Commons.Util.HttpUtil.httpPostSync(	Config.REGISTER_URL, 
			                         			Commons.Util.JsonUtil.ObjectToJson(register_params), 
			                                  	OnRegisterListener, 
			                                  	new object[]{listener, register_params});
		}
		/// <summary>
		/// Index 0 of args is the listener and index 1 is the AccountRegister built by Register.
		/// </summary>
		void OnRegisterListener(Commons.Util.HttpProcessResult result, object args)
		{
			object[] _args = (object[])args; 
			RegisterListener listener = (RegisterListener)_args[0];
			if(listener == null)
			{
				return;
			}

			AccountRegister register_params = (AccountRegister)_args[1];
			if(result.succeed == false)
			{
				listener(-1, result.errorMessage, register_params.user_name, register_params.password);
				return ;
			}

			string content = Commons.Util.HttpUtil.toString(result);
			// A body that does not parse is passed to the listener verbatim as the message, with
			// code -1.
			try
			{
				AccountResult register_result = Commons.Util.JsonUtil.JsonToObject<AccountResult>(content);
				listener(register_result.code, register_result.message, register_params.user_name, register_params.password);
			}
			catch(Exception)
			{
				listener(-1, content, register_params.user_name, register_params.password);
				return ;
			}
		}

		/// <summary>
		/// Clears the stored login before posting, so any failed attempt leaves the platform logged
		/// out, unlike Login, which keeps the old UserInfo on transport or parse failure.
		/// </summary>
		public void ReLogin(string user_name, string password, LoginListener listener)
		{
			if(CheckInitialize() == false)
			{
				return;
			}
			m_UserInfo = null;
			Login(user_name, password, listener);
		}

		public void Login(string user_name, string password, LoginListener listener)
		{
			if(CheckInitialize() == false)
			{
				return;
			}
			// The app id and key from Initialize travel with every login request.
			AccountLogin login_params = new AccountLogin(user_name, password, m_appId, m_appKey);
			Commons.Util.HttpUtil.httpPostSync(	Config.LOGIN_URL, 
			                         			Commons.Util.JsonUtil.ObjectToJson(login_params), 
			                                  	OnLoginListener, 
			                                  	new object[]{listener, login_params});
		}
		
		void OnLoginListener(Commons.Util.HttpProcessResult result, object args)
		{
			object[] _args = (object[])args; 
			LoginListener listener = (LoginListener)_args[0];
			
			// Returning here also skips updating m_UserInfo, so a login without a listener never
			// records a session.
			if(listener == null)
			{
				return;
			}
			
			AccountLogin login_params = (AccountLogin)_args[1];
			if(result.succeed == false)
			{
				listener(-1, result.errorMessage, null);
				return ;
			}
			
			string content = Commons.Util.HttpUtil.toString(result);
			try
			{
				AccountLoginResult login_result = Commons.Util.JsonUtil.JsonToObject<AccountLoginResult>(content);
				// Any code other than 0 clears the stored login, so a reply with code 1 makes
				// IsLogin return false.
				m_UserInfo = login_result.code == 0 ? new UserInfo(login_params.user_name, login_result.uid, login_result.session, login_result.key) : null;
				listener(login_result.code, login_result.message, m_UserInfo);
			}
			catch(Exception)
			{
				// The assignment above was not reached, so m_UserInfo keeps its earlier value
				// while the raw body is reported.
				listener(-1, content, null);
				return ;
			}
		}
	}
}
