/*
 * Edits one contract's delivery schedule in memory and saves all of it on OK. The upper grid lists
 * deliveries. Selecting one loads its recipient into ucRecipient and its goods quantities into the
 * lower grid, after first padding it with a line for every contract goods it lacks. Recipient
 * changes, added deliveries and removed deliveries act on the selected delivery or on _deliveries,
 * and removed IDs are kept in _deleted. Saving validates every delivery against the rest, drops
 * zero-quantity lines, deletes the removed deliveries and then saves the remaining ones through
 * CONTRACTS_DELIVERY_BL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.PurchaseContractRebind;
using ralraRex.Contracts.Server;

namespace ralraRex.Contracts.Client.DeliverySchedule
{
    /// <summary>
    /// Правка графика поставок договора: поставки (наименование, период, получатель) и
    /// количество каждого товара договора в поставке. Сохраняется весь график разом.
    /// </summary>
    public class DeliveryScheduleForm : Form
    {
        private readonly CONTRACTS_WITH_GOODS _contract;
        /// <summary>
        /// A BindingList over a copy of the caller's list. Adding and removing rows leaves the
        /// caller's list as it was, while the delivery objects themselves are shared and edited in
        /// place.
        /// </summary>
        private readonly BindingList<CONTRACTS_DELIVERY> _deliveries;
        /// <summary>
        /// IDs of deliveries removed from the grid; they are deleted on the server only when the
        /// schedule is saved.
        /// </summary>
        private readonly List<Guid> _deleted = new List<Guid>();
        private readonly DataGridView dgvDeliveries;
        private readonly DataGridView dgvItems;
        private readonly ContractorSelect ucRecipient;
        /// <summary>
        /// True while ShowItems pushes a delivery's recipient into ucRecipient, so that change is
        /// not read back as a user edit.
        /// </summary>
        private bool _loadingRecipient;

        public DeliveryScheduleForm(CONTRACTS_WITH_GOODS contract, List<CONTRACTS_DELIVERY> list)
        {
            _contract = contract;
            _deliveries = new BindingList<CONTRACTS_DELIVERY>(list.ToList());

            dgvDeliveries = NewGrid();
            dgvDeliveries.Dock = DockStyle.Top;
            dgvDeliveries.Height = 170;
            AddColumn(dgvDeliveries, "NAME", "Наименование", 200, false);
            AddColumn(dgvDeliveries, "DATE_FROM", "С", 90, false);
            AddColumn(dgvDeliveries, "DATE_TO", "По", 90, false);
            AddColumn(dgvDeliveries, "CONTRACTOR_NAME", "Получатель", 200, true);
            dgvDeliveries.DataSource = _deliveries;
            // Every change of the current row reloads the recipient and the item grid for the
            // newly selected delivery.
            dgvDeliveries.SelectionChanged += (s, e) => ShowItems();

            ucRecipient = new ContractorSelect { Dock = DockStyle.Top, ContractorGroup = ContractorGroup.All | ContractorGroup.NoGroup };
            ucRecipient.ValueChanged += ucRecipient_ValueChanged;

            dgvItems = NewGrid();
            dgvItems.Dock = DockStyle.Fill;
            AddColumn(dgvItems, "GOODS_NAME", "Товар", 300, true);
            AddColumn(dgvItems, "QUANTITY", "Количество", 90, false);

            var tsDeliveries = new ToolStrip { Dock = DockStyle.Top };
            tsDeliveries.Items.Add(new ToolStripButton("Добавить поставку", null, (s, e) => AddDelivery()));
            tsDeliveries.Items.Add(new ToolStripButton("Удалить поставку", null, (s, e) => DeleteDelivery()));

            var bOK = new Button { Text = "Сохранить" };
            bOK.Click += bOK_Click;
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOK);

            Text = "График поставок: " + contract.NAME;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 520);
            CancelButton = bCancel;
            Controls.Add(dgvItems);
            Controls.Add(new Label { Text = "Получатель поставки:", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(ucRecipient);
            Controls.Add(dgvDeliveries);
            Controls.Add(tsDeliveries);
            // Controls added later are docked first. The buttons take the bottom, the toolbar,
            // delivery grid, recipient selector and label stack down from the top in that order,
            // and the item grid fills the rest.
            Controls.Add(buttons);
        }

        private static DataGridView NewGrid()
        {
            return new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
            };
        }

        private static void AddColumn(DataGridView grid, string property, string header, int width, bool readOnly)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width, ReadOnly = readOnly });
        }

        private CONTRACTS_DELIVERY Current
        {
            // Null when no row is current, for example after the last delivery has been removed.
            get { return dgvDeliveries.CurrentRow == null ? null : dgvDeliveries.CurrentRow.DataBoundItem as CONTRACTS_DELIVERY; }
        }

        /// <summary>
        /// Every goods line of the contract is listed; a line the delivery lacks gets a zero item.
        /// </summary>
        private void ShowItems()
        {
            var delivery = Current;
            // Unbinding first clears the item grid when no delivery is selected, and it makes the
            // grid rebuild its rows after lines are added to the list below.
            dgvItems.DataSource = null;
            _loadingRecipient = true;
            // With no delivery selected, the selector is reset to Id 0.
            ucRecipient.Id = delivery == null ? 0 : delivery.ID_CONTRACTOR;
            _loadingRecipient = false;
            if (delivery == null)
                return;

            foreach (var goods in _contract.Goods)
            {
                // Lines are matched by ID_CONTRACTS_GOODS_GLOBAL. For contract goods A, B and C
                // and a delivery holding only A, lines for B and C are added without a quantity;
                // any line whose quantity is still zero at save time is dropped.
                if (delivery.Items.Any(i => i.ID_CONTRACTS_GOODS_GLOBAL == goods.ID_CONTRACTS_GOODS_GLOBAL))
                    continue;
                delivery.Items.Add(new CONTRACTS_DELIVERY_ITEM
                {
                    ID_CONTRACTS_DELIVERY_GLOBAL = delivery.ID_CONTRACTS_DELIVERY_GLOBAL,
                    ID_CONTRACTS_GOODS_GLOBAL = goods.ID_CONTRACTS_GOODS_GLOBAL,
                    ID_GOODS = goods.ID_GOODS,
                    GOODS_NAME = goods.GOODS_NAME,
                });
            }
            dgvItems.DataSource = delivery.Items;
        }

        private void ucRecipient_ValueChanged(object sender, EventArgs e)
        {
            var delivery = Current;
            // Skips changes made by ShowItems itself and changes made while no delivery is
            // selected.
            if (_loadingRecipient || delivery == null)
                return;
            delivery.ID_CONTRACTOR = ucRecipient.Id;
            delivery.ID_CONTRACTOR_GLOBAL = ucRecipient.Guid;
            delivery.CONTRACTOR_NAME = ucRecipient.Text;
            // The delivery was changed outside the grid, so ResetItem tells the delivery grid to
            // redraw that row's recipient name.
            _deliveries.ResetItem(_deliveries.IndexOf(delivery));
        }

        private void AddDelivery()
        {
            // A new delivery goes to the contract's contractor for the contract's period.
            var delivery = new CONTRACTS_DELIVERY
            {
                ID_CONTRACTS_DELIVERY_GLOBAL = Guid.NewGuid(),
                ID_CONTRACTS_GLOBAL = _contract.ID_CONTRACTS_GLOBAL,
                ID_CONTRACTOR = _contract.ID_CONTRACTOR,
                ID_CONTRACTOR_GLOBAL = _contract.ID_CONTRACTOR_GLOBAL,
                CONTRACTOR_NAME = _contract.CONTRACTOR,
                DATE_FROM = _contract.START_DATE == DateTime.MinValue ? DateTime.Today : _contract.START_DATE,
                DATE_TO = _contract.END_DATE == DateTime.MinValue ? DateTime.Today : _contract.END_DATE,
            };
            _deliveries.Add(delivery);
            // Making the new last row current raises SelectionChanged, so ShowItems runs and fills
            // the new delivery with one line per contract goods.
            dgvDeliveries.CurrentCell = dgvDeliveries.Rows[_deliveries.Count - 1].Cells[0];
        }

        private void DeleteDelivery()
        {
            var delivery = Current;
            if (delivery == null)
                return;
            // Recorded before removal so the stored copy is deleted on save.
            _deleted.Add(delivery.ID_CONTRACTS_DELIVERY_GLOBAL);
            _deliveries.Remove(delivery);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Ends any cell edit still in progress so the typed values reach the objects before
            // validation.
            dgvDeliveries.EndEdit();
            dgvItems.EndEdit();

            // Each delivery is checked against all the others, as the import checks a new one
            // against those already saved.
            string error = string.Concat(_deliveries.Select(d => DeliveryScheduleValidation.Validate(_deliveries.ToList(), d)));
            if (!string.IsNullOrWhiteSpace(error))
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // The form stays open because bOK has no DialogResult, so the user can correct the
                // schedule and save again.
                return;
            }

            // Zero quantities are not stored.
            foreach (var delivery in _deliveries)
                delivery.Items.RemoveAll(i => i.QUANTITY == 0);

            var bl = new CONTRACTS_DELIVERY_BL();
            foreach (var id in _deleted)
                bl.Delete(id);
            bl.Save(_deliveries);
            // This line is reached only if Delete and Save return without throwing; setting
            // DialogResult then closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
