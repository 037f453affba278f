/*
 * One sale of a recipe item, with its product, pack amounts, price and the pharmacy where it
 * happened.
 */
namespace ralraRex.SyvoVexAPI.Common.Entities
{
    using Newtonsoft.Json;
    using System;

    public class RecipeSale
    {
        /// <summary>
        /// Item and recipe guids are kept as plain strings.
        /// </summary>
        [JsonProperty("itemGuid")]
        public string ItemGuid { get; set; }

        [JsonProperty("recipeGuid")]
        public string RecipeGuid { get; set; }

        [JsonProperty("saleDate")]
        public DateTime SaleDate { get; set; }

        [JsonProperty("product")]
        public Product Product { get; set; }

        /// <summary>
        /// Denominator and Quantity are plain ints, so either reads as 0 when absent from JSON.
        /// </summary>
        [JsonProperty("denominator")]
        public int Denominator { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// A nested Drugstore object, not an id.
        /// </summary>
        [JsonProperty("drugstore")]
        public Drugstore Drugstore { get; set; }
    }
}
