/*
 * Posts JSON through one shared HttpClient, blocking until the body is read, and hands the outcome
 * to the listener before returning; toString decodes a body as UTF-8.
 */
using System;
using System.Net.Http;
using System.Text;

namespace Commons.Util
{
	static class HttpUtil
	{
		static readonly HttpClient client = new HttpClient();

		public static void httpPostSync(string url, string content, HttpProcessListener listener, object args)
		{
			HttpProcessResult result = new HttpProcessResult();
			try
			{
				HttpResponseMessage response = client.PostAsync(url, new StringContent(content, Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
				// A non-success status throws here, so it reaches the catch with succeed false and
				// data null.
				response.EnsureSuccessStatusCode();
				result.data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				result.succeed = true;
			}
			catch(Exception e)
			{
				result.errorMessage = e.Message;
			}
			listener(result, args);
		}

		public static string toString(HttpProcessResult result)
		{
			return Encoding.UTF8.GetString(result.data);
		}
	}
}
