/*
 * Wraps Newtonsoft.Json to turn objects into JSON text and back into a given type.
 */
using Newtonsoft.Json;

namespace Commons.Util
{
	static class JsonUtil
	{
		public static string ObjectToJson(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public static T JsonToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
