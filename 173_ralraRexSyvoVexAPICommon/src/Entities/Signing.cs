using System;
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{    
    /// <summary>
    /// Подпись рецепта
    /// </summary>
    public class Signing
    {        
        /// <summary>
        /// Код статуса ошибки
        /// </summary>
        [JsonProperty("statusId")]
        public Nullable<int> StatusId { get; set; }
    }
}
