/*
 * A tax type select control bound to the TAX_TYPE plugin that also exposes the chosen type's rate.
 * OnCancelValueChanging keeps the cached _taxType in step with the accepted value, and TaxRate
 * reads from that cache. Setting TaxRate looks up a tax type by rate and selects it by Id, or
 * clears the value when none is found.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryControl
{
    [DesignerCategory("Code")]
    public class ucTaxTypeSelect : ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl
    {
        public override string PluginMnemocode
        {
            get
            {
                return "TAX_TYPE";
            }
        }
        

        /// <summary>
        /// Hidden from the designer's property grid and not serialized, so it is set only from
        /// code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public decimal? TaxRate
        {
            get
            {
                if (_taxType != null)
                {
                    return _taxType.TAX_RATE;
                }

                return null;
            }
            set
            {
                var taxType = LoadTaxType(value);
                if (taxType == null)
                {
                    base.Value = null;
                    return;
                }
                this.Id = taxType.ID_TAX_TYPE;
            }
        }

        private TAX_TYPE _taxType;

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var oldType = _taxType;

            // Новое значение
            _taxType = LoadTaxType(value);

            bool cancel = base.OnCancelValueChanging(value);
            if (cancel)
            {
                // Восстанавливаем значение
                _taxType = oldType;
            }
            return cancel;
        }

        private TAX_TYPE LoadTaxType(decimal? value)
        {
            if (!value.HasValue) return null;

            var taxTypeBL = new TAX_TYPE_BL2();
            return taxTypeBL.FindTaxTypeWithRate(value.Value, 0m);
        }

        private TAX_TYPE LoadTaxType(DataRowItem value)
        {
            if (value == null) return null;

            long id = value.Id;
            var taxTypeBL = new TAX_TYPE_BL2();
            return taxTypeBL.Load(id);
        }
    }
}
