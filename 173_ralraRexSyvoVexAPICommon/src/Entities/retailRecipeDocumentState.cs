/*
 * A document state given by id and code, used inside RetailRecipeFilter.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class RetailRecipeDocumentState
    {
        /// <summary>
        /// A plain long, unlike the nullable Id of Identity.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
