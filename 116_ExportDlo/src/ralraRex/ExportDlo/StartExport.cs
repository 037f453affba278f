/*
 * Exports the ticked invoices into a dBase file named VFORM.dbf in the temp directory. The user
 * picks a code type, then each invoice's rows are loaded through ExportDlo_BL and checked for
 * required fields. Only invoices with every field filled are inserted. The file is sent through
 * the EXPORT_DLO access point. Invoices with no error are marked exported, and the errors are
 * listed to the user. Errors are collected per invoice in fErrors, which is reset each run. The
 * temp file is deleted in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.DataAccess;
using ralraRex.CommonEx;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.ExportDlo
{
    public class StartExport : IPluginGridAction
    {
        /// <summary>
        /// Holds one entry per failed invoice ID. After sending, the invoices found here are
        /// excluded from marking.
        /// </summary>
        private Dictionary<Guid, ExportError> fErrors = new Dictionary<Guid, ExportError>();

        public StartExport() { }

        /// <summary>
        /// Старт экспорта выбранных в списке накладных
        /// </summary>        
        public void Execute(IGridController gridController, DataRow row)
        {
            // Binding of the form's first grid to its data source is suspended before the rows are
            // read.
            GridControlEx grid = (gridController.PluginForm.Grid(0) as GridController).GridControl;
            grid.BindingContext[grid.DataSource].SuspendBinding();

            ChoiceCodeType ccd = new ChoiceCodeType();
            // The chosen code type decides whether the product code comes from C_LS or from C_RLS.
            // Closing the dialog without OK leaves CodeType null and aborts the export (OK closes
            // the dialog without setting a DialogResult, so ShowDialog gives Cancel then too).
            ccd.ShowDialog();
            if (ccd.CodeType == null)
                return;

            List<Guid> fIdsToExport = new List<Guid>();
            foreach (DataRow dr in gridController.DataSource.Rows)
                if ((bool)dr["NEED_EXPORT"])
                    fIdsToExport.Add((Guid)dr["ID_INVOICE_OUT_GLOBAL"]);

            // With nothing ticked the method returns before any file is created.
            if (fIdsToExport.Count == 0)
                return;

            string tempDir = Path.GetTempPath();
            DbfTable dbf = createDbfTable();
            dbf.FileName = "VFORM.dbf";
            string tempF = Path.Combine(tempDir, dbf.FileName);
            // The file name is fixed, so a leftover file from an earlier run is replaced.
            dbf.Create(tempF);

            try
            {
                // Очищаем список ошибок
                fErrors = new Dictionary<Guid, ExportError>();

                // One OleDb connection serves all inserts and is closed before the file is sent.
                using (OleDbConnection conn = dbf.Open(tempF))
                    for (int i = 0; i < fIdsToExport.Count; i++)
                        doExport(fIdsToExport[i], dbf, conn, ccd.CodeType);

                // Отправка файла
                AccessPointManager apManager = new AccessPointManager("EXPORT_DLO");
                // The file is sent even when some invoices failed; those invoices simply
                // contributed no rows.
                apManager.Send(tempF, "VFORM.dbf");

                // Invoices with errors are removed first, so only invoices actually written to the
                // file get marked.
                fIdsToExport.RemoveAll(delegate(Guid g) { return fErrors.ContainsKey(g); });
                markExported(fIdsToExport);

                if (fErrors.Count == 0)
                {
                    MessageBoxEx.Show("Экспорт завершён успешно");
                }
                else
                    MessageBox.Show("Экспорт завершён с ошибками:" + getErrorsList(), "Операция завершена",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                gridController.RefreshData();
            }
            finally
            {
                // The temp file is removed on success and on any exception alike.
                if (File.Exists(tempF))
                    File.Delete(tempF);
            }
        }

        /// <summary>
        /// Static so that ActionLgota can mark invoices without an instance.
        /// </summary>
        public static void markExported(List<Guid> fIdsToExport)
        {
            ExportDlo_BL busLogic = new ExportDlo_BL();
            busLogic.MarkAsExported(fIdsToExport);
        }

        /// <summary>
        /// Defines 18 columns, the numeric ones with width 15 and 2 decimals. C_LS carries the
        /// product code for both code types, because doExport copies C_RLS into it for type "RL".
        /// SER, DATE_OUT, DATE_IN, SK and N_RZDN are written but not checked for emptiness.
        /// </summary>
        private DbfTable createDbfTable()
        {
            DbfTable dbf = new DbfTable(ralraRex.CommonEx.DataAccess.FileFormat.DBF_Basic);
            dbf.Columns.AddRange(new DbfColumn[]
            {
                new DbfColumnNum("NSC", 15, 2),
                new DbfColumnNum("POL", 15, 2),
                new DbfColumnDate("DEX"),
                new DbfColumnNum("LVL", 15, 2),
                new DbfColumnNum("NOTD", 15, 2),
                new DbfColumnNum("N_D", 15, 2),
                new DbfColumnNum("C_LS", 15, 2),
                new DbfColumnChar("NAME", 50),
                new DbfColumnNum("CR", 15, 2),
                new DbfColumnNum("KO_ALL", 15, 2),
                new DbfColumnChar("SER", 50),
                new DbfColumnDate("DATE_OUT"),
                new DbfColumnDate("DATE_IN"),
                new DbfColumnChar("SK", 50),
                new DbfColumnNum("PRO_ID", 15, 2),
                new DbfColumnChar("PRO_NAME", 250),
                new DbfColumnChar("COUNTRY", 100),
                new DbfColumnNum("N_RZDN", 15, 2)
            });
            return dbf;
        }

        #region IPluginGridAction Members

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        /// <summary>
        /// The first error of an invoice creates its entry, named from the NSC and DEX of the
        /// offending row; later errors are appended to the same entry.
        /// </summary>
        private void addExportError(Guid id, DataRow drow, string error)
        {
            if (!fErrors.ContainsKey(id))
            {
                fErrors.Add(id, new ExportError());
                fErrors[id].Name = string.Format("Расходная накладная {0} от {1}", drow["NSC"], drow["DEX"]);
            }
            fErrors[id].Errors.Add(error);
        }

        /// <summary>
        /// Each failed invoice gives a block: its name, its errors indented by four spaces and an
        /// exclusion notice. Blocks after the first start with a newline.
        /// </summary>
        private string getErrorsList()
        {
            string str = null;
            foreach (Guid id in fErrors.Keys)
            {
                str += str == null ? "" : Environment.NewLine;
                str += fErrors[id].Name + Environment.NewLine;
                foreach (string s in fErrors[id].Errors)
                    str += "    " + s + Environment.NewLine;
                str += "Накладная будет исключена из экспорта.";
            }
            return str;
        }

        /// <summary>
        /// All or nothing per invoice: every row is checked against every required column, and all
        /// gaps are recorded. One empty field in any row keeps the whole invoice out of the file.
        /// For example, with 3 rows where row 2 lacks CR, one error is added and no row is
        /// inserted.
        /// </summary>
        private void doExport(Guid idInvoiceOutGlobal, DbfTable dbf, OleDbConnection conn, string code)
        {
            DataTable dt = new ExportDlo_BL().ExportInvoice(idInvoiceOutGlobal);

            // Перед вставкой в dbf проверим все ли поля заполнены.
            // Если хоть одно поле не заполнено то данный экземпляр в dbf не вставляется и добавляется соответствующая ошибка в fErrors
            Dictionary<string, string> cols = new Dictionary<string, string>();

            cols.Add("NSC", "Номер счёта");
            cols.Add("POL", "Код аптеки получателя");
            cols.Add("DEX", "Дата счёта");
            cols.Add("LVL", "Источник финансирования");
            cols.Add("NOTD", "№ отдела");
            cols.Add("N_D", "№ договора");
            // For code type "RL" the registry code column C_RLS is required instead of C_LS.
            if (code != "RL")
                cols.Add("C_LS", "Код ЛС");
            else
                cols.Add("C_RLS", "Код РегЛ");
            cols.Add("NAME", "Название ЛС");
            cols.Add("CR", "Цена");
            cols.Add("KO_ALL", "Количество");
            cols.Add("PRO_ID", "Изготовитель");
            cols.Add("PRO_NAME", "Наименование производителя");
            cols.Add("COUNTRY", "Наименование страны производителя");

            bool allFieldsFill = true;
            foreach (DataRow row in dt.Rows)
            {
                // C_RLS is copied into C_LS before the check, so the file's C_LS column carries
                // the registry code.
                if (code == "RL")
                    row["C_LS"] = row["C_RLS"];
                foreach (string col in cols.Keys)
                    if (row.IsNull(col))
                    {
                        addExportError(idInvoiceOutGlobal, 
                            row,
                            "Название ЛС: " + row["NAME"] + ". Поле \"" + col + "\" (" + cols[col] + ") пустое в файле экспорта.");
                        allFieldsFill = false;
                    }
            }

            if (!allFieldsFill)
                return;
            
            // Rows are inserted only after all of them pass, so a failed invoice leaves no partial
            // rows in the file.
            foreach (DataRow row in dt.Rows)
                dbf.Insert(conn, row);
        }

        /// <summary>
        /// Name holds the invoice caption shown in the report, and Errors holds the messages in the
        /// order they were found.
        /// </summary>
        private class ExportError
        {
            public Guid Id;
            public string Name;
            public List<string> Errors = new List<string>();
        }
        #endregion
    }
}
