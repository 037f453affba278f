/*
 * One VAT entry written as JSON with a string "type" and a decimal "sum".
 */
using Newtonsoft.Json;
using System;

namespace ralraRex.AtolOnline.API
{
    public class Vat
    {
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("sum")]
        public decimal Sum { get; set; }
    }
}
