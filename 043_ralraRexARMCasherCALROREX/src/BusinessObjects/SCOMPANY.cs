/*
 * Holds a company entry with an id, code, name, discount percentage and two message texts. ToXml
 * writes all six as child nodes of root in a fixed order.
 */
using System;

using ralraRex.CommonEx.Base.ObjectController;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasher_CALROREX.BusinessObjects
{
    /// <summary>
    /// Страховая компания
    /// </summary>
    public class SCOMPANY : IBusinessObject
    {
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_SCOMPANY", ID_SCOMPANY);
            Utils.AddNode(root, "CODE", CODE);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "PERCENT_DISCOUNT_APT", PERCENT_DISCOUNT_APT);
            Utils.AddNode(root, "MESSAGE_ON_SCAN", MESSAGE_ON_SCAN);
            Utils.AddNode(root, "MESSAGE_ON_CHEQUE", MESSAGE_ON_CHEQUE);
        }

        long id_scompany;
        public long ID_SCOMPANY
        {
            get { return id_scompany; }
            set { id_scompany = value; }
        }

        string code;
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }

        string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Stored and exported exactly as given; no calculation in this class uses it.
        /// </summary>
        decimal percent_discount_apt;
        public decimal PERCENT_DISCOUNT_APT
        {
            get { return percent_discount_apt; }
            set { percent_discount_apt = value; }
        }

        public string MESSAGE_ON_SCAN { get; set; }

        public string MESSAGE_ON_CHEQUE { get; set; }

        #region IBusinessObject Members

        /// <summary>
        /// RowGuid is always Guid.Empty, so rows are told apart by RowId, which is ID_SCOMPANY, and
        /// shown by NAME.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return id_scompany; }
        }

        public string RowText
        {
            get { return name; }
        }

        #endregion
    }
}
