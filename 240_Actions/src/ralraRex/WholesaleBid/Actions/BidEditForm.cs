/*
 * Dialog that edits a wholesale bid and its rows without touching the bid until OK. The
 * constructor copies the rows into a BindingList bound to the grid, and adding or deleting goods
 * changes only that list. OnOk passes the header fields to Apply. Apply checks a trial copy with
 * CheckBid and writes the fields and rows back only if the check passes. Edit then saves through
 * the data manager, and OnLoad fills the lookups and goods names from the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Managers;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Actions
{
    /// <summary>
    /// Форма оптовой заявки: шапка (номер, дата, получатель, прайс-лист, комментарий) и строки
    /// (товар, количество, цена). Строка добавляется по коду товара. Заявка меняется только по OK.
    /// </summary>
    public class BidEditForm : Form
    {
        private readonly WHOLESALE_BID _bid;
        /// <summary>
        /// Working rows bound to the grid, built from Clone of each row; bid.Items is replaced only
        /// in Apply.
        /// </summary>
        private readonly BindingList<WHOLESALE_BID_ITEM> _items;
        /// <summary>
        /// Maps goods id to name for the first grid column; filled in OnLoad and by AddGoods.
        /// </summary>
        private readonly Dictionary<Guid, string> _goodsNames = new Dictionary<Guid, string>();

        private readonly TextBox tbNumber = new TextBox();
        private readonly DateTimePicker dtpDate = new DateTimePicker();
        private readonly ComboBox cbRecipient = new ComboBox();
        private readonly ComboBox cbPriceList = new ComboBox();
        private readonly TextBox tbComment = new TextBox();
        private readonly TextBox tbGoodsCode = new TextBox();
        private readonly DataGridView dgvItems = new DataGridView();

        public BidEditForm(WHOLESALE_BID bid)
        {
            if (bid == null)
                throw new ArgumentNullException("bid");
            // A null row list becomes an empty one, so the Select below and the later save always
            // have a list.
            if (bid.Items == null)
                bid.Items = new List<WHOLESALE_BID_ITEM>();
            _bid = bid;
            _items = new BindingList<WHOLESALE_BID_ITEM>(bid.Items.Select(i => i.Clone()).ToList());
            InitializeComponent();
        }

        /// <summary>
        /// Открывает форму; по OK сохраняет заявку со строками. true - заявка сохранена.
        /// </summary>
        public static bool Edit(WHOLESALE_BID bid)
        {
            using (var form = new BidEditForm(bid))
            {
                // Cancel returns false and bid stays as it was, because Apply runs only from OK.
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
            }
            // Saves after the form is disposed; by now bid already holds the applied header and
            // rows.
            new WholesaleBidDataManager().Save(bid, bid.Items);
            return true;
        }

        /// <summary>
        /// Ошибка заявки, с которой её нельзя сохранить, или null: нужен получатель и строки с
        /// положительным количеством.
        /// </summary>
        public static string CheckBid(WHOLESALE_BID bid)
        {
            if (bid.ID_RECIPIENT == Guid.Empty)
                return "Не указан получатель";
            // A null row list passes, and so does an empty one; rows with quantities 2 and 0 fail
            // on the second.
            if (bid.Items != null && bid.Items.Any(i => i.QUANTITY <= 0))
                return "Количество в строке заявки должно быть больше нуля";
            return null;
        }

        /// <summary>
        /// Переносит поля формы в заявку; строки получают id заявки. Заявка с ошибкой не меняется,
        /// ошибка возвращается.
        /// </summary>
        public string Apply(string number, DateTime date, Guid idRecipient, Guid? idPriceList, string comment)
        {
            var edited = _bid.Clone();
            edited.BID_NUMBER = number;
            edited.BID_DATE = date;
            edited.ID_RECIPIENT = idRecipient;
            edited.ID_P_LIST = idPriceList;
            edited.COMMENT = comment;
            edited.Items = _items.ToList();
            // Gives every row the bid id, including rows loaded earlier. This changes the _items
            // objects even when the check below then fails.
            edited.Items.ForEach(i => i.ID_WHOLESALE_BID = edited.ID_WHOLESALE_BID);

            string error = CheckBid(edited);
            if (error != null)
                return error;

            _bid.BID_NUMBER = edited.BID_NUMBER;
            _bid.BID_DATE = edited.BID_DATE;
            _bid.ID_RECIPIENT = edited.ID_RECIPIENT;
            _bid.ID_P_LIST = edited.ID_P_LIST;
            _bid.COMMENT = edited.COMMENT;
            // _bid.Items now refers to the form's own row objects, which Edit passes to Save.
            _bid.Items = edited.Items;
            return null;
        }

        /// <summary>
        /// Строка нового товара (количество 1, цена из прайс-листа при обработке); тот же товар
        /// второй раз не добавляется - растёт количество его строки.
        /// </summary>
        public void AddGoods(Guid idGoodsGlobal, string name)
        {
            _goodsNames[idGoodsGlobal] = name;
            WHOLESALE_BID_ITEM item = _items.FirstOrDefault(i => i.ID_GOODS_GLOBAL == idGoodsGlobal);
            if (item != null)
            {
                // Adding the same code twice gives one row with quantity 2; ResetItem tells the
                // grid that this row changed.
                item.QUANTITY++;
                _items.ResetItem(_items.IndexOf(item));
                return;
            }
            _items.Add(new WHOLESALE_BID_ITEM
            {
                ID_WHOLESALE_BID_ITEM = Guid.NewGuid(),
                ID_WHOLESALE_BID = _bid.ID_WHOLESALE_BID,
                ID_GOODS_GLOBAL = idGoodsGlobal,
                QUANTITY = 1,
                Status = BidItemStatus.Unprocessed
            });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (var cn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                cn.OpenConnection();
                // The selection follows the bid's stored ids. If the recipient id is not in the
                // list, nothing is selected and OK reports a missing recipient. An unmatched price
                // list is sent as null.
                FillCombo(cbRecipient, cn.Query<LookupItem>("select ID_CONTRACTOR_GLOBAL as Id, NAME as Name from dbo.CONTRACTOR order by NAME"), _bid.ID_RECIPIENT);
                FillCombo(cbPriceList, cn.Query<LookupItem>("select ID_P_LIST as Id, NAME as Name from dbo.P_LIST order by NAME"), _bid.ID_P_LIST);
                Guid[] ids = _items.Select(i => i.ID_GOODS_GLOBAL).Distinct().ToArray();
                // Names are loaded only for goods already in the bid; an empty list skips the
                // query.
                if (ids.Length > 0)
                {
                    foreach (LookupItem goods in cn.Query<LookupItem>("select ID_GOODS_GLOBAL as Id, NAME as Name from dbo.GOODS where ID_GOODS_GLOBAL in @ids", new { ids }))
                        _goodsNames[goods.Id] = goods.Name;
                }
            }
            tbNumber.Text = _bid.BID_NUMBER;
            // MinValue marks an unset date, and DateTimePicker rejects values before its minimum
            // date, so the current time is shown instead.
            dtpDate.Value = _bid.BID_DATE == DateTime.MinValue ? DateTime.Now : _bid.BID_DATE;
            tbComment.Text = _bid.COMMENT;
        }

        private static void FillCombo(ComboBox combo, IEnumerable<LookupItem> items, Guid? selected)
        {
            combo.Items.Clear();
            foreach (LookupItem item in items)
            {
                combo.Items.Add(item);
                if (selected.HasValue && item.Id == selected.Value)
                    combo.SelectedItem = item;
            }
        }

        private void OnAddGoods(object sender, EventArgs e)
        {
            // An empty code after trimming returns without a query.
            string code = tbGoodsCode.Text.Trim();
            if (code.Length == 0)
                return;
            LookupItem goods;
            using (var cn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                cn.OpenConnection();
                goods = cn.QueryFirstOrDefault<LookupItem>("select ID_GOODS_GLOBAL as Id, NAME as Name from dbo.GOODS where CODE = @code", new { code });
            }
            // When no goods match, the code stays in the box so it can be corrected.
            if (goods == null)
            {
                Logger.ShowInfo("Товар с кодом {0} не найден", code);
                return;
            }
            AddGoods(goods.Id, goods.Name);
            tbGoodsCode.Clear();
        }

        private void OnDeleteItem(object sender, EventArgs e)
        {
            // Deletes nothing when there is no current row or the row is not bound to a bid item.
            var item = dgvItems.CurrentRow == null ? null : dgvItems.CurrentRow.DataBoundItem as WHOLESALE_BID_ITEM;
            if (item != null)
                _items.Remove(item);
        }

        private void OnOk(object sender, EventArgs e)
        {
            // Commits a cell still being edited, so a quantity typed last reaches _items before
            // Apply reads it.
            dgvItems.EndEdit();
            var recipient = cbRecipient.SelectedItem as LookupItem;
            var priceList = cbPriceList.SelectedItem as LookupItem;
            // No selected recipient becomes Guid.Empty, which CheckBid rejects; no selected price
            // list becomes null.
            string error = Apply(tbNumber.Text, dtpDate.Value, recipient == null ? Guid.Empty : recipient.Id,
                priceList == null ? (Guid?)null : priceList.Id, tbComment.Text);
            if (error != null)
            {
                Logger.ShowInfo(error);
                return;
            }
            // The OK button has no DialogResult of its own, so the form closes only here, after
            // Apply succeeds.
            DialogResult = DialogResult.OK;
        }

        private void OnFormatCell(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Formats only the goods column, which has no DataPropertyName and gets its text from
            // here.
            if (e.ColumnIndex != 0 || e.RowIndex < 0 || e.RowIndex >= _items.Count)
                return;
            string name;
            Guid id = _items[e.RowIndex].ID_GOODS_GLOBAL;
            e.Value = _goodsNames.TryGetValue(id, out name) ? name : id.ToString();
            e.FormattingApplied = true;
        }

        /// <summary>
        /// Builds the layout in code. The grid is added to Controls first, so its Fill docking
        /// takes the space left by the docked panels. The header is added after goodsPanel, so it
        /// sits above it.
        /// </summary>
        private void InitializeComponent()
        {
            Text = "Оптовая заявка";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 460);

            var header = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 5, Height = 140 };
            header.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            cbRecipient.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPriceList.DropDownStyle = ComboBoxStyle.DropDownList;
            AddRow(header, "Номер:", tbNumber);
            AddRow(header, "Дата:", dtpDate);
            AddRow(header, "Получатель:", cbRecipient);
            AddRow(header, "Прайс-лист:", cbPriceList);
            AddRow(header, "Комментарий:", tbComment);

            var goodsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            var btnAdd = new Button { Text = "Добавить", AutoSize = true };
            btnAdd.Click += OnAddGoods;
            var btnDel = new Button { Text = "Удалить строку", AutoSize = true };
            btnDel.Click += OnDeleteItem;
            goodsPanel.Controls.Add(new Label { Text = "Код товара:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            goodsPanel.Controls.Add(tbGoodsCode);
            goodsPanel.Controls.Add(btnAdd);
            goodsPanel.Controls.Add(btnDel);

            dgvItems.Dock = DockStyle.Fill;
            dgvItems.AutoGenerateColumns = false;
            dgvItems.AllowUserToAddRows = false;
            dgvItems.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Товар", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgvItems.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Количество", DataPropertyName = "QUANTITY" });
            dgvItems.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Цена", DataPropertyName = "PRICE" });
            dgvItems.CellFormatting += OnFormatCell;
            dgvItems.DataSource = _items;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "OK" };
            btnOk.Click += OnOk;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Controls.Add(dgvItems);
            Controls.Add(goodsPanel);
            Controls.Add(header);
            Controls.Add(buttons);
        }

        private static void AddRow(TableLayoutPanel panel, string caption, Control editor)
        {
            // Each call adds a caption and then its editor, so with two columns they fill one
            // table row from left to right.
            editor.Dock = DockStyle.Fill;
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(editor);
        }

        private class LookupItem
        {
            public Guid Id { get; set; }
            public string Name { get; set; }

            /// <summary>
            /// Combos display Name through this override; Dapper fills Id and Name from the column
            /// aliases in the queries.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
