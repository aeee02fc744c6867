/*
 * Exercises the platform end to end against the stub AccountServer, started once for the test
 * class on a free loopback port. Each test gets a reset and initialized platform, and the Register
 * and Login helpers turn listener callbacks into return values, with code 99 meaning no callback
 * came.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Prisatia;
using Xunit;

public class ToyPlatformTests
{
	static readonly AccountServer server;
	Toy_Platform platform;

	static ToyPlatformTests()
	{
		// Port 0 lets the system pick a free port; the probe only reads that port and releases it
		// for the HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/Account/src/process/";
		probe.Stop();
		// The trailing slash matters: the stub matches requests against this path plus
		// register.php or login.php.
		Environment.SetEnvironmentVariable("ACCOUNT_SERVER_URL", prefix);
		// Must match the 7 and test-key given to Initialize, or every login gets code 3 from the
		// stub.
		server = new AccountServer(prefix, "7", "test-key");
		server.Start();
	}

	public ToyPlatformTests()
	{
		Toy_Platform.ResetInstance();
		platform = Toy_Platform.GetInstance();
		platform.Initialize(7, "test-key");
	}

	(int code, string message) Register(string user_name, string password)
	{
		(int, string) answer = (99, null);
		// 99 is outside the stub's codes, so it means the listener had not run when Register
		// returned.
		platform.Register(user_name, password, (code, message, name, pass) => answer = (code, message));
		return answer;
	}

	(int code, string message, UserInfo userInfo) Login(string user_name, string password)
	{
		(int, string, UserInfo) answer = (99, null, null);
		platform.Login(user_name, password, (code, message, userInfo) => answer = (code, message, userInfo));
		return answer;
	}

	static string NewName()
	{
		return Guid.NewGuid().ToString("N");
	}

	[Fact]
	public void RegisterThenLoginHoldsTheSession()
	{
		string name = NewName();
		Assert.Equal(0, Register(name, "secret").code);
		var login = Login(name, "secret");
		Assert.Equal(0, login.code);
		Assert.Equal(name, login.userInfo.user);
		Assert.False(string.IsNullOrEmpty(login.userInfo.uid));
		Assert.False(string.IsNullOrEmpty(login.userInfo.session));
		Assert.True(platform.IsLogin());
		Assert.Equal(login.userInfo.uid, platform.GetUID());
		Assert.Equal(login.userInfo.session, platform.GetSession());
	}

	[Fact]
	public void RefusalsReachTheListenerWithTheServiceCode()
	{
		string name = NewName();
		Register(name, "secret");
		var taken = Register(name, "other");
		var empty = Register(NewName(), "");
		var wrong = Login(name, "wrong");
		Assert.Equal((2, "user_name is taken"), taken);
		Assert.Equal((1, "user_name and password must not be empty"), empty);
		Assert.Equal(4, wrong.code);
		Assert.Equal("wrong user_name or password", wrong.message);
		Assert.Null(wrong.userInfo);
		Assert.False(platform.IsLogin());
	}

	[Fact]
	public void ReLoginGivesANewSessionAndQuitEndsIt()
	{
		string name = NewName();
		Register(name, "secret");
		string first = Login(name, "secret").userInfo.session;
		// The stub makes a new GUID session on each successful login, so a relogin must change it.
		platform.ReLogin(name, "secret", (code, message, userInfo) => { });
		Assert.NotEqual(first, platform.GetSession());
		Assert.True(platform.IsLogin());
		platform.Quit();
		Assert.False(platform.IsLogin());
		Assert.Equal("", platform.GetUID());
		Assert.Equal("", platform.GetSession());
	}

	[Fact]
	public void BeforeInitializeNoListenerIsCalled()
	{
		Toy_Platform.ResetInstance();
		platform = Toy_Platform.GetInstance();
		Assert.Equal(99, Register(NewName(), "secret").code);
		Assert.Equal(99, Login(NewName(), "secret").code);
	}

	[Fact]
	public void UnreachableServiceGivesMinusOne()
	{
		// The finally restarts the shared server because the other tests still need it.
		server.Stop();
		try
		{
			var login = Login(NewName(), "secret");
			Assert.Equal(-1, login.code);
			Assert.False(string.IsNullOrEmpty(login.message));
		}
		finally
		{
			server.Start();
		}
	}
}
