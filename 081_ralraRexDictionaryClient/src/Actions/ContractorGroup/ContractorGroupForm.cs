/*
 * Edits a contractor group's name and description inside a DialogBase. InitForm creates a new
 * group for Insert or loads the current master row's group otherwise, and fills the text boxes;
 * the save handler validates, writes trimmed text back, saves through CONTRACTOR_GROUP_BL and
 * updates the parent list's row.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    /// <summary>
    /// Форма редактирования группы контрагентов: наименование и описание.
    /// </summary>
    public partial class ContractorGroupForm : DialogBase
    {
        private CONTRACTOR_GROUP editItem;
        private CONTRACTOR_GROUP_BL bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));

        public ContractorGroupForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(ContractorGroupForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            if (editMode == EEditMode.Insert)
                editItem = new CONTRACTOR_GROUP();
            else
                editItem = (CONTRACTOR_GROUP)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_CONTRACTOR_GROUP = 0;
            tbName.Text = editItem.NAME;
            tbDescription.Text = editItem.DESCRIPTION;
        }

        /// <summary>
        /// Returns false for a blank name or a thrown exception, and true only after Save and
        /// MasterRowUpdate both complete.
        /// </summary>
        private bool ContractorGroupForm_CommandSave(object sender)
        {
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Trimming happens only after the whitespace check, so a name made of spaces is
            // rejected rather than saved empty.
            editItem.NAME = tbName.Text.Trim();
            editItem.DESCRIPTION = tbDescription.Text.Trim();
            try
            {
                // Save's returned id replaces the item's, so an inserted or copied group, which
                // has id 0, carries its new id into MasterRowUpdate.
                editItem.ID_CONTRACTOR_GROUP = bl.Save(editItem);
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
