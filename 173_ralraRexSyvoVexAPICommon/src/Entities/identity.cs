/*
 * The shared shape of lookup entries that Addition matches by Id, and the base of Contractor.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Identity
    {
        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("provider")]
        public string Provider { get; set; }

        /// <summary>
        /// Nullable; InitData skips entries whose Id has no value. Name feeds the names InitData
        /// copies, and Code feeds DocumentStateCode.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }
    }
}
