/*
 * Pairs a recipe GUID with a RetailRecipeDocumentState, serialized as recipeGuid and
 * documentState.
 */
namespace ralraRex.SyvoVexAPI.Common.Entities
{
    using Newtonsoft.Json;
    
    public class RetailRecipeStateChange
    {
        [JsonProperty("recipeGuid")]
        public string RecipeGuid { get; set; }

        [JsonProperty("documentState")]
        public RetailRecipeDocumentState RetailRecipeDocumentState { get; set; }
    }
}
