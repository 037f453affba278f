/*
 * Pharmacy data read from JSON by guid, id, code and name.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Drugstore
    {
        [JsonProperty("guid")]
        public string Guid { get; set; }

        /// <summary>
        /// A plain long, so it reads as 0 when the key is absent.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
