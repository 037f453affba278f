/*
 * Describes one sale made against a recipe item, with sale date, product, denominator, quantity,
 * price and drugstore. It uses the same itemGuid key as RetailRecipeIssue. DocumentStateName is
 * mapped to a capitalised JSON key, unlike the others.
 */
namespace ralraRex.SyvoVexAPI.Common.Entities
{
    using System;
    using Newtonsoft.Json;

    public class RetailRecipeSale
    {
        [JsonProperty("saleItemGuid")]
        public string SaleItemGuid { get; set; }

        [JsonProperty("itemGuid")]
        public string ItemGuid { get; set; }

        [JsonProperty("saleDate")]
        public DateTime SaleDate { get; set; }

        [JsonProperty("productId")]
        public long? ProductId { get; set; }

        [JsonProperty("denominator")]
        public int Denominator { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("drugstoreId")]
        public int DrugstoreId { get; set; }

        [JsonProperty("DocumentStateName")]
        public string DocumentStateName { get; set; }
    }
}
