/*
 * Grid action that prints the document a row points to: it gets the journal view for the row's
 * DOC_TYPE, loads the document from that view's first grid by ID_GLOBAL, tries ID_LOCAL when the
 * GUID lookup returns null, and shows a ReportDocumentForm for that single row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;

namespace ralraRex.Dictionary.Client.DocumentVed
{
    public class DocumentVedPrintDocument : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            string docType = row.GetString("DOC_TYPE");
            Guid idGlobal = row.GetGuid("ID_GLOBAL");
            long idLocal = row.GetLong("ID_LOCAL");

            PluginFormView pView = AppManager.GetPluginView(docType);
            IGridController grid = pView.Grid(0);

            DataRow ii = grid.LoadRowByGuid(idGlobal);
            if (ii == null)
                ii = grid.LoadRowById(idLocal);

            ReportDocumentForm doc = new ReportDocumentForm(null, pView.Grid(0), new List<DataRowItem> {new DataRowItem (grid, ii)}, string.Empty);
            AppManager.RegisterForm(doc, "");
            doc.Show();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController != null && row != null;
        }
        #endregion
    }
}
