/*
 * Grid action that fetches the third report's data for the selected contract and fills a
 * three-sheet Excel 97-2003 workbook with it. The sheets cover purchases by supplier, purchases by
 * goods and sales by goods. The action then asks the user where to save the file, writes it and
 * confirms with a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.MarketContract.Report3;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using NPOI.HSSF.UserModel;

namespace ralraRex.Dictionary.Client.MarketContract
{
    using CoreUtils = ralraRex.MetaData.Core.Utils;
    public class MarketContractReport3Export : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var bl = new MarketContractBl();
            var dataRowItem = new DataRowItem(gridController, row);

            var result = bl.Report3(dataRowItem.Guid);

            // Only the first three lists decide whether the report counts as empty; the sales
            // lists are not checked here.
            if (result.Item1.Count == 0 &&
                result.Item2.Count == 0 &&
                result.Item3.Count == 0)
            {
                MessageBox.Show("Нет данных для построения отчёта!",
                    "Внимание!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            var hssfworkbook = new HSSFWorkbook();
            var report3 = new Report3Things(hssfworkbook);
            report3.CalculateReport3_1(hssfworkbook, result.Item1, "Закупка по поставщикам");
            report3.CalculateReport3_2(hssfworkbook, result.Item2, result.Item3, "Закупка по товарам");
            report3.CalculateReport3_3(hssfworkbook, result.Item4, result.Item5, "Продажи по товарам");

            // The default file name is the row's Code plus "_3", with characters not allowed in
            // file names replaced by underscores.
            var fileName = dataRowItem.Code + "_3";
            fileName = CoreUtils.ReplaceInvalidFileNameChars(fileName, '_');

            using (var saveFileDialog = new SaveFileDialog())
            {
                const string excelfilter = "Microsoft Excel 2003 (*.xls)|*.xls";

                // The Excel filter is appended to any existing filter, joined with the pipe
                // separator the filter syntax uses.
                saveFileDialog.Filter = string.IsNullOrEmpty(saveFileDialog.Filter)
                    ? excelfilter
                    : string.Join("|", saveFileDialog.Filter, excelfilter);

                saveFileDialog.FileName = fileName + ".xls";
                // Cancelling the dialog discards the built workbook without any message.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // FileMode.Create overwrites a file that already exists at the chosen path.
                using (var file = new FileStream(saveFileDialog.FileName, FileMode.Create))
                {
                    hssfworkbook.Write(file);
                }
            }

            MessageBox.Show("OK");
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is available whenever a row is selected, whatever the row holds.
            return row != null;
        }
    }
}
