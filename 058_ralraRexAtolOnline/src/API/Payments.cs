/*
 * Payment list that Json.NET writes as {"items": [{"type": n, "sum": d}]}, with an integer type
 * and a decimal sum per entry.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

namespace ralraRex.AtolOnline.API
{

    public class Payments
    {
        [JsonProperty("items")]
        public List<PaymentItem> Items { get; set; }
    }

    public class PaymentItem
    {
        [JsonProperty("type")]
        public int Type { get; set; }
        [JsonProperty("sum")]
        public decimal Sum { get; set; }
    }
}
