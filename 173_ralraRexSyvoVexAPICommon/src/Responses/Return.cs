using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Responses
{    
    /// <summary>
    /// Service reply for a row. The guid and its Specified flag are sent as separate JSON fields.
    /// </summary>
    public class Return
    {        
        /// <summary>
        /// Внутренний уникальный идентификатор рецепта во внешней системе (GUID)
        /// </summary>
        [JsonProperty("recipeGuid")]
        public string RecipeGuid { get; set; }
        
        /// <summary>
        /// Признак наличия внутреннего уникального идентификатора рецепта
        /// (переменная необходима для дальнейшей сериализации в десериализации с помощью Newtonsoft.Json)
        /// </summary>
        [JsonProperty("recipeGuidSpecified")]
        public bool RecipeGuidSpecified { get; set; }
    }
}
