/*
 * Grid action that opens a modeless payment-type correction form for a saved cheque, holding an
 * INV_BLOCK lock keyed by the row's ID_CHEQUE_GLOBAL while the form is open. IsEnabled admits only
 * rows with a non-zero ID_CHEQUE and DOCUMENT_STATE SAVE. Execute reads the row, takes the lock
 * and shows the form. The close handler releases the lock and, on an OK result, refreshes that
 * cheque's row.
 */
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System;

namespace ralraRex.Cheque.Client.Actions
{
    public class ChequePaymentTypeCorrection : IPluginGridAction
    {
        private IGridController _controller;
        private Guid _guidDoc;
        private MetaBindableLock _metaLock;
        private long _idDoc;

        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unlocking and nulling the field before the refresh means a second close event cannot
            // unlock twice, and the lock is released whatever the dialog result.
            if (_metaLock != null)
            {
                _metaLock.Unlock();
                _metaLock = null;
            }
            if (((Form)sender).DialogResult == DialogResult.OK && _controller != null)
            {
                _controller.RefreshRow(_idDoc);
            }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            Guid guidDoc = Utils.GetGuid(row, "ID_CHEQUE_GLOBAL");
            _idDoc = Utils.GetLong(row, "ID_CHEQUE");
            string documentState = Utils.GetString(row, "DOCUMENT_STATE");

            if (row == null && guidDoc == Guid.Empty && documentState != "SAVE")
                return;

            string payType = Utils.GetString(row, "PAY_TYPE");

            _guidDoc = guidDoc;
            // The lock is taken before the form is built and is released only by the close
            // handler, not by Execute.
            MetaBindableLock metaLock = new MetaBindableLock("INV_BLOCK", guidDoc);
            _metaLock = metaLock;
            metaLock.Lock();
            long idDoc = _idDoc;
            FrmChequePaymentTypeCorrection form = new FrmChequePaymentTypeCorrection(_guidDoc, _idDoc, payType);
            
            // Fields are shared per action instance, so each form restores its own
            // controller, id and lock before its close is handled.
            form.FormClosed += delegate(object sender, FormClosedEventArgs e)
            {
                _controller = gridController;
                _idDoc = idDoc;
                _metaLock = metaLock;
                form_FormClosed(sender, e);
            };
            // Show is modeless, so Execute returns at once and the lock stays held until the form
            // closes.
            form.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            long id = Utils.GetLong(row, "ID_CHEQUE");
            string documentState = Utils.GetString(row, "DOCUMENT_STATE");

            return row != null && id != 0 && documentState == "SAVE";
        }
    }
}
