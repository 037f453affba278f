/*
 * Sale request body carrying a client id and a RecipeSale list. Recipes has no JsonProperty, so it
 * keeps its C# name.
 */
namespace ralraRex.SyvoVexAPI.Common.Requests
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using ralraRex.SyvoVexAPI.Common.Entities;
    
    public class RetailRecipeSaleRequest
    {
        [JsonProperty("clientId")]
        public string СlientId { get; set; }

        public List<RecipeSale> Recipes { get; set; }
    }
}
