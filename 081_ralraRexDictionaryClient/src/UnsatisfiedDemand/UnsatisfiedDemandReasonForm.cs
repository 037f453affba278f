/*
 * Edit dialog for one unsatisfied-demand reason. InitForm picks the record by edit mode: add makes
 * a new record, edit loads the current master row, and copy loads it but saves under a new record.
 * It fills the text box and passes the record to SmartManager. The base dialog's save command runs
 * OnSave, which checks the text, copies it into the record and saves through the business layer.
 * Any exception becomes an error message box and a false result; success returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.UnsatisfiedDemand
{
    public partial class UnsatisfiedDemandReasonForm : DialogBase
    {
        private UNSATISFIED_DEMAND_REASON editItem;
        UNSATISFIED_DEMAND_REASON_BL _bl = new UNSATISFIED_DEMAND_REASON_BL();

        public UnsatisfiedDemandReasonForm()
        {
            InitializeComponent();
            // Wires saving to the base dialog's save command, so OnSave runs whenever the user
            // saves.
            base.CommandSave += OnSave;
        }

        protected override bool HasChanges
        {
            get { return ralraRex.Controls.SmartManager.Changed(this); }
        }

        public override void InitForm(IDocumentsForm pParentList, EEditMode editMode)
        {
            base.InitForm(pParentList, editMode);
            if (editMode == EEditMode.dmAdd)
            {
                // A new record only gets a fresh global id here; REASON stays unset until
                // PrepareObject copies the text box in.
                editItem = new UNSATISFIED_DEMAND_REASON()
                {
                    ID_UNSATISFIED_DEMAND_REASON_GLOBAL = Guid.NewGuid()
                };
            }
            else if (editMode == EEditMode.dmEdit)
            {
                editItem = _bl.Load(pParentList.CurrentMasterId) as UNSATISFIED_DEMAND_REASON;
                tbReason.Text = editItem.REASON;
            }
            else if (editMode == EEditMode.dmCreateCopy)
            {
                UNSATISFIED_DEMAND_REASON copyItem = _bl.Load(pParentList.CurrentMasterId) as UNSATISFIED_DEMAND_REASON;
                // Copy mode takes only the reason text from the loaded source; the record being
                // saved gets its own new id, so it does not carry the source's id.
                editItem = new UNSATISFIED_DEMAND_REASON()
                {
                    ID_UNSATISFIED_DEMAND_REASON_GLOBAL = Guid.NewGuid()
                };
                tbReason.Text = copyItem.REASON;
            }
            ralraRex.Controls.SmartManager.Load(this, editItem);
        }

        private void PrepareObject()
        {
            // Null or empty text throws, and OnSave's catch shows the message, so nothing is
            // saved; text of only spaces passes this check.
            if (string.IsNullOrEmpty(tbReason.Text))
            {
                throw new Exception("Необходимо задать причину");
            }
            editItem.REASON = tbReason.Text;
        }

        private Boolean OnSave(object sender)
        {
            try
            {
                PrepareObject();
                // Every edit mode, add and copy included, saves with EMode.Update.
                _bl.Save(editItem, Interfaces.EMode.Update);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Сохранение", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
