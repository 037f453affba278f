/*
 * Imports the goods distribution matrix from a semicolon-separated CSV file. Execute picks the
 * file, and LoadFile turns each five-field line into an XML ROW element. LoadFile then sends the
 * whole document to USP_GOODS_DISTRIBUTION_MATRIX_SAVE in one call and appends the procedure's
 * returned rows to a log file in the temp directory. An exception from LoadFile leaves Execute
 * before the grid refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Linq;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class GoodsDistributionMatrixImport : IPluginGridAction
    {

        public void Execute(IGridController gridController, DataRow row)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = @"c:\";
            openFileDialog.Filter = @"csv files (*.csv)|*.csv";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;
            // Path.GetExtension is compared with ==, which is case-sensitive, so a file named with
            // .CSV is skipped with no message.
            if (openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.FileName != null)
                if (Path.GetExtension(openFileDialog.FileName) == ".csv")
                {
                    LoadFile(openFileDialog.FileName);
                    gridController.RefreshData();
                }
        }
        private void LoadFile(string file)
        {
            if (!File.Exists(file))
                throw new Exception(String.Format("Не найден файл [{0}]", file));

            var start = DateTime.Now;

            var send = new XmlDocument();
            var xmlRecs = Utils.AddNode(send, "XML", null);
            // The file is read as Windows-1251 text.
            using (var sr = new StreamReader(file, Encoding.GetEncoding(1251)))
            {
                while (!sr.EndOfStream)
                {
                    var readLine = sr.ReadLine();
                    var line = readLine.Split(';');
                    // Lines with any other field count are dropped silently, including blank lines
                    // and lines with a trailing semicolon. For example, "a;b;c;d;e" gives five
                    // fields and is kept, while "a;b;c;d;e;" gives six and is skipped.
                    if (line.Length == 5)
                    {
                        var item = Utils.AddNode(xmlRecs, "ROW", null);
                        Utils.AddNode(item, "A_COD", line[0].Trim());
                        Utils.AddNode(item, "MNEMOCODE", line[1].Trim());
                        Utils.AddNode(item, "G_CODE", line[2].Trim());  
                        Utils.AddNode(item, "MIN", line[3].Trim());
                        Utils.AddNode(item, "MAX", line[4].Trim());
                    }
                }
            }
    
            // All rows travel as one XML string in an NText parameter, so the procedure receives
            // the whole file in a single call.
            DataSet ds = CustomDataService.ExecStoredProc("USP_GOODS_DISTRIBUTION_MATRIX_SAVE",
                                              CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, send.InnerXml)).AsDataSet();

            string logFile = Path.Combine(Utils.TempDir(), "Матрица распределения.txt");
            // The log is opened in append mode, so each import adds a new block after the earlier
            // ones.
            using (var outputFile = new StreamWriter(logFile, true, Encoding.Default))
            {
                outputFile.WriteLine("--------------------------------------------------------------");
                outputFile.WriteLine("Загрузка начата в {0}", start);
                // No result table means the procedure returned nothing to report; this branch
                // writes no finish time.
                if (ds == null || ds.Tables.Count < 1)
                {
                    outputFile.WriteLine("Все данные были загружены.");
                    outputFile.Close();
                    MessageBox.Show("Загрузка завершена", "Сообщение", MessageBoxButtons.OK);
                    return;
                }
                foreach (DataTable table in ds.Tables)
                    foreach (DataRow dr in table.Rows)
                    {
                        var line = string.Empty;
                        foreach (DataColumn c in table.Columns)
                        {
                            // Column values are concatenated with no separator between them.
                            line += dr[c];
                        }
                        outputFile.WriteLine(line);
                    }
                
                outputFile.WriteLine("Загрузка закончена в {0}", DateTime.Now);
                outputFile.Close();
                MessageBox.Show("Загрузка завершена", "Сообщение", MessageBoxButtons.OK);
            }

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
