using System;
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Responses
{
    /// <summary>
    /// Группа сообщений об ошибках
    /// </summary>
    public class ProcessDesc
    {
        /// <summary>
        /// Код статуса ошибки
        /// </summary>
        [JsonProperty("statusId")]
        public int StatusId { get; set; }

        /// <summary>
        /// Код типа ошибки: возможные значения: INF – информационная, WRN – предупреждение, ERR – ошибка
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Текст сообщения об ошибке
        /// </summary>
        [JsonProperty("text")]
        public string Text { get; set; }
    }
}
