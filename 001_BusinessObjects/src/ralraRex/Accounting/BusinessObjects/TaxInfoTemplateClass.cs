/*
 * Holds one tax entry and copies it to and from XML under the element names ID_TAX, SUM_VAT and
 * IS_INCLUDE, which differ from the property names.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.BusinessObjects
{
    public class TaxInfoTemplateClass

    {
        private long idTaxType;
        private decimal valueTaxType;
        private decimal sum_vat;
        private bool includeVat;

        public long IdTaxType
        {
            get { return idTaxType; }
            set { idTaxType = value; }
        }

        /// <summary>
        /// Left out of ToXml and FromXml, so this value is kept only in memory.
        /// </summary>
        public decimal ValueTaxType
        {
            get { return valueTaxType; }
            set { valueTaxType = value; }
        }

        public decimal SumVat
        {
            get { return sum_vat; }
            set { sum_vat = value; }
        }

    
        public bool IncludeVat
        {
            get { return includeVat; }
            set { includeVat = value; }
        }



        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_TAX", IdTaxType);
            Utils.AddNode(node, "SUM_VAT", SumVat);
            Utils.AddNode(node, "IS_INCLUDE", IncludeVat);
        }
        /// <summary>
        /// Reads the same three elements that ToXml writes and leaves ValueTaxType untouched. For
        /// example, a new instance still has 0 after loading.
        /// </summary>
        public void FromXml(XmlNode node)
        {
            IdTaxType = Utils.GetLong(node, "ID_TAX");
            SumVat = Utils.GetDecimal(node, "SUM_VAT");
            IncludeVat = Utils.GetBool(node, "IS_INCLUDE");

        }


    }
}
