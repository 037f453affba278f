/*
 * Plain name/value pair that Json.NET writes and reads as a JSON object with "name" and "value"
 * keys.
 */
using Newtonsoft.Json;

namespace ralraRex.AtolOnline.API
{
    public class AdditionalUserProps
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
