/*
 * The outcome of one check on a recipe: status ids, filter ids and the procedure name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class RetailRecipeCheck
    {
        /// <summary>
        /// Each id is looked up in the process descriptions of the service result to pick a message
        /// text and type.
        /// </summary>
        [JsonProperty("statusIds")]
        public List<long> StatusIds { get; set; }

        [JsonProperty("filterIds")]
        public List<long> FilterIds { get; set; }

        [JsonProperty("proc")]
        public string Proc { get; set; }
    }
}
