/*
 * Reads goods rows from the first sheet of an .xls workbook (NPOI HSSF) and imports them for one
 * contractor. Each row becomes an ImportGoodsExcelData record holding seven cells as displayed
 * text. Only rows whose tax-rate cell holds a number followed by a percent sign are kept. The kept
 * records go to ImportGoodsExcel_BL.Import in one call, and the count is then shown in a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ImportGoodsExcel
{
    public class ExcelGoodsImporter
    {
        public void Load(string fileName, long idContractor)
        {
            using (var stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                var hssfWorkbook = new NPOI.HSSF.UserModel.HSSFWorkbook(stream);

                if (hssfWorkbook.NumberOfSheets == 0)
                {
                    return;
                }

                NPOI.SS.UserModel.ISheet sheet = hssfWorkbook.GetSheetAt(0);
                NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();

                Regex taxeseRate = new Regex(@"(?<tax>\d+)[\s]*%");

                var items = new List<ImportGoodsExcelData>();

                // Reading starts at index 1, so the sheet's first row is never imported.
                int rowIx = 1;

                NPOI.SS.UserModel.IRow row = sheet.GetRow(rowIx);

                // GetRow returns null for a row that was never created, so the first such gap ends
                // the import even if rows below it hold data.
                while (row != null)
                {
                    var item = new ImportGoodsExcelData();
                    item.CODE = formatter.FormatCellValue(row.GetCell(0));
                    item.NAME = formatter.FormatCellValue(row.GetCell(1));
                    item.PRODUCER_NAME = formatter.FormatCellValue(row.GetCell(2));
                    item.TAX_RATE = formatter.FormatCellValue(row.GetCell(3));
                    item.BASE_UNIT = formatter.FormatCellValue(row.GetCell(4));
                    item.BARCODE = formatter.FormatCellValue(row.GetCell(5));
                    item.ARTIKUL = formatter.FormatCellValue(row.GetCell(6));

                    // The pattern is unanchored and the first match wins: "18 %" or "VAT 10%"
                    // keeps "18" or "10". A cell such as "18" with no percent sign drops the whole
                    // row silently.
                    if (item.TAX_RATE != null && taxeseRate.IsMatch(item.TAX_RATE))
                    {
                        var taxRateMatch = taxeseRate.Match(item.TAX_RATE);
                        if (taxRateMatch != null)
                        {
                            item.TAX_RATE = taxRateMatch.Groups["tax"].Value;
                            items.Add(item);
                        }
                    }

                    rowIx++;
                    row = sheet.GetRow(rowIx);
                }

                var importhandler = new ImportGoodsExcel_BL();
                importhandler.Import(items, idContractor);

                // The count shows rows kept, not rows read.
                System.Windows.Forms.MessageBox.Show(string.Format("Импортировано {0} записей", items.Count));
            }
        }
    }
}
