/*
 * Runs three file-based jobs from this window: importing a goods spreadsheet into the database,
 * exporting to a DBF file the rows that GardeliaGoodsDict_BL.ExportNew returns for that
 * spreadsheet's APCode values, and importing supplier codes for a chosen contractor. Each job
 * first reads the spreadsheet with GardeliaGoodsLoader inside a ProgressDialog, using an object
 * array whose slots the DoWork handler fills and the caller reads back. Rows become XML nodes
 * under one XML root, and imports send them to the database in batches of partSize rows. Any rows
 * left over are sent after the loop.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DataAccess;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.ImportExport
{
    public partial class ImportGardeliaGoodsForm : Form
    {
        /// <summary>
        /// Running maximum of APCode, set in OnLoadFile; nothing in this class resets it, so it
        /// carries over between imports on the same form instance.
        /// </summary>
        long maxApCode = 0;
        /// <summary>
        /// Number of rows sent per database call in OnLoadFile and OnLoadCodes.
        /// </summary>
        int partSize = 30;

        public ImportGardeliaGoodsForm()
        {
            InitializeComponent();
        }

        private void bClose_Click(object sender, System.EventArgs e)
        {
            // Cancel is the only DialogResult this class sets.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bLoad_Click(object sender, System.EventArgs e)
        {
            // A missing or empty path ends the import silently, with no message.
            if (!File.Exists(this.tbFile.Text))
            {
                return;
            }

            GardeliaGoodsLoader loader = new GardeliaGoodsLoader();
            DataSet ds = new DataSet();

            // OnLoadFromFile stores the loaded DataSet in slot 1 of the argument array, and that
            // slot is read back after the dialog closes.
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.DoWork += new DoWorkEventHandler(OnLoadFromFile);
                progress.Init("Загрузка справочника...", false, new object[] { loader, ds });
                progress.ShowDialog(this);
                ds = (DataSet)((object[])progress.Parameters)[1];
            }
            

            // A null result, no tables or an empty first table ends here, before any XML is built
            // or any database call is made.
            if (ds == null)
            {
                return;
            }
            if (ds.Tables.Count == 0)
            {
                return;
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            XmlNode xml = Utils.AddNode(doc, "XML");
            GardeliaGoodsDict_BL bl = new GardeliaGoodsDict_BL();
            

            using (ProgressDialog progress = new ProgressDialog())
            {
                // The argument order {ds, bl, doc, xml} must match the indexes OnLoadFile casts.
                progress.Init("Загрузка справочника...", true, true, new object[] { ds, bl, doc, xml });
                progress.DoWork += new DoWorkEventHandler(OnLoadFile);
                progress.ShowDialog(this);

                if (progress.Error == null)
                {
                    // The mnemocode counter is updated only when loading raised no error and some
                    // APCode was above zero, and only after every batch has been sent.
                    if (maxApCode > 0)
                        bl.SetGoodsMnemocodeCounter(maxApCode);

                    Logger.ShowInfo("Загрузка файла успешно завершена");
                }
            }
        }

        private void OnLoadFromFile(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The file path is read from tbFile at work time rather than passed in the argument
            // array.
            GardeliaGoodsLoader loader = (GardeliaGoodsLoader)((object[])e.Argument)[0];
            ((object[])e.Argument)[1] = loader.Load(this.tbFile.Text);
        }

        private void OnLoadFile(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            DataSet res = (DataSet)((object[])e.Argument)[0];
            GardeliaGoodsDict_BL bl = (GardeliaGoodsDict_BL)((object[])e.Argument)[1];
            XmlDocument doc = (XmlDocument)((object[])e.Argument)[2];
            XmlNode xml = (XmlNode)((object[])e.Argument)[3];
            // The total row count is used only for the progress text and percentage.
            int count = res.Tables[0].Rows.Count;

            foreach (DataRow row in res.Tables[0].Rows)
            {
                GardeliaGoodsDict gdict = new GardeliaGoodsDict();
                gdict.ApClassShortName = Utils.GetString(row, "ApClassShortName");
                gdict.APCode = Utils.GetLong(row, "APCode");
                gdict.ApGroupName = Utils.GetString(row, "ApGroupName");
                gdict.Barcode = Utils.GetString(row, "Barcode");
                gdict.ControlName = Utils.GetString(row, "ControlName");
                gdict.CountryName = Utils.GetString(row, "CountryName");
                gdict.ManName = Utils.GetString(row, "ManName");
                gdict.ManufPack = (int)Utils.GetInt(row, "ManufPack");
                gdict.NameFull = Utils.GetString(row, "NameFull");
                gdict.NDS = Utils.GetDecimal(row, "NDS");
                gdict.TaltaliaCode = Utils.GetString(row, "TaltaliaCode");
                // Keeps the larger value; for APCodes 5, 12 and 7 the field ends at 12.
                maxApCode = maxApCode <= gdict.APCode ? gdict.APCode : maxApCode;

                XmlNode node = Utils.AddNode(xml, "ROW");
                gdict.ToXml(node);

                // Flushes when the zero-based index reaches 29, 59, 89 and so on, so each batch
                // holds 30 rows; the rowIndex > 1 test changes nothing while partSize exceeds 2.
                int rowIndex = res.Tables[0].Rows.IndexOf(row);
                if (rowIndex > 1 && (rowIndex + 1) % partSize == 0)
                {
                    // Sends the whole document, so the root must hold only the current batch.
                    bl.Load(doc);
                    worker.ReportProgress(ProgressDialog.GetPercent(rowIndex, count), String.Format("Загрузка справочника...({0}/{1})", rowIndex + 1, count));
                    // Clearing the root's children keeps the next batch from resending rows
                    // already loaded.
                    xml.RemoveAll();
                }
            }

            // Sends the rows left after the last full batch; with 70 rows, calls happen after rows
            // 30 and 60, and the last 10 are sent here.
            if (xml.HasChildNodes)
            {
                bl.Load(doc);
            }
        }

        private void bFile_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog sfd = new OpenFileDialog())
            {
                sfd.Filter = "Справочник товаров (*.xls)|*.xls";
                
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Only fills the path box; the import starts from bLoad.
                this.tbFile.Text = sfd.FileName;
            }
        }

        private void bExport_Click(object sender, System.EventArgs e)
        {
            // The target file is chosen before the source is checked, so a missing source file
            // ends the export after the save dialog without creating anything.
            string fileName = String.Empty;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Файлы dbf|*.dbf";
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                fileName = dlg.FileName;
            }

            if (!File.Exists(this.tbFile.Text))
            {
                return;
            }

            GardeliaGoodsLoader loader = new GardeliaGoodsLoader();
            DataSet ds = new DataSet();            
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.DoWork += new DoWorkEventHandler(OnLoadFromFile);
                progress.Init("Загрузка справочника...", false, new object[] { loader, ds });
                progress.ShowDialog(this);
                ds = (DataSet)((object[])progress.Parameters)[1];
            }


            if (ds == null)
            {
                return;
            }
            if (ds.Tables.Count == 0)
            {
                return;
            }
            if (ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            XmlNode xml = Utils.AddNode(doc, "XML");
            // One APCode node per spreadsheet row, taken as a long; ExportNew receives the whole
            // list in a single call.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                Utils.AddNode(xml, "APCode", Utils.GetLong(row, "APCode"));
            }            
            DataTable res = new DataTable();

            using (ProgressDialog progress = new ProgressDialog())
            {                
                progress.DoWork += new DoWorkEventHandler(OnLoadGoodsChanges);
                // OnLoadGoodsChanges writes the DataTable from ExportNew into slot 1, which
                // replaces the empty table created above.
                progress.Init("Получение добавленных товаров", false, new object[] { doc, res });
                progress.ShowDialog(this);
                res = (DataTable)((object[])progress.Parameters)[1];
            }

            // Errors in the earlier load step are not checked; only a null table stops the export.
            if (res == null)
                return;

            // An existing file at the chosen path is deleted before the DBF is created.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // Columns must be added by InitTable before Create writes the file.
            DbfTable dbf = new DbfTable(fileName);
            InitTable(dbf);
            dbf.Create(fileName);

            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.DoWork += new DoWorkEventHandler(OnSaveDbf);
                progress.Init("Сохранение...", false, new object[] { dbf, res });
                progress.ShowDialog(this);
                if (progress.Error == null)
                {
                    Logger.ShowInfo("Зкспорт завершен");
                }
            }
        }

        /// <summary>
        /// Runs as the DoWork handler and writes all rows through Fill.
        /// </summary>
        private void OnSaveDbf(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DbfTable dbf = (DbfTable)((object[])e.Argument)[0];
            DataTable res = (DataTable)((object[])e.Argument)[1];

            Fill(dbf, res);
        }

        /// <summary>
        /// Builds its own GardeliaGoodsDict_BL instead of taking one from the caller.
        /// </summary>
        private void OnLoadGoodsChanges(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            XmlDocument doc = (XmlDocument)((object[])e.Argument)[0];
            GardeliaGoodsDict_BL bl = new GardeliaGoodsDict_BL();
            ((object[])e.Argument)[1] = bl.ExportNew(doc);
        }

        private void Fill(DbfTable dbf, DataTable tab)
        {
            // One OLE DB connection serves every insert and is disposed after the last row.
            using (OleDbConnection conn = dbf.Open(dbf.FileName))
            {
                foreach (DataRow row in tab.Rows)
                {
                    // How the DataTable columns map onto the DBF columns is decided by
                    // DbfTable.Insert.
                    dbf.Insert(conn, row);
                }
            }
        }

        /// <summary>
        /// Defines the ten DBF columns: seven character fields, one numeric field and three
        /// booleans.
        /// </summary>
        private void InitTable(DbfTable dbf)
        {
            dbf.Columns.Add(new DbfColumnChar("GLOBAL", 40));
            dbf.Columns.Add(new DbfColumnChar("GOODS", 100));
            dbf.Columns.Add(new DbfColumnChar("PRODUCER", 100));
            dbf.Columns.Add(new DbfColumnChar("COUNTRY", 100));
            dbf.Columns.Add(new DbfColumnChar("GOODS_KIND", 100));
            // Width 3 with no decimal places, so whole numbers up to 999.
            dbf.Columns.Add(new DbfColumnNum("VAT_RATE", 3, 0));
            dbf.Columns.Add(new DbfColumnBool("REQUIRED"));
            dbf.Columns.Add(new DbfColumnBool("IMPORTANT"));
            dbf.Columns.Add(new DbfColumnBool("IN_DRUG"));
            dbf.Columns.Add(new DbfColumnChar("BARCODE", 100));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog sfd = new OpenFileDialog())
            {
                sfd.Filter = "Справочник кодов поставщика (*.xls)|*.xls";

                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                tbCodesFile.Text = sfd.FileName;
            }
        }

        private void bImportCodes_Click(object sender, EventArgs e)
        {
            string fileName = tbCodesFile.Text;
            long contractorId = сontractorSelect.IdContractor;
            // An IdContractor of 0, the value the designer assigns, means no supplier has been
            // chosen; in that case nothing happens.
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName) || contractorId == 0)
            {
                return;
            }

            DataService_BL bl = new DataService_BL();

            GardeliaGoodsLoader loader = new GardeliaGoodsLoader();
            DataSet ds = new DataSet();
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.DoWork += new DoWorkEventHandler(OnLoadCodesFromFile);
                // OnLoadCodesFromFile stores the loaded DataSet in slot 2, after the loader and
                // the file name.
                progress.Init(String.Format("Загрузка данных из файла..."), false, new object[] { loader, fileName, ds });
                progress.ShowDialog(this);
                ds = (DataSet)((object[])progress.Parameters)[2];
            }

            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            using (ProgressDialog progress = new ProgressDialog())
            {
                // Passes contractorId as a boxed long, which OnLoadCodes unboxes with a (long)
                // cast.
                progress.Init("Добавление кодов поставщика...", true, true, new object[] { ds, contractorId });
                progress.DoWork += new DoWorkEventHandler(OnLoadCodes);
                progress.ShowDialog(this);

                if (progress.Error == null)
                {
                    Logger.ShowInfo("Импорт данных завершен");
                }
            }
        }

        private void OnLoadCodes(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            DataSet res = (DataSet)((object[])e.Argument)[0];
            // Unboxing needs the argument to be a long; any other numeric type would throw.
            long contractorId = (long)((object[])e.Argument)[1];

            DataService_BL bl = new DataService_BL();
            XmlDocument doc = new XmlDocument();
            XmlNode xml = Utils.AddNode(doc, "XML");
            int count = res.Tables[0].Rows.Count;
            // Counter starting at 1, so i % partSize == 0 after the 30th, 60th and later rows.
            int i = 1;
            // All stored-procedure calls share this connection, which stays open for the whole
            // loop.
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                foreach (DataRow row in res.Tables[0].Rows)
                {
                    long supCode = Utils.GetLong(row, "SupCode");
                    long apCode = Utils.GetLong(row, "Apcode");
                    XmlNode node = Utils.AddNode(xml, "ROW");
                    Utils.AddNode(node, "SUPCODE", supCode);
                    Utils.AddNode(node, "APCODE", apCode);
                    
                    // Progress is reported before the batch is sent; with 65 rows the procedure
                    // runs after rows 30 and 60, and the remaining 5 are sent after the loop.
                    if (i % partSize == 0)
                    {
                        worker.ReportProgress(ProgressDialog.GetPercent(i, count), String.Format("Добавление кодов поставщика...({0}/{1})", i, count));
                        SqlCommandEx cmd = new SqlCommandEx("IMP_GARDELIA_CODES", conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.AddParameterIn("@XMLPARAM", SqlDbType.NText, doc.InnerXml);
                        cmd.AddParameterIn("@CONTRACTOR_ID", SqlDbType.BigInt, contractorId);
                        cmd.ExecuteNonQuery();
                        // Empties the root so the next call carries only new rows.
                        xml.RemoveAll();
                    }
                    ++i;
                }

                // Sends the last partial batch; nothing is sent when the row count is an exact
                // multiple of partSize.
                if (xml.HasChildNodes)
                {
                    SqlCommandEx cmd = new SqlCommandEx("IMP_GARDELIA_CODES", conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLPARAM", SqlDbType.NText, doc.InnerXml);
                    cmd.AddParameterIn("@CONTRACTOR_ID", SqlDbType.BigInt, contractorId);
                    cmd.ExecuteNonQuery();
                }
            }
            
        }


        /// <summary>
        /// Same loader as the goods import, but the file name comes from the argument array.
        /// </summary>
        private void OnLoadCodesFromFile(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            GardeliaGoodsLoader loader = (GardeliaGoodsLoader)((object[])e.Argument)[0];
            string fileName = (string)((object[])e.Argument)[1];
            ((object[])e.Argument)[2] = loader.Load(fileName);
        }
    }
}
