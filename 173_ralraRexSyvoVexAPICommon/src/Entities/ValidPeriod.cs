using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{    
    /// <summary>
    /// Срок действия рецепта
    /// </summary>
    public class ValidPeriod : Identity
    {        
        /// <summary>
        /// Срок действия
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
