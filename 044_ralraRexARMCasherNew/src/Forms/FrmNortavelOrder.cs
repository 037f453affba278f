/*
 * Builds a customer order from buyer fields, a search box and a grid of items, with Save and Send
 * buttons. Items live in _items, which is bound to the grid; AddGoods fills it from the
 * FrmNortavelGoods picker, Delete removes the current row, and quantity is the only editable
 * column. FillOrder validates the input and copies the buyer fields into the single _order object.
 * SaveOrder passes that object, with a copy of the items, to Controller.Save, and SendOrder saves
 * first and calls Controller.Send only after a successful save. Controller must be set before the
 * cashier adds, saves or sends, because it is handed to the picker and called directly.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Nortavel;
using ralraRex.ARMUtils;
using ralraRex.NortaVel.UI;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Заказ покупателя в интернет-аптеке партнёра (F11 в окне выбора товара): покупатель, товары
    /// из каталога партнёра (FrmNortavelGoods), сохранение и отправка через ZdrFormController.
    /// </summary>
    public class FrmNortavelOrder : Form
    {
        /// <summary>
        /// One order object serves the form's whole lifetime. Each Save or Send reuses it and
        /// overwrites its buyer fields from the text boxes.
        /// </summary>
        private readonly NortavelBL.NortavelOrder _order = new NortavelBL.NortavelOrder();
        /// <summary>
        /// A BindingList lets the grid show added and removed rows without being rebound. A change
        /// to an existing item still needs ResetItem.
        /// </summary>
        private readonly BindingList<NortavelBL.NortavelOrderItem> _items = new BindingList<NortavelBL.NortavelOrderItem>();

        private TextBox txtSurname;
        private TextBox txtName;
        private TextBox txtPhone;
        private TextBox txtEmail;
        private TextBox txtSmsCode;
        private TextBox txtSearch;
        private DataGridView grdItems;
        private Button btnAdd;
        private Button btnSave;
        private Button btnSend;

        public ZdrFormController Controller { get; set; }

        public FrmNortavelOrder()
        {
            InitializeComponent();
            grdItems.AutoGenerateColumns = false;
            grdItems.DataSource = _items;
        }

        private void InitializeComponent()
        {
            Text = "Заказ в интернет-аптеку";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(640, 460);
            KeyPreview = true;

            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            txtSurname = AddField(fields, "Фамилия");
            txtName = AddField(fields, "Имя");
            txtPhone = AddField(fields, "Телефон");
            txtEmail = AddField(fields, "E-mail");
            txtSmsCode = AddField(fields, "Код из SMS");

            var searchPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            txtSearch = new TextBox { Width = 400 };
            txtSearch.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; AddGoods(); } };
            btnAdd = new Button { Text = "Добавить товар (F2)", AutoSize = true };
            btnAdd.Click += (s, e) => AddGoods();
            searchPanel.Controls.Add(txtSearch);
            searchPanel.Controls.Add(btnAdd);

            grdItems = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
            grdItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NAME", HeaderText = "Товар", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grdItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "PRICE", HeaderText = "Цена", ReadOnly = true, Width = 90 });
            grdItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "QUANTITY", HeaderText = "Кол-во", Width = 70 });

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new Button { Text = "Закрыть", AutoSize = true, DialogResult = DialogResult.Cancel };
            btnSend = new Button { Text = "Отправить", AutoSize = true };
            btnSend.Click += (s, e) => SendOrder();
            btnSave = new Button { Text = "Сохранить", AutoSize = true };
            btnSave.Click += (s, e) => SaveOrder();
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnSend);
            buttons.Controls.Add(btnSave);
            CancelButton = btnClose;

            Controls.Add(grdItems);
            Controls.Add(searchPanel);
            Controls.Add(fields);
            Controls.Add(buttons);
        }

        private static TextBox AddField(TableLayoutPanel panel, string caption)
        {
            var textBox = new TextBox { Width = 300 };
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(textBox);
            return textBox;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F2:
                    AddGoods();
                    return true;
                case Keys.Delete:
                    // Delete is handled only while the grid itself has focus, so in the text boxes
                    // it still deletes characters. While a quantity cell is being edited, the
                    // editing control has focus instead, so the key edits the cell text.
                    if (grdItems.Focused && grdItems.CurrentRow != null)
                    {
                        _items.RemoveAt(grdItems.CurrentRow.Index);
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Товар из каталога партнёра: уже заказанный прибавляет единицу, новый встаёт строкой с
        /// количеством 1 и ценой из каталога.
        /// </summary>
        private void AddGoods()
        {
            // The search box text becomes the picker's Prefilter. F2, the button and Enter in the
            // search box all open the same picker.
            using (var frm = new FrmNortavelGoods { Controller = Controller, Prefilter = txtSearch.Text })
            {
                // Cancelling the picker, or closing it with no current row, adds nothing.
                if (frm.ShowDialog(this) != DialogResult.OK || frm.Current == null)
                    return;
                var goods = frm.Current;
                // Items are matched by XML_ID. Picking the same catalogue item three times
                // therefore gives one row with QUANTITY 3, not three rows.
                var item = _items.FirstOrDefault(i => i.XML_ID == goods.XmlId);
                if (item != null)
                {
                    item.QUANTITY++;
                    // ResetItem makes the grid redraw the row whose quantity just changed.
                    _items.ResetItem(_items.IndexOf(item));
                    return;
                }
                _items.Add(new NortavelBL.NortavelOrderItem
                {
                    ID_NORTAVEL_ORDER_ITEMS_GLOBAL = Guid.NewGuid(),
                    NAME = goods.GoodName,
                    XML_ID = goods.XmlId,
                    PRICE = goods.Price.HasValue ? (decimal?)goods.Price.Value : null,
                    QUANTITY = 1
                });
            }
        }

        private bool FillOrder()
        {
            if (string.IsNullOrWhiteSpace(txtPhone.Text))
            {
                UtilsArm.ShowMessageExclamationOK("Укажите телефон покупателя");
                return false;
            }
            // This rejects an empty order, and also any row whose quantity the cashier edited down
            // to 0 or below.
            if (_items.Count == 0 || _items.Any(i => i.QUANTITY <= 0))
            {
                UtilsArm.ShowMessageExclamationOK("В заказе нет товаров или у товара не указано количество");
                return false;
            }
            // Only the phone is required; the other fields are trimmed and may be empty.
            _order.BUYER_SURNAME = txtSurname.Text.Trim();
            _order.BUYER_NAME = txtName.Text.Trim();
            _order.BUYER_PHONE = txtPhone.Text.Trim();
            _order.BUYER_EMAIL = txtEmail.Text.Trim();
            _order.SMS_CODE = txtSmsCode.Text.Trim();
            return true;
        }

        private bool SaveOrder()
        {
            if (!FillOrder())
                return false;
            // Any error from Controller.Save is shown to the cashier and turned into false, so
            // SendOrder stops without sending.
            try
            {
                Controller.Save(_order, _items.ToList());
                return true;
            }
            catch (Exception ex)
            {
                UtilsArm.ShowMessageErrorOK("Не удалось сохранить заказ: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Заказ сохраняется и отправляется партнёру; после отправки окно закрывается.
        /// </summary>
        private void SendOrder()
        {
            if (!SaveOrder())
                return;
            try
            {
                // Send receives the same order and items that were just saved. If it fails, the
                // order stays saved and the form stays open, so Send can be pressed again.
                Controller.Send(_order, _items.ToList());
            }
            catch (Exception ex)
            {
                UtilsArm.ShowMessageErrorOK("Не удалось отправить заказ: " + ex.Message);
                return;
            }
            UtilsArm.ShowMessageInformationOK("Заказ отправлен. Номер заказа: " + _order.ORDER_ID);
            DialogResult = DialogResult.OK;
        }
    }
}
