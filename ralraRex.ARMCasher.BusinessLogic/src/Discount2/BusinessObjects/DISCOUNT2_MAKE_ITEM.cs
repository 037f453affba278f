/*
 * Records one discount given to a cheque item and writes it into the cheque XML. Each instance
 * gets a new global id when created. ToXml adds child nodes to the given node and leaves out link
 * ids that are Guid.Empty. Clone makes a shallow copy that keeps the same id.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Скидка, предоставленная на позицию чека программой дисконтирования: AMOUNT — сумма скидки
    /// на всю позицию.
    /// </summary>
    public class DISCOUNT2_MAKE_ITEM : ICloneable
    {
        /// <summary>
        /// A new Guid per instance means separately created items never share an id unless it is
        /// reassigned.
        /// </summary>
        public Guid ID_DISCOUNT2_MAKE_ITEM_GLOBAL { get; set; } = Guid.NewGuid();

        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_CARD_TYPE_GLOBAL { get; set; }

        public Guid ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL { get; set; }

        /// <summary>Сумма скидки на позицию.</summary>
        public decimal AMOUNT { get; set; }

        /// <summary>Вид скидки (код программы).</summary>
        public string TYPE { get; set; }

        public string DISCOUNT2_NAME { get; set; }

        /// <summary>Номер дисконтной карты.</summary>
        public string BARCODE { get; set; }

        /// <summary>Текст для кассира.</summary>
        public string INFO_CASHIER { get; set; }

        /// <summary>Текст в чек.</summary>
        public string INFO_CHEQUE { get; set; }

        /// <summary>Текст скидки печатается у позиции.</summary>
        public bool INFO_ON_ITEM { get; set; }

        /// <summary>Не печатать текст скидки в чеке.</summary>
        public bool DISABLE_PRINT_DISCOUNT_TEXT { get; set; }

        /// <summary>Скидка в XML чека (узел DISCOUNT_MAKE_ITEM), пустые ключи не пишутся.</summary>
        public void ToXml(XmlNode root)
        {
            // The item's own id and the cheque item id are always written, even when they are
            // Guid.Empty.
            Utils.AddNode(root, "ID_DISCOUNT2_MAKE_ITEM_GLOBAL", ID_DISCOUNT2_MAKE_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_CHEQUE_ITEM_GLOBAL", ID_CHEQUE_ITEM_GLOBAL);
            // The optional links (program, card, card type, policy) get a node only when set, so
            // an unset link is an absent node rather than an empty Guid.
            if (ID_DISCOUNT2_PROGRAM_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DISCOUNT2_PROGRAM_GLOBAL", ID_DISCOUNT2_PROGRAM_GLOBAL);
            if (ID_DISCOUNT2_CARD_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DISCOUNT2_CARD_GLOBAL", ID_DISCOUNT2_CARD_GLOBAL);
            if (ID_DISCOUNT2_CARD_TYPE_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DISCOUNT2_CARD_TYPE_GLOBAL", ID_DISCOUNT2_CARD_TYPE_GLOBAL);
            if (ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL", ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL);
            // The amount, the text fields and the two flags are written whatever their values.
            Utils.AddNode(root, "AMOUNT", AMOUNT);
            Utils.AddNode(root, "TYPE", TYPE);
            Utils.AddNode(root, "DISCOUNT2_NAME", DISCOUNT2_NAME);
            Utils.AddNode(root, "BARCODE", BARCODE);
            Utils.AddNode(root, "INFO_CASHIER", INFO_CASHIER);
            Utils.AddNode(root, "INFO_CHEQUE", INFO_CHEQUE);
            Utils.AddNode(root, "INFO_ON_ITEM", INFO_ON_ITEM);
            Utils.AddNode(root, "DISABLE_PRINT_DISCOUNT_TEXT", DISABLE_PRINT_DISCOUNT_TEXT);
        }

        /// <summary>
        /// MemberwiseClone copies every property, including ID_DISCOUNT2_MAKE_ITEM_GLOBAL, so a
        /// clone carries the original's id. All members are value types or strings, so the copy
        /// does not share mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
