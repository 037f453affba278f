/*
 * Holds one decimal accuracy setting for a VatDoesNotMatchNoVatLogic check. The value defaults to
 * 0.01 and is persisted in XML under an Accuracy node. It is edited through a money editor, which
 * reads and writes it through Value.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System;
    using System.Xml;

    using Controls;
    using Interfaces;
    using MetaData.Core;
    using SupplierDataCheckLogic;

    internal class CalcAccuracyParameter : ISupplierDataCheckParameter, IDecimalValueEditor
    {
        public CalcAccuracyParameter()
        {
            CheckLogic = new VatDoesNotMatchNoVatLogic();
            HasParameters = true;
            // This default applies only until FromXml or an editor assigns a new value.
            Accuracy = 0.01M;
        }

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

        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                // A new control is returned on every read, captioned with a fixed Russian label.
                return new MoneyEditorControl
                {
                    Caption = "Точность вычисления"
                };
            }
        }

        private decimal _accuracy;
        public decimal Accuracy
        {
            get
            {
                return _accuracy;
            }

            set
            {
                // Zero is accepted and any negative value throws. For example, -0.01 raises
                // ArgumentOutOfRangeException and leaves the previous value in place.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Accuracy", "Значение не может быть меньше нуля");
                }

                _accuracy = value;
            }
        }

        /// <summary>
        /// Value forwards to Accuracy, so values written by the editor go through the same
        /// non-negative check.
        /// </summary>
        public decimal Value
        {
            get
            {
                return Accuracy;
            }

            set
            {
                Accuracy = value;
            }
        }

        public void FromXml(XmlNode root)
        {
            // Loading goes through the Accuracy setter, so a negative value stored in XML throws
            // here.
            Accuracy = root.GetDecimal("Accuracy");
        }

        public void ToXml(XmlNode root)
        {
            root.AddNode("Accuracy", Accuracy);
        }
    }
}
