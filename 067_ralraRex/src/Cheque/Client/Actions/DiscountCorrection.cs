/*
 * Grid action that opens a modeless discount correction form for a saved cheque, passing it the
 * row's SUM_DISCOUNT and the grid controller, under an INV_BLOCK lock keyed by ID_CHEQUE. When the
 * form closes, the handler restores the captured controller, id and lock, refreshes the row on OK
 * and releases the lock on any close.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Cheque.Client.Actions
{
    public class DiscountCorrection : IPluginGridAction
    {
        private IGridController _controller;
        private long _idDoc;
        private MetaBindableLock _metaLock;     

        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Here the refresh comes before unlocking, so the row is reloaded while the lock is
            // still held.
            if (((Form)sender).DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshRow(_idDoc);
            }

            if (_metaLock != null)
            {
                _metaLock.Unlock();
                _metaLock = null;
            }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            var idDoc = Utils.GetLong(row, "ID_CHEQUE");
            var state = Utils.GetString(row, "DOCUMENT_STATE");
            decimal discount = Utils.GetDecimal(row, "SUM_DISCOUNT");

            if (row == null && idDoc == 0 && state != "SAVE")
            {
                return;
            }

            _idDoc = idDoc;

            var metaLock = new MetaBindableLock("INV_BLOCK", idDoc);
            metaLock.Lock();
            _metaLock = metaLock;
            var form = new FrmDiscountCorrection();
            form.Init(idDoc, discount, gridController);
            // The lambda captures this call's locals, so an Execute for another row made while
            // this form is open cannot change which row is refreshed or which lock is released.
            form.FormClosed += (s, e) =>
            {
                _controller = gridController;
                _idDoc = idDoc;
                _metaLock = metaLock;
                form_FormClosed(s, e);
            };
            form.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            long id = Utils.GetLong(row, "ID_CHEQUE");
            string state = Utils.GetString(row, "DOCUMENT_STATE");

            return row != null && id != 0 && state == "SAVE";
        }
    }
}
