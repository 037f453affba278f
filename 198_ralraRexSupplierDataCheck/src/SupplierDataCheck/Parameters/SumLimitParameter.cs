/*
 * Holds one non-negative decimal limit for a SumLimitExceedingLogic check. It defaults to 500000
 * and is edited through a money editor that reads and writes it through Value. It is persisted in
 * XML under a Limit node, and every write passes the same range check.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System;
    using System.Xml;

    using Controls;
    using Interfaces;
    using MetaData.Core;
    using SupplierDataCheckLogic;

    internal class SumLimitParameter : ISupplierDataCheckParameter, IDecimalValueEditor
    {
        public SumLimitParameter()
        {
            HasParameters = true; 
            CheckLogic = new SumLimitExceedingLogic();
            // The default of 500000 goes through the validating setter, and it stays until FromXml
            // or the editor changes it.
            Limit = 500000;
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

        private decimal _limit;
        public decimal Limit
        {
            get 
            {
                return _limit;
            }
            set 
            {
                // Zero is accepted and any negative value throws. For example, -1 raises
                // ArgumentOutOfRangeException and leaves the previous limit in place.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Limit", "Значение не может быть меньше нуля");
                }

                _limit = value;
            }
        }

        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                // A new control with a fixed Russian caption is created on every read of Control.
                return new MoneyEditorControl
                {
                    Caption = "Лимит документа (с НДС)"
                };
            }
        }

        public void FromXml(XmlNode root)
        {
            // Loading goes through the Limit setter, so a negative value in XML throws instead of
            // being stored.
            Limit = root.GetDecimal("Limit");
        }

        public void ToXml(XmlNode root)
        {
            root.AddNode("Limit", Limit);
        }

        /// <summary>
        /// Value forwards to Limit, so values written by the editor are checked the same way.
        /// </summary>
        public decimal Value
        {
            get
            {
                return Limit;
            }

            set
            {
                Limit = value;
            }
        }
    }
}
