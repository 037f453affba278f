using System;
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    /// <summary>
    /// Продажа товара по рецепту
    /// </summary>
    public class Sale
    {
        /// <summary>
        /// Код статуса ошибки
        /// </summary>
        [JsonProperty("statusId")]
        public Nullable<int> StatusId { get; set; }
    }
}
