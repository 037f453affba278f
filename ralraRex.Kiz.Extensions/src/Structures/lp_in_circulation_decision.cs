using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Решение о вводе в оборот
    /// </summary>
    [Serializable]
    public class lp_in_circulation_decision
    {
        public string gtin { get; set; }

        public string series_number { get; set; }

        public string op_exec_date { get; set; }
    }
}
