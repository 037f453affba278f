/*
 * Edits a producer in a DialogBase dialog: its name and an optional country chosen from the
 * country reference list. InitForm binds the country combo from COUNTRY_BL first. It then creates
 * a PRODUCER on Insert or loads the parent list's current master row, zeroes the id on Copy, and
 * shows the stored name and country. The save handler validates the name, copies the name and the
 * selected country back, saves through PRODUCER_BL, keeps the returned id and refreshes the parent
 * row.
 */
using System;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Actions.Producer
{
    /// <summary>
    /// Форма редактирования производителя: наименование и страна (из справочника стран).
    /// </summary>
    public partial class ProducerForm : DialogBase
    {
        private PRODUCER editItem;
        private PRODUCER_BL bl = (PRODUCER_BL)BLProvider.Instance.GetBL(typeof(PRODUCER_BL));
        /// <summary>
        /// A second business-logic object, used only to fill the country list.
        /// </summary>
        private COUNTRY_BL countryBl = (COUNTRY_BL)BLProvider.Instance.GetBL(typeof(COUNTRY_BL));

        public ProducerForm()
        {
            InitializeComponent();
            this.CommandSave += new CommandDelegate(ProducerForm_CommandSave);
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            base.InitForm(parentList, editMode);
            cbCountry.DisplayMember = "NAME";
            cbCountry.ValueMember = "ID_COUNTRY";
            // Binding happens before the producer is shown, so the SelectedValue assignment below
            // can find the matching ID_COUNTRY entry.
            cbCountry.DataSource = countryBl.List(string.Empty);
            if (editMode == EEditMode.Insert)
                editItem = new PRODUCER();
            else
                editItem = (PRODUCER)bl.Load(parentList.CurrentMasterId);
            // Копия сохраняется новой записью.
            if (editMode == EEditMode.Copy)
                editItem.ID_PRODUCER = 0;
            tbName.Text = editItem.NAME;
            // A stored ID_COUNTRY of 0 means no country. SelectedIndex -1 blanks the combo instead
            // of leaving the first bound country selected.
            if (editItem.ID_COUNTRY != 0)
                cbCountry.SelectedValue = editItem.ID_COUNTRY;
            else
                cbCountry.SelectedIndex = -1;
        }

        private bool ProducerForm_CommandSave(object sender)
        {
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            // With no selection the country is saved as 0, matching the load rule above. The cast
            // requires the bound ID_COUNTRY values to be boxed long.
            editItem.ID_COUNTRY = cbCountry.SelectedValue == null ? 0 : (long)cbCountry.SelectedValue;
            try
            {
                // The id returned by Save replaces 0 for Insert and Copy before the parent list is
                // updated.
                editItem.ID_PRODUCER = bl.Save(editItem);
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
