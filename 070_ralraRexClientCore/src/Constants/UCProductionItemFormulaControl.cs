/*
 * Edits three formulas stored together as XML in one system option value.
 * ProductionItemFormulaCollection carries the three strings between the XML and the three
 * UCFormula editors. Object2Control parses the option value into a collection and copies its
 * formulas into the editors; Control2Object copies the editors into a new collection and
 * serializes it back. Each editor offers the calculation-context members as insert buttons, minus
 * one member per editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml;

namespace ralraRex.Client.Core.Constants
{
    public class ProductionItemFormulaCollection
    {
        [XmlProperty("SumFormula")]
        public string SumFormula { get; set; }
        [XmlProperty("AdpriceSalFormula")]
        public string AdpriceSalFormula { get; set; }
        [XmlProperty("TariffFormula")]
        public string TariffFormula { get; set; }

        /// <summary>
        /// Any failure while loading or deserializing, including malformed XML, yields null instead
        /// of an exception.
        /// </summary>
        public static ProductionItemFormulaCollection FromXml(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                return (ProductionItemFormulaCollection)ObjectXmlSerializer.FromXml(doc, typeof(ProductionItemFormulaCollection));
            }
            catch
            {
                return null;
            }
        }
    }

    public partial class UCProductionItemFormulaControl : UserControl, ISysOptionEditor
    {
        public UCProductionItemFormulaControl()
        {
            InitializeComponent();
            // The filters drop Sum, AdpriceSal and TariffItem from the buttons of ucSumFormula,
            // ucAdpriceSalFormula and ucTariffFormula respectively.
            ucSumFormula.Members = ProductionItemFormulaCalculationContext.GetMembers(x => x.Name != "Sum").ToArray();
            ucAdpriceSalFormula.Members = ProductionItemFormulaCalculationContext.GetMembers(x => x.Name != "AdpriceSal").ToArray();
            ucTariffFormula.Members = ProductionItemFormulaCalculationContext.GetMembers(x => x.Name != "TariffItem").ToArray();
        }

        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            ProductionItemFormulaCollection collection = ProductionItemFormulaCollection.FromXml(item.VALUE);
            // On a null result the editors keep whatever formulas they already showed.
            if (collection != null)
            {
                ucSumFormula.Formula = collection.SumFormula;
                ucAdpriceSalFormula.Formula = collection.AdpriceSalFormula;
                ucTariffFormula.Formula = collection.TariffFormula;
            }
        }

        public void Control2Object(SYS_OPTION item)
        {
            ProductionItemFormulaCollection collection = new ProductionItemFormulaCollection();
            collection.SumFormula = ucSumFormula.Formula;
            collection.AdpriceSalFormula = ucAdpriceSalFormula.Formula;
            collection.TariffFormula = ucTariffFormula.Formula;

            // All three formulas are rewritten together, replacing the whole previous value.
            item.VALUE = ObjectXmlSerializer.ToXml(collection).InnerXml;
        }
    }
}
