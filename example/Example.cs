/*
 * Drives the platform from the command line through initialize, register, login, a status
 * printout, re-login and quit, printing each listener's code and message to the console.
 */
using System;
using Prisatia;

class Example
{
	static void Main(string[] args)
	{
		// Needs at least four arguments or the indexing throws, and args[0] must parse as an int
		// for Initialize.
		string user_name = args[2], password = args[3];
		Toy_Platform platform = Toy_Platform.GetInstance();
		platform.Initialize(int.Parse(args[0]), args[1]);
		platform.Register(user_name, password, (code, message, name, pass) => Console.WriteLine("Register: " + code + " " + message));
		LoginListener print = (code, message, userInfo) => Console.WriteLine("Login: " + code + " " + message);
		platform.Login(user_name, password, print);
		Console.WriteLine("IsLogin: " + platform.IsLogin() + ", uid: " + platform.GetUID() + ", session: " + platform.GetSession());
		platform.ReLogin(user_name, password, print);
		Console.WriteLine("session after ReLogin: " + platform.GetSession());
		platform.Quit();
		Console.WriteLine("IsLogin after Quit: " + platform.IsLogin());
	}
}
