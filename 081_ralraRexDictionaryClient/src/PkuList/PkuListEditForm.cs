/*
 * Edits a PKU list name in a DialogBase dialog. InitForm must run before saving: it creates or
 * loads the record depending on the edit mode and fills the name box. CommandSave rejects an empty
 * name, stores the trimmed name, and saves through PKU_LIST_BL. It then writes the returned key
 * back and passes the record to the parent list with MasterRowUpdate. Any exception is shown and
 * the method returns false.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.PkuList
{
    /// <summary>
    /// Форма редактирования списка ПКУ: наименование.
    /// </summary>
    public partial class PkuListEditForm : DialogBase
    {
        private PKU_LIST editItem;
        /// <summary>
        /// The business-logic instance is obtained from BLProvider by type.
        /// </summary>
        private PKU_LIST_BL bl = (PKU_LIST_BL)BLProvider.Instance.GetBL(typeof(PKU_LIST_BL));

        public PkuListEditForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(PkuListEditForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            // Update and Copy both load the record identified by the parent list's
            // CurrentMasterId.
            if (editMode == EEditMode.Insert)
                editItem = new PKU_LIST();
            else
                editItem = (PKU_LIST)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_PKU_LIST = 0;
            // Новая запись и копия получают свой глобальный идентификатор.
            if (editMode != EEditMode.Update)
                editItem.ID_PKU_LIST_GLOBAL = Guid.NewGuid();
            tbName.Text = editItem.NAME;
        }

        private bool PkuListEditForm_CommandSave(object sender)
        {
            // Whitespace-only names are rejected before editItem changes.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            try
            {
                // The key returned by Save is written back before the parent list row is updated,
                // so a new or copied record carries its key into the list.
                editItem.ID_PKU_LIST = bl.Save(editItem);
                this.ParentList.MasterRowUpdate(editItem);
                return true;
            }
            catch (Exception ex)
            {
                // On failure, the exception text is shown and the parent list is left unchanged.
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
