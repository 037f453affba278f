using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Контроль договоров (системная опция, XML): можно ли сохранять приход сверх суммы договора и
    /// каким ролям.
    /// </summary>
    [Serializable]
    public class SysOptionContractControl
    {
        public bool AllowSavingInvoiceWithSumExcess { get; set; }

        /// <summary>Роли, которым разрешено превышение.</summary>
        public List<string> Roles { get; set; } = new List<string>();

        public static SysOptionContractControl FromXml(string xml)
        {
            return string.IsNullOrEmpty(xml) ? new SysOptionContractControl() : Utils.FromXml<SysOptionContractControl>(xml);
        }

        public string ToXml()
        {
            return Utils.ToXml(this);
        }
    }
}
