/*
 * Lookup outcome: found as a bool, plus sgtin and sscc strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Результат поиска КИЗ
    /// </summary>
    [Serializable]
    public class kiz_info_result
    {
        public bool found { get; set; }

        public string sgtin { get; set; }

        public string sscc { get; set; }
    }
}
