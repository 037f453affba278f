/*
 * Dialog that creates, copies or edits one minimum-markup schema record holding a percent, a
 * schema type id and a rule for combining conditions. The caller constructs the form, calls
 * Initialize with a row id and edit mode, then shows it. Initialize fetches the business-logic
 * object and loads or creates the record that the save handler later reads. On save, CheckValues
 * gates the write, control values are copied back into the record, and the mode picks Insert or
 * Update before the dialog closes with OK.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Interfaces;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using EEditMode = ralraRex.MetaData.Core.EEditMode;
using Logger = ralraRex.Common.Logger;



namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Схема минимальных наценок
    /// </summary>
    public partial class MinAdpriceSchemaForm : Form
    {
        /// <summary>
        /// Null until Initialize runs, so Initialize must be called before the user can press save.
        /// </summary>
        private PRICING_MIN_ADPRICE_SCHEMA editItem;
        private EEditMode editMode;

        private PRICING_MIN_ADPRICE_SCHEMA_BL bl;


        public MinAdpriceSchemaForm()
        {
            InitializeComponent();
        }

        public void Initialize(Int64 rowid, EEditMode editMode)
        {
            this.editMode = editMode;

            bl = (PRICING_MIN_ADPRICE_SCHEMA_BL)BLProvider.Instance.GetBL(typeof(PRICING_MIN_ADPRICE_SCHEMA_BL));

            if (editMode == EEditMode.INSERT)
            {
                editItem = new PRICING_MIN_ADPRICE_SCHEMA();

                // In insert mode rowid is passed to the type selector, which the designer
                // disables, instead of being used to load a record; zero leaves the type unset,
                // which CheckValues then rejects.
                if (rowid != 0)
                {
                    this.ucMetaPluginSelect1.SetId(rowid);
                }
            }
            else
            {
                editItem = (PRICING_MIN_ADPRICE_SCHEMA)bl.GetObject(new ParamSet("ID_PRICING_MIN_ADPRICE_SCHEMA", rowid));

                if (editMode == EEditMode.COPY)
                {
                    // A copy gets a fresh global id and is later saved through Insert, not Update.
                    editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL = Guid.NewGuid();
                }

                smartDecimal2.Value = editItem.PERCENT;
                this.ucMetaPluginSelect1.SetId(editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE);

                // Any value other than "И", including null, selects the "at least one condition"
                // option.
                if (editItem.CONDITION_METHOD == "И")
                {
                    radioButton1.Checked = true;
                }
                else
                {
                    radioButton2.Checked = true;
                }
            }
        }

        private bool CheckValues()
        {
            var sb = new StringBuilder();
            Control errorControl = null;

            // A zero percent counts as not filled in.
            if (smartDecimal2.Value == 0)
            {
                // Messages go to the front and errorControl is overwritten. When both fields are
                // empty, the type message is listed first and focus moves to the type selector.
                sb.Insert(0, "Поле не заполнено: \"процент\"\r\n");
                errorControl = smartDecimal2;
            }

            if ((this.ucMetaPluginSelect1.Id == 0))
            {
                sb.Insert(0, "Поле не заполнено: \"Вид схемы мин. наценок\"\r\n");
                errorControl = this.ucMetaPluginSelect1;
            }

            if (sb.Length != 0)
            {
                Logger.ShowDialog("Ошибка заполнения полей", sb.ToString());
                errorControl.Focus();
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

            editItem.PERCENT = smartDecimal2.Value;
            editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE = this.ucMetaPluginSelect1.Id;
            if (radioButton1.Checked)
            {
                editItem.CONDITION_METHOD = "И";
            }
            else
            {
                editItem.CONDITION_METHOD = "ИЛИ";
            }

            // Copy mode saves a new row just like insert; only edit mode updates the loaded row.
            if ((editMode == EEditMode.INSERT) || (editMode == EEditMode.COPY))
            {
                bl.Insert(editItem);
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
