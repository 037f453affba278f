using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Фильтр решений о вводе в оборот
    /// </summary>
    [Serializable]
    public class lp_in_circulation_decisions_filter
    {
        public string gtin { get; set; }
    }
}
