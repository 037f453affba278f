using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Зачёт предоплаты по позиции чека: позиция чека предоплаты (источник), позиция, в которой
    /// предоплата зачтена (назначение), и зачтённая сумма.
    /// </summary>
    [Serializable]
    public class PrepaymentSource : ICloneable
    {
        public Guid PrepaymentItemSource { get; set; }

        public Guid PrepaymentItemDestination { get; set; }

        public decimal Summ { get; set; }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_CHEQUE_ITEM_SOURCE_GLOBAL", PrepaymentItemSource);
            Utils.AddNode(root, "ID_CHEQUE_ITEM_DESTINATION_GLOBAL", PrepaymentItemDestination);
            Utils.AddNode(root, "SUMM", Summ);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
