/*
 * Holds the code and message parsed from a registration reply.
 */
namespace Prisatia
{
	class AccountResult
	{
		public int code;
		public string message;

		public AccountResult()
		{

		}
		public AccountResult(int code, string message)
		{
			this.code = code;
			this.message = message;
		}
	}
}
