/*
 * Edits a DRUG_STORE_ORDER through labelled editors for the number, date and buyer details, plus a
 * grid of items bound through a BindingSource to the order's Items list. Items are added by
 * picking goods in the GOODS2 plugin view and loading them through DrugStoreOrderController. Goods
 * that IsDuplicate finds already in the order are skipped. The current grid row can be removed.
 * Object2Control binds the grid to the order's own Items list, so item edits, additions and
 * removals land directly in the order. Control2Object copies back only the header fields, and the
 * number is never written back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.DrugStoreOrder.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.DrugStoreOrder.Client
{
    /// <summary>
    /// Заказ аптеки: реквизиты покупателя и строки товаров с ценой и количеством. Товары
    /// добавляются выбором в справочнике; повторный товар не добавляется.
    /// </summary>
    public class DrugStoreForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox txtDocNum = new TextBox { ReadOnly = true };
        private readonly DateTimePicker dtDocDate = new DateTimePicker();
        private readonly TextBox txtUserName = new TextBox();
        private readonly TextBox txtUserPhone = new TextBox();
        private readonly TextBox txtUserEmail = new TextBox();
        private readonly TextBox txtUserAddress = new TextBox();
        private readonly TextBox txtComment = new TextBox();
        private readonly Button bAddGoods = new Button { Text = "Добавить товары", Width = 120 };
        private readonly Button bDeleteItem = new Button { Text = "Удалить строку", Width = 120 };
        private readonly DataGridView grid = new DataGridView();
        /// <summary>
        /// Sits between the grid and Order.Items; after the list is changed directly, ResetBindings
        /// is needed before the grid shows the change.
        /// </summary>
        private readonly BindingSource items = new BindingSource();

        public DrugStoreForm()
        {
            SuspendLayout();
            Text = "Заказ";
            ClientSize = new Size(622, 480);

            // Seven rows at 26-pixel steps move y from 10 to 192. The buttons sit at 192, and the
            // grid starts 28 pixels lower, at 220.
            int y = 10;
            AddRow("Номер:", txtDocNum, ref y);
            AddRow("Дата:", dtDocDate, ref y);
            AddRow("Покупатель:", txtUserName, ref y);
            AddRow("Телефон:", txtUserPhone, ref y);
            AddRow("E-mail:", txtUserEmail, ref y);
            AddRow("Адрес:", txtUserAddress, ref y);
            AddRow("Комментарий:", txtComment, ref y);

            bAddGoods.Location = new Point(10, y);
            bAddGoods.Click += delegate { AddGoods(); };
            bDeleteItem.Location = new Point(135, y);
            bDeleteItem.Click += delegate { DeleteItem(); };
            Controls.Add(bAddGoods);
            Controls.Add(bDeleteItem);
            y += 28;

            // Columns are defined by hand and bound by property name, so only Goods, Price and
            // Quantity appear. Goods is read-only, and rows come and go only through the two
            // buttons.
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Goods", HeaderText = "Товар", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Price", HeaderText = "Цена", Width = 90 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Quantity", HeaderText = "Количество", Width = 90 });
            grid.DataSource = items;
            grid.Location = new Point(10, y);
            grid.Size = new Size(600, pBottom.Top - y - 5);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(grid);
            ResumeLayout(false);
        }

        private void AddRow(string caption, Control editor, ref int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), Size = new Size(150, 18) });
            editor.Location = new Point(165, y);
            editor.Size = new Size(445, 20);
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(editor);
            y += 26;
        }

        /// <summary>
        /// A typed view of the base form's EditObject; the cast holds only while a DRUG_STORE_ORDER
        /// is being edited.
        /// </summary>
        private DRUG_STORE_ORDER Order
        {
            get { return (DRUG_STORE_ORDER)EditObject; }
        }

        private void AddGoods()
        {
            // The selected ids are collected inside the using block, so the view is disposed
            // before the items are loaded.
            List<long> goods = new List<long>();
            using (PluginFormView view = AppManager.GetPluginView("GOODS2"))
            {
                view.Show(ESelectMode.Multi);
                // Cancelling the selection returns here and leaves the order unchanged.
                if (!view.SelectResult)
                    return;
                GridController goodsGrid = view.Grid();
                foreach (DataRow row in goodsGrid.SelectedRows())
                    goods.Add(goodsGrid.RowId(row));
            }
            foreach (DRUG_STORE_ORDER_ITEM item in ((DrugStoreOrderController)_controller).LoadItems(goods))
            {
                DRUG_STORE_ORDER_ITEM duplicate;
                // Goods already present in the order are skipped, so picking the same goods twice
                // still yields a single line.
                if (!DrugStoreOrderController.IsDuplicate(Order, item, out duplicate))
                    Order.Items.Add(item);
            }
            // The argument is false because only the list contents changed and not the item
            // properties, so the grid rereads its rows without rebuilding its columns' metadata.
            items.ResetBindings(false);
        }

        private void DeleteItem()
        {
            // Returns without change when no row is current, for example when the grid is empty.
            DRUG_STORE_ORDER_ITEM item = items.Current as DRUG_STORE_ORDER_ITEM;
            if (item == null)
                return;
            Order.Items.Remove(item);
            items.ResetBindings(false);
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Заказ"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var order = (DRUG_STORE_ORDER)editObject;
            txtDocNum.Text = order.DocNum;
            // A new order with an unset date (DateTime.MinValue) shows today instead;
            // DateTimePicker would reject DateTime.MinValue because it lies below the picker's
            // MinDate.
            dtDocDate.Value = order.DocDate == DateTime.MinValue ? DateTime.Today : order.DocDate;
            txtUserName.Text = order.UserName;
            txtUserPhone.Text = order.UserPhone;
            txtUserEmail.Text = order.UserEmail;
            txtUserAddress.Text = order.UserAddress;
            txtComment.Text = order.Comment;
            // Binds the order's own Items list, so grid edits of Price and Quantity change the
            // order directly.
            items.DataSource = order.Items;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            // Commits a cell that is still being edited, so its value reaches the bound item
            // before the order is validated or saved.
            grid.EndEdit();
            var order = (DRUG_STORE_ORDER)editObject;
            // DocNum and Items are not copied here; the number is read-only, and the items were
            // already edited in place through the binding.
            order.DocDate = dtDocDate.Value;
            order.UserName = txtUserName.Text.Trim();
            order.UserPhone = txtUserPhone.Text.Trim();
            order.UserEmail = txtUserEmail.Text.Trim();
            order.UserAddress = txtUserAddress.Text.Trim();
            order.Comment = txtComment.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            foreach (Control control in Controls)
            {
                // The number box is excluded as well, so it keeps its own state.
                if (control != pBottom && !(control is Label) && control != txtDocNum)
                    control.Enabled = canModify;
            }
            // The grid stays enabled even when canModify is false, so rows can still be scrolled
            // and selected; only editing is switched off through ReadOnly.
            grid.Enabled = true;
            grid.ReadOnly = !canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((DrugStoreOrderController)_controller).ValidateObject(editObject);
        }

        #endregion
    }
}
