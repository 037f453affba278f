/*
 * Holds an ul part and an fl part. Both are null until set, and XmlSerializer leaves a null one
 * out.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Организация, осуществляющая уничтожение
    /// </summary>
    [Serializable]
    public class destruction_org
    {
        public destruction_org_ul ul { get; set; }

        public destruction_org_fl fl { get; set; }
    }
}
