/*
 * One per-row status entry with error status ids, returned recipe GUID data and the row number.
 * GetResponseMessages resolves each error's StatusId against ProcessDesc.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    public class ProcessStatus
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        [JsonProperty("errors")]
        public List <Errors> Errors { get; set; }

        [JsonProperty("returns")]
        public Return Returns { get; set; }

        /// <summary>
        /// Номер строки
        /// </summary>
        [JsonProperty("row")]
        public int Row { get; set; }
    }
}
