/*
 * Holds one decimal percent setting for a MinPercMarkupOfOutsideOrdersLogic check. It defaults to
 * 10 and is edited through a numeric editor that reads and writes it through Value. It is
 * persisted in XML under a Percent node.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using Controls;
    using Interfaces;
    using MetaData.Core;
    using SupplierDataCheckLogic;

    internal class MinPercMarkupOfOutsideOrdersParameter : ISupplierDataCheckParameter, IDecimalValueEditor
    {
        public bool HasParameters
        {
            get;
            private set;
        }

        public ISupplierDataCheckLogic CheckLogic
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the other properties, Percent has a public setter, so it can also be set
        /// directly, not only through Value or FromXml.
        /// </summary>
        public decimal Percent
        {
            get; 
            set;
        }

        public MinPercMarkupOfOutsideOrdersParameter()
        {
            HasParameters = true;
            CheckLogic = new MinPercMarkupOfOutsideOrdersLogic();
            // The default of 10 stays until FromXml or the editor replaces it.
            Percent = 10;
        }

        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                // A new control with a fixed Russian caption is built on every read of Control.
                return new NumericEditorControl
                {
                    Caption = "Минимальный процент наценки"
                };
            }
        }

        public void FromXml(XmlNode root)
        {
            // This overwrites the constructor default with whatever decimal the Percent node
            // holds.
            Percent = root.GetDecimal("Percent");
        }
    
        public void ToXml(XmlNode root)
        {
            root.AddNode("Percent", Percent);
        }

        /// <summary>
        /// Value is a plain pass-through to Percent, so the editor and the XML methods share one
        /// stored number.
        /// </summary>
        public decimal Value
        {
            get
            {
                return Percent;
            }

            set
            {
                Percent = value;
            }
        }
    }
}
