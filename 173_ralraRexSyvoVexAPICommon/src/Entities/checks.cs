/*
 * Groups signing and sale lists under the JSON keys "signing" and "sale".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Checks
    {
        [JsonProperty("signing")]
        public List<Signing> Signing { get; set; }

        [JsonProperty("sale")]
        public List<Sale> Sale { get; set; }
    }
}
