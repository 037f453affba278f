/*
 * Plain data holder for one payment line of a cheque. Its public auto-properties match the payment
 * columns and default to zero, Guid.Empty or null. ToXml writes each of them as a child node of
 * the given root through the aliased MetaData.Core Utils.AddNode. TYPE_PAYMENT and SEPARATE_TYPE
 * are kept here as raw strings, with no enum conversion.
 */
#region Using Directives

using System;
using ralraRex.Common;
using ralraRex.Interfaces;
using System.Xml;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

#endregion 

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Класс Бизнес объекта CHEQUE_PAYMENT. CHEQUE_PAYMENT.cs
    /// </summary>
    public class CHEQUE_PAYMENT
    {
        #region Public Properties
        
        public long ID_CHEQUE_PAYMENT { get; set; }
        
        public Guid ID_CHEQUE_GLOBAL { get; set; }
        
        public string TYPE_PAYMENT { get; set; }
        
        public string CARD_NUMBER { get; set; }
        
        public decimal SUMM { get; set; }
        
        public string PAYMENT_TYPE_NAME { get; set; }

        public string SEPARATE_TYPE { get; set; }
        #endregion
        /// <summary>
        /// Each call appends one element named after its column, so the element order in the XML
        /// follows the order of these calls.
        /// </summary>
        public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "ID_CHEQUE_PAYMENT", this.ID_CHEQUE_PAYMENT);
            Utils.AddNode(root, "ID_CHEQUE_GLOBAL", this.ID_CHEQUE_GLOBAL);
            Utils.AddNode(root, "TYPE_PAYMENT", this.TYPE_PAYMENT);
            Utils.AddNode(root, "CARD_NUMBER", this.CARD_NUMBER);
            Utils.AddNode(root, "SUMM", this.SUMM);
            Utils.AddNode(root, "PAYMENT_TYPE_NAME", this.PAYMENT_TYPE_NAME);
            Utils.AddNode(root, "SEPARATE_TYPE", this.SEPARATE_TYPE);
        }
    }
}
