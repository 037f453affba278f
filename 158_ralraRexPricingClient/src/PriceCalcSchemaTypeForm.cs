/*
 * Dialog that creates, copies or edits one price calculation schema type. Initialize must be
 * called with a row id and edit mode before the form is shown, since it sets bl and editItem. On
 * OK the name and description are copied back into editItem. The record is then inserted, followed
 * by a copy from the source in Copy mode, or updated, with no field validation.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Pricing.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Форма редактирования вида схемы расчета цен
    /// </summary>
    public partial class PriceCalcSchemaTypeForm : Form
    {
        EEditMode editMode;
        PRICING_PRICE_CALC_SCHEMA_TYPE editItem;
        PRICING_PRICE_CALC_SCHEMA_TYPE_BL bl;
        /// <summary>
        /// Source type id in Copy mode, passed to bl.Copy together with editItem's id.
        /// </summary>
        long originalId;
        public PriceCalcSchemaTypeForm()
        {
            InitializeComponent();
        }

        public void Initialize(long rowId, EEditMode editMode)
        {
            this.editMode = editMode;
            bl = (PRICING_PRICE_CALC_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_SCHEMA_TYPE_BL));
            originalId = rowId;
            if (editMode == EEditMode.Insert)
            {
                editItem = new PRICING_PRICE_CALC_SCHEMA_TYPE();
            }
            else
            {
                editItem = (PRICING_PRICE_CALC_SCHEMA_TYPE)bl.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA_TYPE", rowId));

                if (editMode == EEditMode.Copy)
                {
                    // The copy gets a new global Guid and no default schema, so it does not point
                    // at a schema chosen for the source type.
                    editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
                    editItem.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT = 0;
                }

                // Fields are filled directly here; in Insert mode they keep the empty designer
                // values.
                smartName.Value = editItem.NAME;
                smartDescr.Value = editItem.DESCRIPTION;
            }
        }
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            editItem.NAME = smartName.Value;
            editItem.DESCRIPTION = smartDescr.Value;

            if (editMode == EEditMode.Insert || editMode == EEditMode.Copy)
            {
                bl.Insert(editItem);

                if (editMode == EEditMode.Copy)
                {
                    bl.Copy(originalId, editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE);
                }
            }
            else
            {
                bl.Update(editItem);
            }

            DialogResult = DialogResult.OK;

            Close();
        }
    }
}
