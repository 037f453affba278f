/*
 * Replaces the lot of one cheque line. InitForm loads the cheque and the line and shows the
 * current lot. The select button opens stock selection for the line's store, goods and cheque
 * date. OK is enabled only once a different lot has been chosen; it writes the new lot to the line
 * inside a transaction and closes with OK. InitForm must run before either button is used, because
 * both read the loaded cheque and line.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Cheque.Server;
using ralraRex.Client.Core.Store;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Server.Core;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Замена партии строки чека: партия выбирается из остатков склада строки на дату чека;
    /// по OK строка чека получает выбранную партию.
    /// </summary>
    public class ChangeLot : Form
    {
        private readonly CHEQUE2_BL chequeBl = new CHEQUE2_BL();
        private readonly LOT_MV_BL lotBl = new LOT_MV_BL();
        private readonly Label lblOldLot = new Label();
        private readonly Label lblNewLot = new Label();
        private readonly Button btnOk = new Button();
        /// <summary>
        /// cheque and item come from InitForm; newLot holds the lot last picked in the stock dialog
        /// and decides whether OK is enabled.
        /// </summary>
        private CHEQUE2 cheque;
        private CHEQUE2_ITEM item;
        private LOT_MV newLot;

        public ChangeLot()
        {
            Text = "Замена партии строки чека";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(520, 110);

            lblOldLot.SetBounds(10, 10, 500, 18);
            lblNewLot.SetBounds(10, 34, 400, 18);
            var btnSelect = new Button { Text = "Выбрать..." };
            btnSelect.SetBounds(415, 31, 95, 23);
            btnSelect.Click += btnSelect_Click;
            btnOk.Text = "OK";
            btnOk.Enabled = false;
            btnOk.SetBounds(354, 76, 75, 23);
            btnOk.Click += btnOk_Click;
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(435, 76, 75, 23);
            Controls.AddRange(new Control[] { lblOldLot, lblNewLot, btnSelect, btnOk, btnCancel });
            CancelButton = btnCancel;
        }

        /// <summary>Строка idItem чека idCheque.</summary>
        public void InitForm(long idCheque, long idItem)
        {
            // The cheque is loaded without its lines; only DATE_CHEQUE is used later, as the stock
            // date.
            cheque = chequeBl.Load(idCheque, false);
            item = chequeBl.LoadItem(idItem);
            if (cheque == null || item == null)
                throw new InvalidOperationException("Строка чека не найдена");
            LOT_MV oldLot = lotBl.Load(item.ID_LOT_GLOBAL);
            lblOldLot.Text = "Партия: " + LotName(oldLot);
            lblNewLot.Text = "Новая партия: не выбрана";
        }

        private static string LotName(LOT_MV lot)
        {
            return lot == null ? "не найдена" : string.Format("{0}: {1}, {2}", lot.INTERNAL_BARCODE, lot.GOODS_NAME, lot.SCALE_NAME);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Stock selection is filtered by store, so a line without a store stops here with an
            // exception.
            if (item.ID_STORE == 0)
                throw new Exception("Для строки чека не задан склад");
            using (var ssw = new StockSelectWrapper())
            {
                try
                {
                    // BeginUpdate and EndUpdate bracket the filter changes, and the finally block
                    // calls EndUpdate even if a setter throws. The store and contractor flags both
                    // follow the current user's Is_admin.
                    ssw.StockFilter.BeginUpdate();
                    ssw.StockFilter.StoreId = item.ID_STORE;
                    ssw.StockFilter.ContractorEnabled =
                        ssw.StockFilter.StoreEnabled = SecurityContextEx.Context.User.Is_admin;
                    ssw.StockFilter.DocDate = cheque.DATE_CHEQUE;
                    ssw.StockFilter.IdGoods = item.ID_GOODS;
                }
                finally
                {
                    ssw.StockFilter.EndUpdate();
                }
                // Cancelling keeps any lot chosen earlier and the current OK state.
                if (ssw.Show(ESelectMode.Single) != DialogResult.OK)
                    return;
                StockRecord record = StockSelectWrapper.GetStockRecord(ssw.GridController.SelectedRow());
                newLot = lotBl.Load(record.IdLot);
            }
            lblNewLot.Text = "Новая партия: " + LotName(newLot);
            // OK stays disabled when the picked lot is the one the line already has, or when the
            // lot fails to load.
            btnOk.Enabled = newLot != null && newLot.ID_LOT_GLOBAL != item.ID_LOT_GLOBAL;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A warning appears when the lot's remainder is below the line quantity, e.g.
            // QUANTITY_REM 3 against QUANTITY 5. Any answer but Yes aborts without changes.
            if (newLot.QUANTITY_REM < item.QUANTITY
                && MessageBox.Show(this, string.Format("Доступно по партии {0}, в строке чека {1}. Продолжить?", newLot.QUANTITY_REM, item.QUANTITY),
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            using (var connection = new SqlConnection(chequeBl.ConnectionString))
            {
                connection.Open();
                // If UpdateChequeItemLot throws, the transaction is disposed uncommitted and so
                // rolled back.
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    chequeBl.UpdateChequeItemLot(item.ID_CHEQUE_ITEM_GLOBAL, newLot.ID_LOT_GLOBAL, connection, transaction);
                    transaction.Commit();
                }
            }
            // Setting DialogResult closes a form shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
