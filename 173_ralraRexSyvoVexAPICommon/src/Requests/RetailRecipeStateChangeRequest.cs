/*
 * State-change request body pairing a client id with a list of RetailRecipeStateChange entries,
 * serialized as clientId and recipes.
 */
namespace ralraRex.SyvoVexAPI.Common.Requests
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using ralraRex.SyvoVexAPI.Common.Entities;

    public class RetailRecipeStateChangeRequest
    {
        [JsonProperty("clientId")]
        public string СlientId { get; set; }

        [JsonProperty("recipes")]
        public List<RetailRecipeStateChange> Recipes { get; set; }
    }
}
