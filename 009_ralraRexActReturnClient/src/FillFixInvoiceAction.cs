/*
 * Grid action that edits the correction-invoice fields of an act return. It loads the document and
 * copies its four number and date fields into a modal dialog. On OK it writes the dialog values
 * back and saves the whole document with an action-log context.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using System.Linq;

namespace ralraRex.ActReturn.Client
{
    class FillFixInvoiceAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var docId = gridController.RowId(row);
            var actReturnToContractorBl = new ACT_RETURN_TO_CONTRACTOR_BL();
            var doc = actReturnToContractorBl.Load(docId);

            var form = new ActReturnEnterFixInvoiceData();
            form.txtFixInvoiceNum.Text = doc.FIX_INVOICE_NUM;
            form.dateFixInvoiceDate.Value = doc.FIX_INVOICE_DATE;
            form.txtFixOfFixInvoiceNum.Text = doc.FIX_OF_FIX_INVOICE_NUM;
            form.dateFixOfFixInvoiceDate.Value = doc.FIX_OF_FIX_INVOICE_DATE;

            var dialogResult = form.ShowDialog();

            // Cancel or close returns before any field changes, so nothing is saved.
            if (dialogResult != DialogResult.OK)
                return;

            doc.FIX_INVOICE_NUM = form.txtFixInvoiceNum.Text;
            doc.FIX_INVOICE_DATE = form.dateFixInvoiceDate.Value;
            doc.FIX_OF_FIX_INVOICE_NUM = form.txtFixOfFixInvoiceNum.Text;
            doc.FIX_OF_FIX_INVOICE_DATE = form.dateFixOfFixInvoiceDate.Value;

            var xmlLoggerContext = ActionLogger.GetXmlContext("ActReturnToContractor", SecurityContextEx.USER_GUID);

            actReturnToContractorBl.SaveDocument(doc, xmlLoggerContext);
        }

        /// <summary>
        /// True only when the document is Processed and at least one line has IS_KIZ set; an empty
        /// item list gives false.
        /// </summary>
        private bool isProcessedAndKizzed(long docId)
        {
            var actReturnToContractorBl = new ACT_RETURN_TO_CONTRACTOR_BL();
            var doc = actReturnToContractorBl.Load(docId);

            return (doc.Items.Any(x => x.IS_KIZ) && (doc.State == ralraRex.Interfaces.EDocumentState.Processed));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A null row returns false before any server call; every other call loads the full
            // document to test its state and lines.
            if (row == null)
                return false;

            var docId = gridController.RowId(row);

            return isProcessedAndKizzed(docId);
        }
    }
}
