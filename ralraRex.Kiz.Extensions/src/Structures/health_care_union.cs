/*
 * One issued position: an sgtin and a sold_part, both plain strings.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция выдачи
    /// </summary>
    [Serializable]
    public class health_care_union
    {
        public string sgtin { get; set; }

        public string sold_part { get; set; }
    }
}
