/*
 * Loads REP_GOODSCHEQUE data for one cheque id and shows it in a modal DevExpress preview. The
 * local connection is tried first; the main connection is used when the local result is null, has
 * no tables or rows, or its first row has a blank N_CHEQUE. The second table, if present, decides
 * the HasWeightGoods parameter. The cursor is restored and the data set disposed in finally, and
 * errors are rethrown as ReportException.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using ralraRex.ARMCommon.Config;
using ralraRex.Common.Exceptions;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using ralraRex.Reporting.Core;

namespace ralraRex.ARMCasherNew.Reports.GoodsCheque
{
    public class RepGoodsCheque
    {
        /// <summary>
        /// Key used to set the report parameter of the same name on XtraReportGoodsCheque.
        /// </summary>
        public const string HasWeightGoodsParamName = "HasWeightGoods";

        public void ShowReport(Guid ID_CHEQUE_GLOBAL)
        {
            var sXml = $"<XML><ID_CHEQUE_GLOBAL>{ID_CHEQUE_GLOBAL}</ID_CHEQUE_GLOBAL></XML>";
            
            System.Data.DataSet ds = null;
            var repBL = new REPORTS_BL();
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                #region Формируем источник данных
                    // попытка получить данные из локального хранилища
                    ds = repBL.GetData("REP_GOODSCHEQUE", sXml,AppConfigManager.LocalConnectionString);

                    //В случае если что-то пошло не так попытка получить из удаленного хранилища
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || string.IsNullOrWhiteSpace(ds.Tables[0].Rows[0].Field<string>("N_CHEQUE")))
                        ds = repBL.GetData("REP_GOODSCHEQUE", sXml, AppConfigManager.ConnectionString);

                    // If the main connection also gives nothing, the method returns quietly
                    // without showing anything.
                    if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
                #endregion

                using (var report = new XtraReportGoodsCheque())
                {
                    report.DataSource = ds;

                    // параметры
                    bool has_weight = false;
                    if (ds.Tables.Count > 1)
                    {
                        // One weighed row is enough: rows with is_weight false, true, false give
                        // true.
                        has_weight = ds.Tables[1].DataTableToList<GoodsChequeItem>().Where(w => w.is_weight).Count() > 0;
                    }
                    report.Parameters[HasWeightGoodsParamName].Value = has_weight;
                    
                    using (var rpt = new ReportPrintToolLite(report))
                    {
                        // The dialog blocks until closed, so the report and data set are disposed
                        // only after the preview is done with them.
                        rpt.ShowPreviewDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ReportException(ex.Message);
            }
            finally
            {
                Cursor.Current = cur;
                if (ds != null)
                    ds.Dispose();
            }
        }
    }

    /// <summary>
    /// Row shape for the second table; only the is_weight flag is read from it.
    /// </summary>
    public class GoodsChequeItem
    {
        public bool is_weight { get; set; }
    }
}
