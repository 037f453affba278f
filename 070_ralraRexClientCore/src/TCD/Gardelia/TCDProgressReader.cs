/*
 * Lets the user pick a TCD source in FrmSelectTCDType, takes its barcode batches as XmlDocuments,
 * and writes and shows the rejected positions. Each batch then goes through a caller-supplied
 * delegate inside a ProgressDialog. Each returned DataTable is mapped to TCD_LOT_DATA by
 * SqlLoader, and the rows are gathered into one list. Both overloads return an empty list when the
 * dialog is cancelled or no batches come back. The second also passes a store id and place to the
 * delegate and hands out the error document.
 */
using DevExpress.XtraEditors;
using ralraRex.Client.Core.TCD_Gardelia;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    public class TCDProgressReader
    {
        /// <summary>
        /// Shows progress by setting pd.Current against a range of 0 to the batch count.
        /// </summary>
        public static List<TCD_LOT_DATA> Init(InitTcdLotData initTcdLotData)
        {
            List<TCD_LOT_DATA> _lot_data = new List<TCD_LOT_DATA>();

            FrmSelectTCDType frmSelectType = new FrmSelectTCDType();
            // On cancel nothing is read or logged and the empty list is returned.
            if (frmSelectType.ShowDialog() != DialogResult.OK)
                return _lot_data;

            XmlDocument errorPositionList;

            List<XmlDocument> xmlDocuments = frmSelectType.TCDWrapper.GetXmlData(out errorPositionList);

            // The error log is written before the batch check, so rejected positions are shown
            // even when no batch was accepted.
            TCD_Gardelia.TCDErrorLogger.WriteAndShowErrorLog(errorPositionList);

            if (xmlDocuments == null || xmlDocuments.Count == 0)
                return _lot_data;
            
            SqlLoader<TCD_LOT_DATA> loader = new SqlLoader<TCD_LOT_DATA>();
            List<XmlDocument> docList = xmlDocuments;

            if (docList.Count == 0)
                return _lot_data;

            using (ProgressDialog pd = new ProgressDialog())
            {
                pd.Cursor = Cursors.WaitCursor;
                pd.Init("Идет процесс поиска партий...", true);
                pd.Minimum = 0;
                pd.Maximum = docList.Count;
                pd.Step = 1;
                // The handler fills the captured _lot_data. The list is returned only after
                // pd.ShowDialog has finished.
                pd.DoWork += (param0, param1) =>
                {
                    int _curr_rec = 0;

                    foreach (XmlDocument doc in docList)
                    {
                        // Current is set before its batch is processed, so three batches show 0, 1
                        // and 2.
                        pd.Current = _curr_rec++;
                        DataTable dtRes = initTcdLotData.Invoke(doc);
                        IEnumerable<TCD_LOT_DATA> _cur_lot_data = loader.GetList(dtRes);
                        _lot_data.AddRange(_cur_lot_data);
                    }
                };
                pd.ShowDialog();
            }

            return _lot_data;
        }

        public static List<TCD_LOT_DATA> Init(InitTcdLotDataEx initTcdLotData, long idStore, System.Guid idStorePlace, out XmlDocument errorListDoc)
        {
            List<TCD_LOT_DATA> _lot_data = new List<TCD_LOT_DATA>();
            // Set first so the out parameter is assigned on the cancel path too.
            errorListDoc = null;

            FrmSelectTCDType frmSelectType = new FrmSelectTCDType();
            if (frmSelectType.ShowDialog() != DialogResult.OK)
                return _lot_data;

            List<XmlDocument> xmlDocuments = frmSelectType.TCDWrapper.GetXmlData(out errorListDoc);
            TCD_Gardelia.TCDErrorLogger.WriteAndShowErrorLog(errorListDoc);
            if (xmlDocuments == null || xmlDocuments.Count == 0)
                return _lot_data;

            SqlLoader<TCD_LOT_DATA> loader = new SqlLoader<TCD_LOT_DATA>();
            List<XmlDocument> docList = xmlDocuments;
            if (docList.Count == 0)
                return _lot_data;
            using (ProgressDialog pd = new ProgressDialog())
            {
                
                pd.Cursor = Cursors.WaitCursor;
                pd.Init("Идет процесс поиска партий...", true);
                pd.DoWork += (object sender, DoWorkEventArgs e) =>
                {
                    // If the sender is not a BackgroundWorker, no progress is reported, but every
                    // batch is still processed.
                    BackgroundWorker bw = sender as BackgroundWorker;
                    
                    int _curr_rec = 0;
                    foreach (XmlDocument doc in docList)
                    {
                        if (bw != null)
                        {
                            // The index is taken before the increment, so the first batch reports
                            // GetPercent(0, count).
                            bw.ReportProgress(ProgressDialog.GetPercent(_curr_rec++, docList.Count));
                        }
                        DataTable dtRes = initTcdLotData.Invoke(doc, idStore, idStorePlace);
                        IEnumerable<TCD_LOT_DATA> _cur_lot_data = loader.GetList(dtRes);
                        _lot_data.AddRange(_cur_lot_data);
                    }
                };
                pd.ShowDialog();
            }

            return _lot_data;
        }

    }
}
