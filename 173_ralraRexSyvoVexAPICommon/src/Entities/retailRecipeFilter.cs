/*
 * Criteria for selecting recipes: recipe guid, patient, document state, issue date range and sale
 * date.
 */
using Newtonsoft.Json;
using System;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class RetailRecipeFilter
    {
        [JsonProperty("recipeGuid")]
        public string RecipeGuid { get; set; }

        [JsonProperty("people")]
        public People People { get; set; }

        [JsonProperty("documentState")]
        public RetailRecipeDocumentState DocumentState { get; set; }

        [JsonProperty("issueDateRange")]
        public IssueDateRange IssueDateRange { get; set; }

        /// <summary>
        /// Named SaleDate but sent under "onSaleDate"; as a non-nullable DateTime it holds
        /// DateTime.MinValue when never set.
        /// </summary>
        [JsonProperty("onSaleDate")]
        public DateTime SaleDate { get; set; }
    }
}
