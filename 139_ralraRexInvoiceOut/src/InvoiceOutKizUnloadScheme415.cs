/*
 * Posts a processed KIZ invoice through USP_KIZ_DOCUMENT and, only after that succeeds, builds a
 * scheme 415 XML file and offers to save it. Posting, loading and building each show their own
 * error and stop the chain by returning false or null, so no later step runs after a failure. The
 * data comes from USP_KIZ_DOCUMENT_INVOICE_OUT_LOAD: table 0 holds the header and table 1 the
 * codes. CreateDocument turns these into one move_order, with single items listed directly and
 * pallet contents grouped by SSCC.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Plugins;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Журнал расходных накладных: Проведение в системе УКМ и выгрузка схемы 415 в файл
    /// </summary>
    [ClientInterface()]
    public class InvoiceOutKizUnloadScheme415 : InventorySessionLock
    {
        /// <summary>
        /// Разрешить действие?
        /// </summary>
        protected override bool InnerIsEnabled(IGridController grid, System.Data.DataRow row)
        {
            // Enabled only for rows in PROC state flagged IS_KIZ.
            var state = Utils.GetString(row, "STATE");
            var isKiz = Utils.GetBool(row, "IS_KIZ");

            return row != null && state == "PROC" && isKiz;
        }

        /// <summary>
        /// Выполнить действие
        /// </summary>
        protected override void InnerExecute(IGridController grid, System.Data.DataRow row)
        {
            // GetInvoiceOutId has already reported an empty guid, so the action just stops.
            var id = GetInvoiceOutId(grid, row);
            if (id == Guid.Empty) return;

            // The file is built only after a successful posting; a failed posting leaves nothing
            // to save.
            if (SendScheme702(id))
            {
                UnloadScheme415(id);
            }
        }

        /// <summary>
        /// Получить: GUID документа
        /// </summary>
        private Guid GetInvoiceOutId(IGridController grid, System.Data.DataRow row)
        {
            var id = grid.RowGuid(row);

            // The empty guid is still returned after the error is shown, and the caller checks it.
            if (id == Guid.Empty)
            {
                ValidationUtils.ShowError("GUID документа не определен");
            }

            return id;
        }

        /// <summary>
        /// Отправить документ в систему УКМ
        /// </summary>
        private bool SendScheme702(Guid id)
        {
            try
            {
                // The invoice guid is embedded in the SQL text, and USP_KIZ_DOCUMENT receives the
                // id returned by FN_KIZ_SUB_DOCUMENT together with the 'Posting' action.
                Kz.DB
                    .Query($@"DECLARE @ID_DOCUMENT UNIQUEIDENTIFIER SET @ID_DOCUMENT = DBO.FN_KIZ_SUB_DOCUMENT('{id}') EXEC USP_KIZ_DOCUMENT @ID_DOCUMENT, 'Posting'")
                    .ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                // A GTINException shows the message of its Exception property, and any other
                // exception shows its own message. Either way the error is not rethrown and false
                // is returned.
                var exception = ex as GTINException;

                var message =
                    exception != null
                        ? exception.Exception.Message
                        :
                        ex.Message;

                ValidationUtils.ShowError(message);
                return false;
            }
        }

        /// <summary>
        /// Выгрузить 415 схему в файл XML
        /// </summary>
        private void UnloadScheme415(Guid id)
        {
            // Each step returns null after showing its own error, so the null checks carry a
            // failure through and the save dialog never opens.
            var ds = LoadKizDocument(id);
            var document = ds != null ? CreateDocument(ds, id) : null;

            // The document is turned into bytes before the dialog, so a null result skips the
            // dialog entirely.
            var data = document != null ? Kz.Xml<KizXml>.AsBytes(document) : null;
            if (data != null)
            {
                using (var saveDialog = new SaveFileDialog())
                {
                    saveDialog.AddExtension = true;
                    saveDialog.CheckPathExists = true;
                    saveDialog.CheckFileExists = false;
                    saveDialog.DefaultExt = ".xml";
                    saveDialog.OverwritePrompt = true;
                    saveDialog.RestoreDirectory = true;
                    saveDialog.Title = "Сохранение 415 схемы в файл";
                    saveDialog.Filter = "Файлы xml|*.xml";
                    saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    // The first move order's number names the file, with PH-415 when it is null
                    // and slashes or backslashes replaced, e.g. "12/3" becomes "12_3.xml".
                    saveDialog.FileName = $"{(document.move_orders[0].doc_num ?? "PH-415").Replace("/", "_").Replace("\\", "_")}.xml";

                    // An existing file is replaced only after the overwrite prompt is confirmed;
                    // cancelling writes nothing.
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        File.WriteAllBytes(saveDialog.FileName, data);
                    }
                }
            }
        }

        /// <summary>
        /// Загрузить данные документа, КИЗ-ов и КИЗ-ов упаковок для схемы 415 из документов КИЗ системы УКМ
        /// </summary>
        private DataSet LoadKizDocument(Guid id)
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(new DataService_BL().ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_KIZ_DOCUMENT_INVOICE_OUT_LOAD", cn))
                {
                    using (var da = new System.Data.SqlClient.SqlDataAdapter(cmd.SqlCommand))
                    {
                        // Any failure while opening or filling is shown and turned into a null
                        // dataset; the using blocks close the connection either way.
                        try
                        {
                            // An empty guid would be sent as NULL, although InnerExecute never
                            // calls this with one.
                            cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.UniqueIdentifier, id != Guid.Empty ? (object)id : DBNull.Value);
                            cmd.CommandType = CommandType.StoredProcedure;

                            var ds = new DataSet();

                            cn.Open();
                            da.Fill(ds);

                            return ds;
                        }
                        catch (Exception ex)
                        {
                            ValidationUtils.ShowError(ex.Message);
                            return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Сформировать документ для выгрузки 415 схемы из данных, полученных из системы УКМ
        /// </summary>
        private move_order_header CreateDocument(DataSet ds, Guid id)
        {
            try
            {
                var doc = new move_order_header();
                //Заголовок документа 415 схемы
                if (ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) throw new Exception($"Не найден документ [{id}]");

                var drDocument = ds.Tables[0].Rows[0];

                // Only the first header row is used. Both dates are converted to local time,
                // doc_date formatted as dd.MM.yyyy and operation_date as
                // yyyy-MM-ddTHH:mm:ss.fffzzz with milliseconds and offset.
                var moveOrder = new move_order()
                {
                    subject_id = Utils.GetString(drDocument, "SubjectId"),
                    receiver_id = Utils.GetString(drDocument, "ReceiverId"),
                    source = (int)Utils.GetInt(drDocument, "Source"),
                    contract_type = (int)Utils.GetInt(drDocument, "ContractType"),
                    contract_num = Utils.GetString(drDocument, "ContractNum"),
                    doc_num = Utils.GetString(drDocument, "DocNum"),
                    doc_date = Utils.GetDate(drDocument, "DocDate").ToLocalTime().ToString("dd.MM.yyyy"),
                    turnover_type = (int)Utils.GetInt(drDocument, "TurnoverType"),
                    operation_date = Utils.GetDate(drDocument, "OperationDate").ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
                };

                //КИЗ-ы документа 415 схемы
                if (ds.Tables.Count < 2 || ds.Tables[1].Rows.Count < 1) throw new Exception("Не найдены КИЗ-ы");

                // Maps each SSCC to its pallet entry, so all rows with the same SSCC feed one
                // order_details entry instead of creating new ones.
                var sscc_cache = new Dictionary<string, move_order_union>();
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    var sscc = Utils.GetString(dr, "SSCC");
                    var cost = Utils.GetDecimal(dr, "COST");
                    var vat = Utils.GetDecimal(dr, "VAT_VALUE");

                    // A row without SSCC becomes its own entry, identified by GTIN_SGTIN and
                    // carrying that row's cost and VAT.
                    if (string.IsNullOrWhiteSpace(sscc))
                    {
                        moveOrder.order_details.Add(new move_order_union()
                        {
                            sgtin = Utils.GetString(dr, "GTIN_SGTIN"),
                            n_cost = cost,
                            n_vat_value = vat
                        });
                    }
                    else
                    {
                        // The first row of a pallet creates its entry and fixes its cost and VAT.
                        // For example, rows (S1, cost 10) and (S1, cost 20) give one entry with
                        // n_cost 10, while each row's own cost goes to its detail.
                        var orderDetailPlt = sscc_cache.ContainsKey(sscc) ? sscc_cache[sscc] : null;
                        if (orderDetailPlt == null)
                        {
                            orderDetailPlt = new move_order_union()
                            {
                                sscc_detail = new move_order_sscc_detail() { sscc = sscc },
                                n_cost = cost,
                                n_vat_value = vat
                            };
                            moveOrder.order_details.Add(orderDetailPlt);
                            sscc_cache.Add(sscc, orderDetailPlt);
                        }

                        var gtin = Utils.GetString(dr, "GTIN");
                        var batch = Utils.GetString(dr, "BATCH");
                        // A pallet row adds a detail only when both GTIN and BATCH are filled;
                        // otherwise the pallet entry carries just its SSCC.
                        if (!string.IsNullOrWhiteSpace(gtin) && !string.IsNullOrWhiteSpace(batch))
                        {
                            orderDetailPlt.sscc_detail.detail.Add(new move_order_detail()
                            {
                                gtin = gtin,
                                series_number = batch,
                                n_cost = cost,
                                n_vat_value = vat
                            });
                        }
                    }
                }

                if (moveOrder.order_details.Count == 0) throw new Exception("Не найдены КИЗ-ы");

                // The header holds this single move order, which UnloadScheme415 reads as
                // move_orders[0] for the file name.
                doc.move_orders.Add(moveOrder);

                return doc;
            }
            catch (Exception ex)
            {
                // Any exception, including the ones thrown above, is shown and turned into null,
                // so no file is offered.
                ValidationUtils.ShowError(ex.Message);
                return null;
            }
        }
    }
}
