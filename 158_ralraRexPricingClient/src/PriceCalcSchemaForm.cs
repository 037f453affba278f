/*
 * Dialog that creates, copies or edits one price calculation schema. The caller constructs the
 * form, then must call Initialize with a row id and edit mode before showing it, because
 * Initialize sets the business-logic object and editItem that the OK handler uses. On OK,
 * CheckValues gates saving, and the control values are written into editItem. The record is then
 * inserted, copied or updated. Finally the schema type's default-schema link is set or cleared to
 * match the checkbox.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Controls;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using Logger = ralraRex.Common.Logger;

namespace ralraRex.Pricing.Client
{
	/// <summary>
	/// Форма редактирования схемы расчета цен
	/// </summary>
    public partial class PriceCalcSchemaForm : Form
    {
        /// <summary>
        /// Record being edited; after an insert it is replaced by the object Insert returns, so
        /// later steps see the assigned id.
        /// </summary>
        PRICING_PRICE_CALC_SCHEMA editItem;
        EEditMode editMode;
        PRICING_PRICE_CALC_SCHEMA_BL bl;
        /// <summary>
        /// Row id passed to Initialize; in Copy mode it is the source schema id handed to bl.Copy.
        /// </summary>
        long originalId;

        public PriceCalcSchemaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In Insert mode rowId is not a schema id: a nonzero value is taken as the schema type id
        /// and preselected in the type selector, which the designer leaves disabled, while 0 leaves
        /// the type unset.
        /// </summary>
        public void Initialize(long rowId, EEditMode editMode)
        {
            bl = (PRICING_PRICE_CALC_SCHEMA_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_SCHEMA_BL));
            this.editMode = editMode;
            originalId = rowId;

            if (editMode == EEditMode.Insert)
            {
                editItem = new PRICING_PRICE_CALC_SCHEMA();
                if (rowId != 0)
                {
                    editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE = rowId;
                    ucMetaPluginSelect1.SetId(editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE);
                }
            }
            else
            {
                editItem = (PRICING_PRICE_CALC_SCHEMA)bl.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA", rowId));

                // The copy gets a fresh global Guid so it does not carry the source record's
                // global id.
                if (editMode == EEditMode.Copy)
                {
                    editItem.ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL = Guid.NewGuid();
                }

                SmartManager.Load(this, editItem);
                // Only the exact value "И" selects the all-conditions option; null or any other
                // value selects the at-least-one option.
                if (editItem.CONDITION_METHOD == "И")
                {
                    radioButton1.Checked = true;
                }
                else
                {
                    radioButton2.Checked = true;
                }

                PRICING_PRICE_CALC_SCHEMA_TYPE_BL typeBL = (PRICING_PRICE_CALC_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_SCHEMA_TYPE_BL));
                // Looks up the type whose default schema is rowId and whose id is this schema's
                // type; a match ticks the checkbox, so in Copy mode it reflects whether the source
                // schema is the default.
                PRICING_PRICE_CALC_SCHEMA_TYPE typeEI = (PRICING_PRICE_CALC_SCHEMA_TYPE)typeBL.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT", rowId).And("ID_PRICING_PRICE_CALC_SCHEMA_TYPE", editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE));
                ucMetaPluginSelect1.SetId(editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE);
                checkBox1.Checked = typeEI != null;
            }
        }

        /// <summary>
        /// Only the name is required, and a whitespace-only name passes. Messages are prepended to
        /// sb and c holds the control to focus, so a failed check shows one dialog, focuses that
        /// field and returns false.
        /// </summary>
        bool CheckValues()
        {
            StringBuilder sb = new StringBuilder();
            Control c = null;

            if (smartName.Value == null || smartName.Value == "")
            {
                sb.Insert(0, "Поле не заполнено: \"Наименование\"\r\n");
                c = smartName;
            }

            if (sb.Length != 0)
            {
                Logger.ShowDialog("Ошибка заполнения полей", sb.ToString());
                c.Focus();
                return false;
            }

            return true;
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            if (!CheckValues())
            {
                return;
            }

            // After Save copies the form fields into editItem, the type id and condition method
            // are set explicitly from the selector and the radio buttons.
            SmartManager.Save(this, editItem);
            editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE = ucMetaPluginSelect1.Id;
            if (radioButton1.Checked)
            {
                editItem.CONDITION_METHOD = "И";
            }
            else
            {
                editItem.CONDITION_METHOD = "ИЛИ";
            }

            if (editMode == EEditMode.Insert || editMode == EEditMode.Copy)
            {
                // Keeping the returned record supplies the new id that bl.Copy and the
                // default-schema step below rely on.
                editItem = (PRICING_PRICE_CALC_SCHEMA)bl.Insert(editItem, editMode == EEditMode.Insert);

                if (editMode == EEditMode.Copy)
                {
                    bl.Copy(originalId, editItem.ID_PRICING_PRICE_CALC_SCHEMA);
                }
            }
            else
            {
                bl.Update(editItem);
            }

            // When checked, this schema becomes its type's default, replacing whatever schema was
            // the default before.
            if (checkBox1.Checked)
            {
                PRICING_PRICE_CALC_SCHEMA_TYPE_BL typeBL = (PRICING_PRICE_CALC_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_SCHEMA_TYPE_BL));
                PRICING_PRICE_CALC_SCHEMA_TYPE typeEI = (PRICING_PRICE_CALC_SCHEMA_TYPE)typeBL.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA_TYPE", editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE));
                if (typeEI != null)
                {
                    typeEI.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT = editItem.ID_PRICING_PRICE_CALC_SCHEMA;
                    typeBL.Update(typeEI);
                }
            }
            else
            {
                PRICING_PRICE_CALC_SCHEMA_TYPE_BL typeBL = (PRICING_PRICE_CALC_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICE_CALC_SCHEMA_TYPE_BL));
                PRICING_PRICE_CALC_SCHEMA_TYPE typeEI = (PRICING_PRICE_CALC_SCHEMA_TYPE)typeBL.GetObject(new ParamSet("ID_PRICING_PRICE_CALC_SCHEMA_TYPE", editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE));
                // When unchecked, the default is cleared to 0 only if it points at this schema, so
                // another schema's default is left alone.
                if (typeEI != null && typeEI.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT == editItem.ID_PRICING_PRICE_CALC_SCHEMA)
                {
                    typeEI.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT = 0;
                    typeBL.Update(typeEI);
                }
            }
            DialogResult = DialogResult.OK;

            Close();
        }
    }
}
