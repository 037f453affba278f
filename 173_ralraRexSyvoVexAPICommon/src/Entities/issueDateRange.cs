/*
 * A begin and end date pair used as the issue date range of RetailRecipeFilter.
 */
using Newtonsoft.Json;
using System;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class IssueDateRange
    {
        [JsonProperty("begin")]
        public DateTime Begin { get; set; }

        [JsonProperty("end")]
        public DateTime End { get; set; }
    }
}
