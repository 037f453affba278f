/*
 * Dialog based on DialogBase for editing a TYPAL_ROUTE and its ordered list of contractors.
 * InitForm loads or creates the route, and every later edit works on that single editItem. The Add
 * and Remove buttons change editItem.Contractors directly and redraw the list box from it, while
 * the name is copied in only when saving. Saving is wired to the base class's CommandSave event,
 * whose handler returns true only when the name is set and the BL save succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.TypalRoute
{
    /// <summary>
    /// Типовой маршрут: наименование и контрагенты маршрута по порядку объезда. OK сохраняет
    /// маршрут с его контрагентами через TYPAL_ROUTE_BL; копия сохраняется новым маршрутом.
    /// </summary>
    public class TypalRouteForm : DialogBase
    {
        /// <summary>
        /// Fetched once when the form is constructed; both loading and saving use it.
        /// </summary>
        private readonly TYPAL_ROUTE_BL bl = (TYPAL_ROUTE_BL)BLProvider.Instance.GetBL(typeof(TYPAL_ROUTE_BL));
        private TYPAL_ROUTE editItem;
        private readonly TextBox tbName = new TextBox();
        /// <summary>
        /// Shows each TYPAL_ROUTE_CONTRACTOR by its CONTRACTOR_NAME, in list order.
        /// </summary>
        private readonly ListBox lbContractors = new ListBox { DisplayMember = "CONTRACTOR_NAME" };

        public TypalRouteForm()
        {
            Text = "Типовой маршрут";
            ClientSize = new Size(440, 266);
            panelButtons.Location = new Point(0, 230);
            panelButtons.Size = new Size(440, 36);
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(new Label { Text = "Контрагенты:", AutoSize = true, Location = new Point(12, 39) });
            tbName.Location = new Point(110, 9);
            tbName.Size = new Size(315, 20);
            lbContractors.Location = new Point(110, 36);
            lbContractors.Size = new Size(230, 186);
            var bAdd = new Button { Text = "Добавить", Location = new Point(350, 36), Size = new Size(75, 23) };
            var bRemove = new Button { Text = "Убрать", Location = new Point(350, 65), Size = new Size(75, 23) };
            bAdd.Click += bAdd_Click;
            bRemove.Click += bRemove_Click;
            Controls.Add(tbName);
            Controls.Add(lbContractors);
            Controls.Add(bAdd);
            Controls.Add(bRemove);
            // The handler returns bool: true after a successful save, false for a blank name or a
            // save error.
            CommandSave += TypalRouteForm_CommandSave;
        }

        public override void InitForm(IDocumentsForm parentList, EEditMode editMode)
        {
            // The base class is initialized first; editItem exists only after this method has run.
            base.InitForm(parentList, editMode);
            // Insert creates an empty route; the other modes load the master record that is
            // current in the parent list.
            editItem = editMode == EEditMode.Insert ? new TYPAL_ROUTE() : (TYPAL_ROUTE)bl.Load(parentList.CurrentMasterId);
            // A null result from Load stops setup with an exception instead of opening an empty
            // editor.
            if (editItem == null)
                throw new InvalidOperationException("Типовой маршрут не найден");
            // Copy clears both the numeric id and the global GUID, but keeps the name and the
            // loaded contractor list.
            if (editMode == EEditMode.Copy)
            {
                editItem.ID_TYPAL_ROUTE = 0;
                editItem.ID_TYPAL_ROUTE_GLOBAL = Guid.Empty;
            }
            tbName.Text = editItem.NAME;
            RefreshContractors();
        }

        private void RefreshContractors()
        {
            // The DataSource is cleared first so that assigning the same list object again makes
            // the list box rebind and show added or removed entries; DisplayMember is set again
            // afterwards.
            lbContractors.DataSource = null;
            lbContractors.DataSource = editItem.Contractors;
            lbContractors.DisplayMember = "CONTRACTOR_NAME";
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            using (var select = new ContractorSelectWrapper())
            {
                // If the user cancels or chooses no contractor, the route is left unchanged.
                if (select.Show() != EChooseResult.OK || select.Contractor == null)
                    return;
                var contractor = (CONTRACTOR)select.Contractor;
                // This button never adds a second entry with the same ID_CONTRACTOR; choosing a
                // contractor that is already on the route does nothing.
                if (editItem.Contractors.Exists(c => c.ID_CONTRACTOR == contractor.ID_CONTRACTOR))
                    return;
                // New entries go at the end of the list and carry the route's current global id,
                // plus the contractor's name for display.
                editItem.Contractors.Add(new TYPAL_ROUTE_CONTRACTOR { ID_TYPAL_ROUTE_GLOBAL = editItem.ID_TYPAL_ROUTE_GLOBAL, ID_CONTRACTOR = contractor.ID_CONTRACTOR, CONTRACTOR_NAME = contractor.NAME });
            }
            // The redraw runs after the using block; the early returns skip it because nothing
            // changed.
            RefreshContractors();
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            // Removes the selected entry object from editItem.Contractors; if nothing is selected,
            // nothing happens.
            var contractor = lbContractors.SelectedItem as TYPAL_ROUTE_CONTRACTOR;
            if (contractor == null)
                return;
            editItem.Contractors.Remove(contractor);
            RefreshContractors();
        }

        private bool TypalRouteForm_CommandSave(object sender)
        {
            // A blank or whitespace-only name stops the save with false before editItem is
            // changed.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show("Необходимо указать наименование", "Ошибка при сохранении", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            editItem.NAME = tbName.Text.Trim();
            try
            {
                // The whole route, including its contractor list, is saved. If Save throws, the
                // message is shown and false is returned, but NAME has already been updated in
                // editItem.
                bl.Save(editItem);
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
