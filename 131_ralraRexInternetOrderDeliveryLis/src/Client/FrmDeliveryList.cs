// Written for the build: the delivery-list editor was missing from the first commit. Its actions
// open it empty (add), for a stored list (ShowDialog(Guid), edit) or have it make a list for one
// internet order (CreateDeliveryListByInternetOrderId); OK stores the list through
// InternetOrderDeliveryListBl, after which DataSource holds the stored list.
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.InternetOrderDeliveryList.BusinessLogic;
using ralraRex.InternetOrderDeliveryList.BusinessObjects;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    /// <summary>
    /// Сопроводительный лист курьера
    /// </summary>
    public class FrmDeliveryList : Form
    {
        private readonly InternetOrderDeliveryListBl bl = new InternetOrderDeliveryListBl();
        private readonly DataGridView grdItems;
        private readonly BindingSource bsItems;
        private readonly Button btnRemove;
        private readonly Button btnOk;
        private readonly Button btnCancel;

        public FrmDeliveryList()
        {
            bsItems = new BindingSource();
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
            btnRemove = new Button { Text = "Убрать заказ", Location = new Point(12, 310), Size = new Size(110, 23) };
            btnOk = new Button { Text = "OK", Location = new Point(536, 310), Size = new Size(75, 23) };
            btnCancel = new Button { Text = "Отмена", Location = new Point(617, 310), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnRemove.Click += btnRemove_Click;
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { grdItems, btnRemove, btnOk, btnCancel });
            ClientSize = new Size(704, 345);
            Text = "Сопроводительный лист курьера";
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
            SetDataSource(new INTERNET_ORDER_DELIVERY_LIST { ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL = Guid.NewGuid() });
        }

        /// <summary>Редактируемый лист.</summary>
        public INTERNET_ORDER_DELIVERY_LIST DataSource { get; private set; }

        /// <summary>Открывает сохранённый лист.</summary>
        public DialogResult ShowDialog(Guid idDeliveryList)
        {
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
            bl.Save(DataSource);
        }

        private void SetDataSource(INTERNET_ORDER_DELIVERY_LIST deliveryList)
        {
            DataSource = deliveryList;
            bsItems.DataSource = deliveryList.Items;
            bsItems.ResetBindings(false);
        }

        private void AddColumn(string property, string header)
        {
            grdItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Name = property });
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            INTERNET_ORDER_DELIVERY_LIST_ITEM item = bsItems.Current as INTERNET_ORDER_DELIVERY_LIST_ITEM;
            if (item == null)
                return;
            DataSource.Items.Remove(item);
            bsItems.ResetBindings(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            bl.Save(DataSource);
            DialogResult = DialogResult.OK;
        }
    }
}
