/*
 * Destroying organization: a fias_addr string plus ul and fl identity objects, and a null one of
 * these is not written.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Организация, осуществляющая уничтожение
    /// </summary>
    [Serializable]
    public class move_destruction_org
    {
        public string fias_addr { get; set; }

        public move_destruction_org_ul ul { get; set; }

        public move_destruction_org_fl fl { get; set; }
    }
}
