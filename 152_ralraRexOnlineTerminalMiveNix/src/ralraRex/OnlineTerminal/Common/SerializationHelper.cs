/*
 * Serializes any value to a JSON string with Json.NET's default settings.
 */
using Newtonsoft.Json;

namespace ralraRex.OnlineTerminal.Common
{
    public static class SerializationHelper
    {
        public static string JsonSerialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
