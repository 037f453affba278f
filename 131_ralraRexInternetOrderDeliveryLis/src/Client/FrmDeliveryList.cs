// Written for the build: the delivery-list editor was missing from the first commit. Its actions
// open it empty (add), for a stored list (ShowDialog(Guid), edit) or have it make a list for one
// internet order (CreateDeliveryListByInternetOrderId); a new list gets its number from
// GetNewDeliveryListNumber, the courier is picked from GetCourierNames, orders are added from the
// internet-order list; OK stores the list through InternetOrderDeliveryListBl, after which
// DataSource holds the stored list.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrderDeliveryList.BusinessLogic;
using ralraRex.InternetOrderDeliveryList.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    /// <summary>
    /// Сопроводительный лист курьера
    /// </summary>
    public class FrmDeliveryList : Form
    {
        /// <summary>
        /// Every load, save, numbering and courier lookup of the form goes through this one
        /// instance.
        /// </summary>
        private readonly InternetOrderDeliveryListBl bl = new InternetOrderDeliveryListBl();
        private readonly DataGridView grdItems;
        private readonly BindingSource bsItems;
        private readonly TextBox tbNumber;
        private readonly ComboBox cbCourier;
        private readonly Button btnAdd;
        private readonly Button btnRemove;
        private readonly Button btnOk;
        private readonly Button btnCancel;

        public FrmDeliveryList()
        {
            bsItems = new BindingSource();
            tbNumber = new TextBox { Location = new Point(70, 8), Size = new Size(120, 20), ReadOnly = true };
            cbCourier = new ComboBox { Location = new Point(270, 8), Size = new Size(300, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            var header = new Panel { Dock = DockStyle.Top, Height = 36 };
            header.Controls.Add(new Label { Text = "Номер:", AutoSize = true, Location = new Point(12, 11) });
            header.Controls.Add(tbNumber);
            header.Controls.Add(new Label { Text = "Курьер:", AutoSize = true, Location = new Point(212, 11) });
            header.Controls.Add(cbCourier);
            grdItems = new DataGridView
            {
                Dock = DockStyle.Top, Height = 300, AutoGenerateColumns = false, ReadOnly = true,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, DataSource = bsItems
            };
            AddColumn("NUMBER_DOC", "Номер заказа");
            AddColumn("DATE_CREATE", "Дата заказа");
            AddColumn("DOCUMENT_STATE_NAME", "Состояние");
            AddColumn("DELIVERY_DATE", "Дата доставки");
            AddColumn("DELIVERY_ADDRESS", "Адрес доставки");
            AddColumn("CHEQUE_SUMM", "Сумма");
            AddColumn("COMMENTS", "Комментарий");
            btnAdd = new Button { Text = "Добавить заказы", Location = new Point(12, 346), Size = new Size(120, 23) };
            btnRemove = new Button { Text = "Убрать заказ", Location = new Point(138, 346), Size = new Size(110, 23) };
            btnOk = new Button { Text = "OK", Location = new Point(536, 346), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Отмена", Location = new Point(617, 346), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnAdd.Click += btnAdd_Click;
            btnRemove.Click += btnRemove_Click;
            btnOk.Click += btnOk_Click;
            // The header comes later in the collection than the grid, so WinForms docks it first
            // at the top and the grid docks below it. Swapping them would put the grid above the
            // header.
            Controls.AddRange(new Control[] { grdItems, header, btnAdd, btnRemove, btnOk, btnCancel });
            ClientSize = new Size(704, 381);
            // Runs at Load rather than in the constructor, so it sees the list set by
            // ShowDialog(Guid) or CreateDeliveryListByInternetOrderId.
            Load += (s, e) => LoadHeader();
            Text = "Сопроводительный лист курьера";
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
            // A new empty list with a fresh id. Its NUMBER is not set here; LoadHeader assigns one
            // at Load if it is still 0.
            SetDataSource(new INTERNET_ORDER_DELIVERY_LIST { ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL = Guid.NewGuid() });
        }

        /// <summary>Редактируемый лист.</summary>
        public INTERNET_ORDER_DELIVERY_LIST DataSource { get; private set; }

        /// <summary>Открывает сохранённый лист.</summary>
        public DialogResult ShowDialog(Guid idDeliveryList)
        {
            // When no list is found the form is never shown and Cancel is returned, so callers
            // treat a missing list like a cancelled edit.
            INTERNET_ORDER_DELIVERY_LIST deliveryList = bl.Load(idDeliveryList);
            if (deliveryList == null)
            {
                MessageBox.Show("Сопроводительный лист не найден", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult.Cancel;
            }
            SetDataSource(deliveryList);
            return ShowDialog();
        }

        /// <summary>Создаёт и сохраняет лист с одним интернет-заказом.</summary>
        public void CreateDeliveryListByInternetOrderId(Guid idInternetOrder)
        {
            INTERNET_ORDER_DELIVERY_LIST deliveryList = new INTERNET_ORDER_DELIVERY_LIST { ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL = Guid.NewGuid() };
            deliveryList.Items.Add(new INTERNET_ORDER_DELIVERY_LIST_ITEM
            {
                ID_INTERNET_ORDER_DELIVERY_LIST_ITEM_GLOBAL = Guid.NewGuid(),
                ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL = deliveryList.ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL,
                ID_INTERNET_ORDER_GLOBAL = idInternetOrder
            });
            SetDataSource(deliveryList);
            // The number is assigned here because LoadHeader runs only when the form is shown. The
            // list is saved with no courier and no dialog.
            DataSource.NUMBER = bl.GetNewDeliveryListNumber();
            bl.Save(DataSource);
        }

        /// <summary>
        /// Курьеры в выборе; у нового листа - новый номер.
        /// </summary>
        private void LoadHeader()
        {
            // A stored list keeps its number, and only a list still at 0 draws a new one.
            if (DataSource.NUMBER == 0)
                DataSource.NUMBER = bl.GetNewDeliveryListNumber();
            cbCourier.Items.Clear();
            foreach (string name in bl.GetCourierNames())
                cbCourier.Items.Add(name);
            // A stored courier missing from the current names is appended so that SelectedItem can
            // still pick it. With no courier name, nothing is selected.
            if (!string.IsNullOrEmpty(DataSource.COURIER_NAME) && !cbCourier.Items.Contains(DataSource.COURIER_NAME))
                cbCourier.Items.Add(DataSource.COURIER_NAME);
            cbCourier.SelectedItem = DataSource.COURIER_NAME;
            tbNumber.Text = DataSource.NUMBER.ToString();
        }

        /// <summary>
        /// Заказы выбираются в списке интернет-заказов (несколько сразу).
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (PluginFormView plugin = AppManager.GetPluginView("INTERNET_ORDER", this))
            {
                plugin.Show(ESelectMode.Multi);
                GridController grid = plugin.Grid(0);
                // Nothing is added when the selection is cancelled or the view has no grid.
                if (plugin.SelectResult && grid != null)
                    AddOrders(grid, grid.SelectedRows());
            }
        }

        /// <summary>
        /// Добавляет в лист заказы строк списка интернет-заказов (данные заказа - из столбцов строки
        /// с теми же именами); заказ, уже входящий в лист, не повторяется.
        /// </summary>
        public void AddOrders(IGridController grid, IList<DataRow> rows)
        {
            if (rows.Count == 0)
                return;
            // Clone copies only the schema, and ImportRow copies each row into it, so GetList
            // reads exactly the selected rows in their order. rows[0] supplies that schema, which
            // is why an empty selection returns first.
            DataTable table = rows[0].Table.Clone();
            foreach (DataRow row in rows)
                table.ImportRow(row);
            List<INTERNET_ORDER_DELIVERY_LIST_ITEM> items = new SqlLoaderEx<INTERNET_ORDER_DELIVERY_LIST_ITEM>().GetList(table);
            // items[i] is paired with rows[i], which relies on GetList returning one item per row
            // in table order.
            for (int i = 0; i < items.Count; i++)
            {
                INTERNET_ORDER_DELIVERY_LIST_ITEM item = items[i];
                // Without a grid, the order id is whatever GetList filled in.
                if (grid != null)
                    item.ID_INTERNET_ORDER_GLOBAL = grid.RowGuid(rows[i]);
                // Checked against the items already in the list, including ones added earlier in
                // this loop, so an order already present or selected twice is added only once.
                if (DataSource.Items.Any(x => x.ID_INTERNET_ORDER_GLOBAL == item.ID_INTERNET_ORDER_GLOBAL))
                    continue;
                item.ID_INTERNET_ORDER_DELIVERY_LIST_ITEM_GLOBAL = Guid.NewGuid();
                item.ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL = DataSource.ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL;
                DataSource.Items.Add(item);
            }
            bsItems.ResetBindings(false);
        }

        private void SetDataSource(INTERNET_ORDER_DELIVERY_LIST deliveryList)
        {
            DataSource = deliveryList;
            // The grid is bound to the list's own Items collection, so adding and removing in this
            // form change that object directly, even if the dialog is cancelled.
            bsItems.DataSource = deliveryList.Items;
            bsItems.ResetBindings(false);
        }

        private void AddColumn(string property, string header)
        {
            grdItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = property });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Current is null when the list is empty, and then nothing is removed.
            INTERNET_ORDER_DELIVERY_LIST_ITEM item = bsItems.Current as INTERNET_ORDER_DELIVERY_LIST_ITEM;
            if (item == null)
                return;
            DataSource.Items.Remove(item);
            bsItems.ResetBindings(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The dialog never saves a list with no orders.
            if (DataSource.Items.Count == 0)
            {
                MessageBox.Show("В листе нет ни одного заказа", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Null when no courier is selected.
            DataSource.COURIER_NAME = cbCourier.SelectedItem as string;
            // If Save throws, DialogResult is not set and the form stays open. On success, setting
            // DialogResult closes the modal form.
            bl.Save(DataSource);
            DialogResult = DialogResult.OK;
        }
    }
}
