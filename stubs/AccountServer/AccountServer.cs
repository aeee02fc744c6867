// Stand-in for the account service that src/Config.cs names: serves register.php and login.php, with the accounts in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class AccountServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string path, appId, appKey;
	readonly Dictionary<string, (string password, string uid)> accounts = new Dictionary<string, (string, string)>();

	public static void Main(string[] args)
	{
		new AccountServer(args[0], args[1], args[2]).Start();
		Console.WriteLine("Account service stand-in at " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public AccountServer(string prefix, string appId, string appKey)
	{
		listener.Prefixes.Add(prefix);
		path = new Uri(prefix).AbsolutePath;
		this.appId = appId;
		this.appKey = appKey;
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Serve()
	{
		try
		{
			while(true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context);
				}
				catch(Exception)
				{
					context.Response.StatusCode = 400;
				}
				context.Response.Close();
			}
		}
		catch(HttpListenerException)
		{
		}
	}

	void Answer(HttpListenerContext context)
	{
		string page = context.Request.Url.AbsolutePath;
		bool register = page == path + "register.php";
		if(!register && page != path + "login.php")
		{
			context.Response.StatusCode = 404;
			return;
		}
		JObject query = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
		string user_name = (string)query["user_name"], password = (string)query["password"];
		object answer;
		if(register)
		{
			if(string.IsNullOrEmpty(user_name) || string.IsNullOrEmpty(password))
				answer = new { code = 1, message = "user_name and password must not be empty" };
			else if(accounts.ContainsKey(user_name))
				answer = new { code = 2, message = "user_name is taken" };
			else
			{
				accounts[user_name] = (password, (accounts.Count + 1).ToString());
				answer = new { code = 0, message = "registered" };
			}
		}
		else if((string)query["app_id"] != appId || (string)query["app_key"] != appKey)
			answer = new { code = 3, message = "unknown app_id or app_key" };
		else if(user_name == null || !accounts.TryGetValue(user_name, out var account) || account.password != password)
			answer = new { code = 4, message = "wrong user_name or password" };
		else
			answer = new { code = 0, message = "logged in", key = Guid.NewGuid().ToString("N"), uid = account.uid, session = Guid.NewGuid().ToString("N") };
		byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(body, 0, body.Length);
	}
}
