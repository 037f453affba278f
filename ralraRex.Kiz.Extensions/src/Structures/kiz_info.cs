/*
 * Serializable KIZ lookup record holding a result, an sgtin and an sscc_down, all null until set.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Информация о КИЗ
    /// </summary>
    [Serializable]
    public class kiz_info
    {
        public kiz_info_result result { get; set; }

        public kiz_info_sgtin sgtin { get; set; }

        public kiz_info_sscc_down sscc_down { get; set; }
    }
}
