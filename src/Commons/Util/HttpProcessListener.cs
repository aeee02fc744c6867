/*
 * Callback that httpPostSync calls with the outcome and the caller's args, passed on unchanged.
 */
namespace Commons.Util
{
	delegate void HttpProcessListener(HttpProcessResult result, object args);
}
