/*
 * Outcome of one HTTP post: success flag, exception text, or response bytes.
 */
namespace Commons.Util
{
	class HttpProcessResult
	{
		public bool succeed;
		public string errorMessage;
		public byte[] data;
	}
}
