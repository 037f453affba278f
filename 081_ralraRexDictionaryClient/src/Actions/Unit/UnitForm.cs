/*
 * Edits a unit of measure's full and short names in a DialogBase dialog through UNIT_BL. InitForm
 * runs first. It builds a new UNIT on Insert or loads the parent list's current master row, and
 * resets ID_UNIT to 0 on Copy so saving creates a record. The save handler requires only the full
 * name, stores both trimmed names, saves, keeps the returned id and refreshes the parent list's
 * row.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.Unit
{
    /// <summary>
    /// Форма редактирования единицы измерения: наименование и краткое наименование.
    /// </summary>
    public partial class UnitForm : DialogBase
    {
        private UNIT editItem;
        private UNIT_BL bl = (UNIT_BL)BLProvider.Instance.GetBL(typeof(UNIT_BL));

        public UnitForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(UnitForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            if (editMode == EEditMode.Insert)
                editItem = new UNIT();
            else
                editItem = (UNIT)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_UNIT = 0;
            tbName.Text = editItem.NAME;
            // Both boxes are filled from the same loaded or new item.
            tbShortName.Text = editItem.SHORT_NAME;
        }

        private bool UnitForm_CommandSave(object sender)
        {
            // Only the full name is checked.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            // The short name is optional: an empty or blank box is saved as an empty string.
            editItem.SHORT_NAME = tbShortName.Text.Trim();
            try
            {
                // Save's return value becomes ID_UNIT, replacing the 0 used for Insert and Copy.
                editItem.ID_UNIT = bl.Save(editItem);
                this.ParentList.MasterRowUpdate(editItem);
                return true;
            }
            catch (Exception ex)
            {
                // A failed save shows the exception text and returns false.
                MessageBox.Show(ex.Message, "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
    }
}
