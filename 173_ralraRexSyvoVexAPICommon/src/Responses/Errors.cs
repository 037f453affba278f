using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Responses
{    
    /// <summary>
    /// Код ошибки
    /// </summary>
    public class Errors
    {        
        /// <summary>
        /// Код статуса ошибки
        /// </summary>
        [JsonProperty("statusId")]
        public int StatusId { get; set; }
        
        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
