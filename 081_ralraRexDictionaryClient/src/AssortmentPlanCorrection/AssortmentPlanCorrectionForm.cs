/*
 * Dialog for one assortment plan correction record. InitForm sets up editItem for the edit mode
 * and copies it into the controls. The CommandSave handler reads the controls back, checks that
 * both parties are chosen, saves through the form's own ASSORT_PLAN_SUP_CORR_BL and updates the
 * parent list row. The controls are filled from ID_CONTRACTOR and ID_SUPPLIER but saved as the
 * controls' IdGlobal Guids.
 */
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using System;
using System.Windows.Forms;
using System.Text;
using ralraRex.Controls;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    public partial class AssortmentPlanCorrectionForm : DialogBase
    {
        private ASSORT_PLAN_SUP_CORR editItem;
        /// <summary>
        /// Created here directly, not taken from BLProvider as the action configuration does.
        /// </summary>
        private ASSORT_PLAN_SUP_CORR_BL bl = new ASSORT_PLAN_SUP_CORR_BL();

        public AssortmentPlanCorrectionForm()
        {
            InitializeComponent();

            this.CommandSave += new CommandDelegate(AssortmentPlanCorrectionForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)

        {
            base.InitForm(parentList, editMode);
            // Insert starts an empty record with a new Guid. Only these three modes assign
            // editItem before SmartManager.Load and Object2Control use it.
            if (editMode == EEditMode.Insert)
            {
                editItem = new ASSORT_PLAN_SUP_CORR();
                editItem.ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION = Guid.NewGuid();
            }
            else if (editMode == EEditMode.Update)
            {
                editItem = bl.Load(parentList.CurrentMasterId) as ASSORT_PLAN_SUP_CORR;
                EnabledControls(true);
            }
            else if (editMode == EEditMode.Copy)
            {
                editItem = bl.Load(parentList.CurrentMasterId) as ASSORT_PLAN_SUP_CORR;
                // Copy clears the numeric key and issues a new Guid, so the copy keeps neither
                // identifier of its source; the key is filled from Save later.
                editItem.ID_ASSORT_PLAN_SUP_CORR = 0;
                editItem.ID_ASSORTMENT_PLAN_SUPPLIER_CORRECTION = Guid.NewGuid();                
            }
            SmartManager.Load(this, editItem);
            Object2Control();
        }

        private void EnabledControls(bool isEnabled)
        {
            cContractor.Enabled = isEnabled;
            cSupplier.Enabled = isEnabled;
            cPercent.Enabled = isEnabled;
            cImportantPercent.Enabled = isEnabled;
        }

        private void Object2Control()
        {
            cContractor.IdContractor = editItem.ID_CONTRACTOR;
            cSupplier.IdContractor = editItem.ID_SUPPLIER;
            // NumericUpDown throws ArgumentOutOfRangeException if a stored percent falls outside
            // the control's Minimum to Maximum range.
            cPercent.Value = editItem.PERCENT;
            cImportantPercent.Value = editItem.IMPORTANT_PERCENT;
        }

        private void Control2Object()
        {
            editItem.ID_CONTRACTOR_GLOBAL = cContractor.IdGlobal;
            editItem.ID_SUPPLIER_GLOBAL = cSupplier.IdGlobal;
            editItem.PERCENT = cPercent.Value;
            editItem.IMPORTANT_PERCENT = cImportantPercent.Value;
        }

        private void Validate()
        {
            StringBuilder sb = new StringBuilder();
            // Both checks run before anything is thrown, so when neither party is chosen the
            // message has two lines.
            if (editItem.ID_CONTRACTOR_GLOBAL == Guid.Empty)
            {
                sb.AppendLine("Необходимо выбрать АУ");
            }
            if (editItem.ID_SUPPLIER_GLOBAL == Guid.Empty)
            {
                sb.AppendLine("Необходмо выбрать поставщика");
            }
            if (sb.Length > 0)
            {
                throw new Exception(sb.ToString());
            }
        }

        private bool AssortmentPlanCorrectionForm_CommandSave(object sender)
        {
            // This runs outside the try, so an exception while reading the controls does not reach
            // the error box.
            Control2Object();
            try
            {
                this.Validate();

                SmartManager.Save(this, editItem);
                // The key returned by Save is set before MasterRowUpdate, so the parent list
                // receives the record with its key.
                editItem.ID_ASSORT_PLAN_SUP_CORR = bl.Save(editItem);
                this.ParentList.MasterRowUpdate(editItem);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
