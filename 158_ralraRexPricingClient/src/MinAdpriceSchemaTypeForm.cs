/*
 * Dialog that creates, copies or edits one schema type record with a name and description.
 * Initialize must run before the dialog is shown: it keeps the source row id and loads or creates
 * the record. The save handler validates, writes the text fields back, and calls Insert or Update.
 * In copy mode it also calls bl.Copy so the source type's calculation settings are copied to the
 * new row.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Controls;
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
    /// Вид схемы минимальных наценок
    /// </summary>
    public partial class MinAdpriceSchemaTypeForm : Form
    {
        private PRICING_MIN_ADPRICE_SCHEMA_TYPE editItem;
        private EEditMode editMode;

        private PRICING_MIN_ADPRICE_SCHEMA_TYPE_BL bl;
        /// <summary>
        /// Row id passed to Initialize, kept for the copy step that follows Insert.
        /// </summary>
        private Int64 originalId;

        public MinAdpriceSchemaTypeForm()
        {
            InitializeComponent();
        }

        public void Initialize(Int64 rowid, EEditMode editMode)
        {
            this.editMode = editMode;

            bl = (PRICING_MIN_ADPRICE_SCHEMA_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICING_MIN_ADPRICE_SCHEMA_TYPE_BL));
            this.originalId = rowid;

            if (editMode == EEditMode.INSERT)
            {
                editItem = new PRICING_MIN_ADPRICE_SCHEMA_TYPE();
                // New records skip loading, so both text fields keep their designer default of an
                // empty value.
                return;
            }

            editItem = (PRICING_MIN_ADPRICE_SCHEMA_TYPE)bl.GetObject(new ParamSet("ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE", rowid));

            if (editMode == EEditMode.COPY)
            {
                editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
            }

            smartName.Value = editItem.NAME;
            smartDescr.Value = editItem.DESCRIPTION;
        }

        private bool CheckValues()
        {
            var sb = new StringBuilder();
            Control errorControl = null;

            // Only the name is required; an empty description is saved as it is.
            if ((smartName.Value == null) || (smartName.Value == ""))
            {
                sb.Insert(0, "Поле не заполнено: \"Наименование\"\r\n");
                errorControl = smartName;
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
                // Returning here leaves the dialog open with no result so the user can fill in the
                // field.
                return;
            }

            editItem.NAME = smartName.Value;
            editItem.DESCRIPTION = smartDescr.Value;

            if ((editMode == EEditMode.INSERT) || (editMode == EEditMode.COPY))
            {
                bl.Insert(editItem);

                // Copy runs only after Insert, using originalId as the source and editItem's id as
                // it stands after Insert as the target.
                if (editMode == EEditMode.COPY)
                {
                    //копируем настройки расчета
                    bl.Copy(originalId, editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE);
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
