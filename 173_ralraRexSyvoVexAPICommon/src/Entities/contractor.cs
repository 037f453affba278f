/*
 * A lookup entry that adds Ogrn to the Identity fields and is matched by Id for LPU and pharmacy
 * names.
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Contractor : Identity
    {
        [JsonProperty("ogrn")]
        public string Ogrn { get; set; }
    }
}
