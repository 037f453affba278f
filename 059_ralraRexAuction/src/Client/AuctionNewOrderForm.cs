using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Controls;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// A new auction order made from the chosen bids: the user picks the store and the supply
    /// date and types the quantities; OK closes only when the order passes its own validation.
    /// </summary>
    public class AuctionNewOrderForm : Form
    {
        private AUCTION_ORDER _order;
        private readonly MetaPluginDictionarySelectControl editStore;
        private readonly DateControl editSupplyDate;
        private readonly TextBox editComment;
        private readonly DataGridView gridItems;
        private readonly Button bOK;
        private readonly Button bCancel;

        public AuctionNewOrderForm()
        {
            editStore = new MetaPluginDictionarySelectControl();
            editStore.PluginMnemocode = "STORE";
            editStore.UseEnterToOpenPlugin = true;
            editStore.UseSpaceToOpenPlugin = true;
            editSupplyDate = new DateControl();
            editComment = new TextBox();
            gridItems = new DataGridView();
            bOK = new Button();
            bCancel = new Button();
            SuspendLayout();
            AddRow("Склад:", editStore, 12);
            AddRow("Дата поставки:", editSupplyDate, 38);
            AddRow("Комментарий:", editComment, 64);
            gridItems.AutoGenerateColumns = false;
            gridItems.AllowUserToAddRows = false;
            gridItems.AllowUserToDeleteRows = false;
            gridItems.Location = new Point(12, 92);
            gridItems.Size = new Size(696, 240);
            gridItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            AddColumn("SUBSTANCE_NAME", "МНН", true);
            AddColumn("GOODS_TRADE_NAME", "Торговое наименование", true);
            AddColumn("GOODS_PRODUCER_INFO", "Производитель", true);
            AddColumn("PRICE", "Цена", true);
            AddColumn("QUANTITY", "Количество", false);
            bOK.Location = new Point(552, 342);
            bOK.Size = new Size(75, 23);
            bOK.Text = "OK";
            bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOK.Click += bOK_Click;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(633, 342);
            bCancel.Size = new Size(75, 23);
            bCancel.Text = "Отмена";
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton = bCancel;
            ClientSize = new Size(720, 375);
            Controls.AddRange(new Control[] { gridItems, bOK, bCancel });
            StartPosition = FormStartPosition.CenterParent;
            Text = "Новая заявка";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The order edited; its lines are edited in place.
        /// </summary>
        public AUCTION_ORDER Order
        {
            get { return _order; }
            set
            {
                _order = value;
                editStore.Id = value.ID_STORE;
                if (value.SUPPLY_DATE.HasValue)
                    editSupplyDate.Value = value.SUPPLY_DATE.Value;
                editComment.Text = value.COMMENT;
                gridItems.DataSource = new BindingSource { DataSource = value.Items };
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            gridItems.EndEdit();
            _order.ID_STORE = editStore.Id;
            _order.SUPPLY_DATE = editSupplyDate.Value;
            _order.COMMENT = editComment.Text;
            if (_order.Validate())
                DialogResult = DialogResult.OK;
        }

        private void AddRow(string caption, Control edit, int y)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, y + 3);
            label.Text = caption;
            edit.Location = new Point(110, y);
            edit.Size = new Size(300, 20);
            Controls.Add(label);
            Controls.Add(edit);
        }

        private void AddColumn(string property, string header, bool readOnly)
        {
            var column = new DataGridViewTextBoxColumn();
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.ReadOnly = readOnly;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridItems.Columns.Add(column);
        }
    }
}
