/*
 * Reads scanned records from an Opticon data collection terminal through a COM-style
 * AddIn.TerminalsClass and turns them into XML batches for import. A single terminal object is
 * static and shared by every wrapper instance; the constructor enables it. _GetData runs the
 * terminal's report in order: BeginReport, then one GetRecord per record, then EndReport. It
 * copies the first sixteen fields of each record into a DataTable. GetXmlData splits those rows
 * into documents of up to 200 rows, and sends rows that fail validation to a separate error
 * document.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    /// <summary>
    /// ТСД Opticon
    /// </summary>
    public class TCDOpticonWrapper : TCDWrapper
    {
        /// <summary>
        /// Глобальная ссылка на интерфейс ТСД
        /// </summary>
        static AddIn.TerminalsClass _terminal = null;

        /// <summary>
        /// Метод возвращает строковое представление объекта
        /// </summary>
        /// <returns>Наименование устройства ТСД</returns>
        public override string ToString()
        {
            return "ТСД Opticon";
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public TCDOpticonWrapper()
        {
            Open();
        }

		/// <summary>
        /// Открытие устройства ТСД
        /// </summary>
        /// <exception cref="Exception">Возникает при ошибке открытия устройства сбора данных</exception>
        public void Open()
        {
            // The terminal is created lazily the first time and then reused by all instances.
            if (_terminal == null)
            {
                _terminal = new AddIn.TerminalsClass();
            }

            // An already enabled device is left alone, including its ShowProgress setting.
            if (_terminal.DeviceEnabled == 1)
            {
                return;
            }

            int result = _terminal.DeviceEnabled = 1; 
            _terminal.ShowProgress = 1;

            if (result != 1)
            {
                throw new Exception(_terminal.ResultDescription);
            }
        }

        /// <summary>
        /// Метод чтения данных из устройства ТСД
        /// </summary>
		override protected DataTable _GetData()
        {
            var resultTable = new DataTable();
            // Open must have enabled the device before any read.
            if (_terminal.DeviceEnabled != 1)
            {
                throw new Exception("Устройство не включено");
            }

            var result = -1;
            // BeginReport runs as the dialog's background work. If the work never runs, result
            // stays -1 and is treated as a failure below.
            using (ProgressDialog dlg = new ProgressDialog())
            {
                dlg.Cursor = Cursors.WaitCursor;
                dlg.Init("Идёт чтение данных из ТСД...", false, true);
                dlg.DoWork += delegate
                {
                    result = _terminal.BeginReport();
                };
                dlg.ShowDialog();
            }

            if (result != 0)
            {
                throw new Exception(_terminal.ResultDescription);
            }

            var recordsCount = _terminal.GetRecordCount();
            // Both early returns give back a table with no columns and do not reach EndReport.
            if (recordsCount == 0)
            {
                return resultTable;
            }

            var fieldsCount = _terminal.GetFieldCount();
            if (fieldsCount == 0)
            {
                return resultTable;
            }
            // Columns are named from zero, so four fields give Field0 through Field3.
            for (var i = 0; i < fieldsCount; i++)
            {
                resultTable.Columns.Add(string.Format("Field{0}", i));
            }
            if (recordsCount > 0)
            {
                using (ProgressDialog dlg = new ProgressDialog())
                {
                    dlg.Cursor = Cursors.WaitCursor;
                    dlg.Init("Идёт импорт данных из ТСД...", true);
                    dlg.DoWork += delegate (object sender, System.ComponentModel.DoWorkEventArgs e)
                    {
                        var worker = sender as System.ComponentModel.BackgroundWorker;

                        // A device error on any record throws from inside the background work with
                        // the terminal's description.
                        for (var i = 0; i < recordsCount; i++)
                        {
                            {
                                if (worker != null)
                                {
                                    worker.ReportProgress(ProgressDialog.GetPercent(i, recordsCount));
                                }

                                result = _terminal.GetRecord();
                                if (result != 0)
                                {
                                    throw new Exception(_terminal.ResultDescription);
                                }

                                var row = resultTable.NewRow();
                                // At most sixteen fields are copied. With 18 fields, Field16 and
                                // Field17 exist but stay DBNull.
                                if (fieldsCount >= 1) row[0] = _terminal.Field1;
                                if (fieldsCount >= 2) row[1] = _terminal.Field2;
                                if (fieldsCount >= 3) row[2] = _terminal.Field3;
                                if (fieldsCount >= 4) row[3] = _terminal.Field4;
                                if (fieldsCount >= 5) row[4] = _terminal.Field5;
                                if (fieldsCount >= 6) row[5] = _terminal.Field6;
                                if (fieldsCount >= 7) row[6] = _terminal.Field7;
                                if (fieldsCount >= 8) row[7] = _terminal.Field8;
                                if (fieldsCount >= 9) row[8] = _terminal.Field9;
                                if (fieldsCount >= 10) row[9] = _terminal.Field10;
                                if (fieldsCount >= 11) row[10] = _terminal.Field11;
                                if (fieldsCount >= 12) row[11] = _terminal.Field12;
                                if (fieldsCount >= 13) row[12] = _terminal.Field13;
                                if (fieldsCount >= 14) row[13] = _terminal.Field14;
                                if (fieldsCount >= 15) row[14] = _terminal.Field15;
                                if (fieldsCount >= 16) row[15] = _terminal.Field16;
                                resultTable.Rows.Add(row);
                            }
                        }
                    };
                    dlg.ShowDialog();
                }
            }

            // A nonzero EndReport result discards the table just read and throws.
            result = _terminal.EndReport();
            if (result != 0)
            {
                throw new Exception(_terminal.ResultDescription);
            }
            return resultTable;
        }

        /// <summary>
        /// Чтение ТСД и преобразования в XML формат 
        /// </summary>
		/// <param name="errorPositionList">XML данные по позициям которые не импортируются в конечный документ</param>
        public override System.Collections.Generic.List<XmlDocument> GetXmlData(out XmlDocument errorPositionList)
        {
            // Rows that fail validation go here under one XML root, outside the batches.
            errorPositionList = new XmlDocument();
			var errorListNode = Utils.AddNode(errorPositionList, "XML");
			var resultRows = _GetData();
            var result = new System.Collections.Generic.List<XmlDocument>();
            // step counts rows in the current batch and wraps at 200, which starts a new document.
            // Rows sent to the error list also count, so 450 rows give three documents covering
            // 200, 200 and 50 rows, each possibly holding fewer ITEM nodes.
            int step = 0;
            XmlNode rootNode = null;
            foreach (DataRow row in resultRows.Rows)
            {
                if (step == 200)
                {
                    step = 0;
                }

                XmlDocument doc = null;
                if (step == 0)
                {
                    doc = new XmlDocument();
                    result.Add(doc);
                    rootNode = Utils.AddNode(doc, "XML");
                }

                // Columns are read by position, so the table needs at least four fields or
                // indexing throws.
                var code1c = row[0].ToString();
                var barcode = row[1].ToString();
                var quantity = row[2].ToString();
                var denominator = row[3].ToString();
				var isKIZ = Kiz.Extensions.Parsers.KizParser.IsKiz(barcode);
                var checkImport = CheckImport(barcode, 0, isKIZ);
                var isError = checkImport.IsError;

                XmlNode itemNode = null;
                int n = 0;
                // Both quantity and denominator must parse as int, and the check must report no
                // error. The parsed value in n is discarded. Quantity "3" with denominator "1.5"
                // goes to the error list.
                if (int.TryParse(quantity, out n) && int.TryParse(denominator, out n) && !isError)
                {
                    itemNode = Utils.AddNode(rootNode, "ITEM");
                }
                else
                {
                    itemNode = Utils.AddNode(errorListNode, "ITEM");
                }
                Utils.AddNode(itemNode, "CODE_1C", code1c);
                Utils.AddNode(itemNode, "BARCODE", barcode);
                // A KIZ barcode always records quantity 1, whatever was scanned.
                Utils.AddNode(itemNode, "QUANTITY", isKIZ ? "1" : quantity);
                Utils.AddNode(itemNode, "DENOMINATOR", denominator);
				// IS_INTERNAL is 1 for barcodes beginning with "20". Both flags are written as
				// long 0 or 1.
				var isInternalBarcode = barcode.StartsWith("20");
				Utils.AddNode(itemNode, "IS_INTERNAL", (long)(isInternalBarcode ? 1 : 0));
				Utils.AddNode(itemNode, "IS_KIZ", (long)(isKIZ ? 1 : 0));
				Utils.AddNode(itemNode, "TEXT_CHECK_IMPORT", checkImport.TEXT);
				Utils.AddNode(itemNode, "ERROR_TYPE_CHECK_IMPORT", checkImport.ERROR_TYPE);

                step++;
            }
            return result;
        }
    }
}
