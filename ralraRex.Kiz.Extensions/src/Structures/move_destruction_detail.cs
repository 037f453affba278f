/*
 * One destroyed position, holding string sgtin, sscc, decision, destruction type and reason;
 * XmlSerializer leaves out any of these that are null.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция уничтожения
    /// </summary>
    [Serializable]
    public class move_destruction_detail
    {
        public string sgtin { get; set; }

        public string sscc { get; set; }

        public string decision { get; set; }

        public string destruction_type { get; set; }

        public string reason_for_destruction { get; set; }
    }
}
