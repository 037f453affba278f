/*
 * Edits the name of one country record in a DialogBase dialog. InitForm must run before any save,
 * because it sets editItem: a blank COUNTRY for Insert, or the parent list's current master row
 * loaded through COUNTRY_BL for every other mode. For Copy the id is reset to 0. The save handler
 * registered in the constructor checks the name, writes it through the same COUNTRY_BL, keeps the
 * id that comes back and pushes the row to the parent list.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.Country
{
    /// <summary>
    /// Форма редактирования страны: наименование.
    /// </summary>
    public partial class CountryForm : DialogBase
    {
        private COUNTRY editItem;
        /// <summary>
        /// One COUNTRY_BL per form, taken from BLProvider, serves both the load in InitForm and the
        /// save in the handler.
        /// </summary>
        private COUNTRY_BL bl = (COUNTRY_BL)BLProvider.Instance.GetBL(typeof(COUNTRY_BL));

        public CountryForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(CountryForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            if (editMode == EEditMode.Insert)
                editItem = new COUNTRY();
            else
                editItem = (COUNTRY)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_COUNTRY = 0;
            tbName.Text = editItem.NAME;
        }

        /// <summary>
        /// Returns true only after Save and MasterRowUpdate both succeed. A blank name or any
        /// exception returns false.
        /// </summary>
        private bool CountryForm_CommandSave(object sender)
        {
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rejects before editItem is touched, so the loaded record keeps its previous
                // NAME.
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            try
            {
                // For Insert and Copy the id is still 0 here. The value Save returns replaces it
                // before the row is handed to the parent list.
                editItem.ID_COUNTRY = bl.Save(editItem);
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
