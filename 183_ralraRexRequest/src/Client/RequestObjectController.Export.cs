/*
 * Exports a request in one of three formats chosen in FormExport and then records the export date.
 * Export is the interactive path: the dialog picks the format, AskFileName asks where to save, and
 * the data is written by WriteRequestSummaryXml, by WriteTable or by the business layer. Any
 * cancel or empty result returns before the date is set. ExportRequest is the unattended path: it
 * builds the same brareLix XML in the temp folder, sends it through the access point and deletes
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Request.Summary.BusinessObjects;
using ralraRex.Request.Summary.Server;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Контроллер заявки: экспорт проведённой заявки. Пользователь выбирает формат в FormExport
    /// (brareLix, eZakaz, GARTEREX-заказ) и файл; автозаказ отправляет заявку в формате brareLix
    /// через точку доступа. После выгрузки у заявки ставится дата экспорта.
    /// </summary>
    public partial class RequestObjectController
    {
        public void Export(DataRowItem item)
        {
            using (FormExport form = new FormExport())
            {
                // Cancelling the format dialog leaves the request untouched, and no export date is
                // set.
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                switch (form.ExportTypeChoice)
                {
                    case RequestExportType.BrareLix:
                        string fileName;
                        List<EXPORT_REQUEST_SUMMARY> requests;
                        // Export fills the suggested file name and the request list. A false
                        // result means there is nothing to export, so the method returns before
                        // the date is stamped.
                        if (!new EXPORT_REQUEST_SUMMARY_BL().Export(item, form.UnloadAllSupplierCodes, out fileName, out requests))
                        {
                            MessageBox.Show("Нет данных для экспорта", "Экспорт заявки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // A null answer means the save dialog was cancelled. Every case returns
                        // rather than breaks on null, so SetExportDate is skipped.
                        string brareLixFile = AskFileName(fileName, "XML|*.xml");
                        if (brareLixFile == null)
                            return;
                        WriteRequestSummaryXml(requests, brareLixFile);
                        break;
                    case RequestExportType.EZakaz:
                        // The suggested name is built from the request Guid: a request with Guid g
                        // is offered as g.xml.
                        string eZakazFile = AskFileName(string.Format("{0}.xml", item.Guid), "XML|*.xml");
                        if (eZakazFile == null)
                            return;
                        _bl.Export_eZakaz(item.Guid, form.PriceName, eZakazFile);
                        break;
                    case RequestExportType.GarterexZakaz:
                        string garterexFile = AskFileName(string.Format("{0}.txt", item.Guid), "Текст|*.txt");
                        if (garterexFile == null)
                            return;
                        WriteTable(_bl.ExportGarterex(item.Guid, form.ContractorId), garterexFile);
                        break;
                    // An unhandled choice returns, so only the three handled formats reach
                    // SetExportDate.
                    default:
                        return;
                }
            }
            // Reached only when a case ends with break, which happens only after its file was
            // written.
            _bl.SetExportDate(item.Guid, DateTime.Now);
            MessageBox.Show("Заявка выгружена", "Экспорт заявки", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Выгружает (сводную) заявку в формате brareLix и отправляет файл через точку доступа с
        /// мнемокодом accessPoint. Без данных ничего не отправляется и дата экспорта не ставится.
        /// </summary>
        public bool ExportRequest(DataRowItem item, string accessPoint)
        {
            string fileName;
            List<EXPORT_REQUEST_SUMMARY> requests;
            // Passes false for the supplier-codes option that Export takes from the dialog. A
            // false result means no data, so nothing is written, sent or stamped.
            if (!new EXPORT_REQUEST_SUMMARY_BL().Export(item, false, out fileName, out requests))
                return false;

            // Only the file part of the suggested name is kept. The file therefore goes directly
            // into the temp folder and is sent under that same name.
            string localFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
            WriteRequestSummaryXml(requests, localFile);
            try
            {
                new AccessPointManager(accessPoint).Send(localFile, Path.GetFileName(fileName));
            }
            finally
            {
                // The temp file is removed whether or not Send throws. If Send throws, the
                // exception propagates and the export date is not set.
                File.Delete(localFile);
            }
            _bl.SetExportDate(item.Guid, DateTime.Now);
            return true;
        }

        /// <summary>
        /// Заявки (REQUESTS/REQUEST): шапка, строки (ITEMS/ITEM) и коды товара у поставщиков
        /// (CODES/CODE), которые строка сама не пишет.
        /// </summary>
        public static void WriteRequestSummaryXml(List<EXPORT_REQUEST_SUMMARY> requests, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "REQUESTS");
            foreach (EXPORT_REQUEST_SUMMARY request in requests)
            {
                XmlNode requestNode = Utils.AddNode(root, "REQUEST");
                request.ToXml(requestNode);
                XmlNode itemsNode = Utils.AddNode(requestNode, "ITEMS");
                foreach (EXPORT_REQUEST_SUMMARY_ITEM requestItem in request.Items)
                {
                    XmlNode itemNode = Utils.AddNode(itemsNode, "ITEM");
                    requestItem.ToXml(itemNode);
                    XmlNode codesNode = Utils.AddNode(itemNode, "CODES");
                    // Codes are written here, under each item, because the item's own ToXml does
                    // not write them. An item with no codes still gets an empty CODES node.
                    foreach (EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE code in requestItem.Codes)
                        code.ToXml(Utils.AddNode(codesNode, "CODE"));
                }
            }
            // An empty list still saves a file that holds only the REQUESTS root.
            doc.Save(fileName);
        }

        /// <summary>
        /// Таблица процедуры построчно: заголовок из имён столбцов, значения через ';', кодировка 1251.
        /// </summary>
        public static void WriteTable(DataTable table, string fileName)
        {
            // Any existing file is overwritten, because append is false.
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
            {
                List<string> values = new List<string>();
                foreach (DataColumn column in table.Columns)
                    values.Add(column.ColumnName);
                writer.WriteLine(string.Join(";", values.ToArray()));
                foreach (DataRow row in table.Rows)
                {
                    values.Clear();
                    foreach (object value in row.ItemArray)
                        values.Add(value == DBNull.Value ? string.Empty : Convert.ToString(value));
                    writer.WriteLine(string.Join(";", values.ToArray()));
                }
            }
        }

        private static string AskFileName(string fileName, string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Only the file part of the suggestion is used, so no directory from it is carried
                // into the dialog.
                dialog.FileName = Path.GetFileName(fileName);
                dialog.Filter = filter;
                // Returns null on cancel, and every caller treats null as a reason to stop.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
