using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос решений о вводе в оборот
    /// </summary>
    [Serializable]
    public class lp_in_circulation_decisions_request
    {
        public lp_in_circulation_decisions_filter filter { get; set; }

        public int? start_from { get; set; }

        public int? count { get; set; }
    }
}
