/*
 * Product data from JSON; its Code is a long here, unlike the string Code of Identity.
 */
namespace ralraRex.SyvoVexAPI.Common.Entities
{
    using Newtonsoft.Json;
    using System;

    public class Product
    {
        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("code")]
        public long Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("provider")]
        public string Provider { get; set; }

        /// <summary>
        /// Nullable; the two Guid properties below carry no JSON key and are not read by Addition.
        /// </summary>
        [JsonProperty("id")]
        public long? Id { get; set; }

        public Guid IdLotGlobal { get; set; }

        public Guid IdGoodsGlobal { get; set; }
    }
}
