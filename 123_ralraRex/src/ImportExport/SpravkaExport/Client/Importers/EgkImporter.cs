/*
 * Copies every row of a DBF table into a SQL Server table and then runs a server-side
 * post-processing step. FromDbf reads the whole source table into a DataSet over OLE DB and sets
 * the progress bar maximum. Run drops the destination table, then generates a temporary stored
 * procedure whose OPENXML column list and typed select list are built from that DataSet's columns,
 * so the read has to come first. It sends the rows to that procedure as XML in batches of 25 and
 * advances the progress bar after each one. It then drops the procedure and returns the count
 * produced by ExecuteHelperScript.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System.Xml;

namespace ralraRex.ImportExport.SpravkaExport.Client.Importers
{
    public class EgkImporter
    {
        /// <summary>
        /// Optional; both counter setters check it for null, so the importer also runs without a
        /// UI.
        /// </summary>
        private ProgressBar progressBarMovement;
        private string connectionString;
        private string fileFrom;
        private int countRecords;
        private int moveRecords;

        /// <summary>
        /// Destination table name, also used to name the temporary procedure "TempSP_" plus this
        /// name.
        /// </summary>
        private string tableDest = "_C_EGK";

        public EgkImporter(string connectionString, string fileFrom, ProgressBar progressBar)
        {
            this.connectionString = connectionString;
            this.progressBarMovement = progressBar;
            this.fileFrom = fileFrom;
        }

        /// <summary>
        /// Setting this also sets the progress bar Maximum, so it has to be set before MoveRecords
        /// assigns values; a WinForms ProgressBar rejects a Value above its Maximum.
        /// </summary>
        private int CountRecords
        {
            get
            {
                return countRecords;
            }
            set
            {
                countRecords = value;
                if (progressBarMovement != null)
                {
                    progressBarMovement.Maximum = value;
                }
            }
        }

        private int MoveRecords
        {
            get
            {
                return moveRecords;
            }
            set
            {
                moveRecords = value;
                if (progressBarMovement != null)
                {
                    progressBarMovement.Value = value;
                }
            }
        }

        /// <summary>
        /// Brackets a SQL identifier and doubles any closing bracket, e.g. "a]b" becomes "[a]]b]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The DBF's folder becomes the OLE DB data source and its file name without extension
        /// becomes the table name, e.g. C:\data\egk.dbf gives "Select * From egk" against C:\data.
        /// </summary>
        private DataSet FromDbf()
        {
            string olConnectionString =
                string.Format("Provider=VFPOLEDB.1;Data Source={0};Mode=Share Deny None;Extended Properties=\"\";User ID=\"\";Mask Password=False;Cache Authentication=False;Encrypt Password=False;Collating Sequence=MACHINE;DSN=\"\"",
                Path.GetDirectoryName(fileFrom));

            using (OleDbConnection olConnection = new OleDbConnection(olConnectionString))
            {
                using (OleDbCommand olCommand = new OleDbCommand(@"Select * From " + Path.GetFileNameWithoutExtension(fileFrom), olConnection))
                {
                    OleDbDataAdapter olSelect = new OleDbDataAdapter(olCommand);
                    olCommand.CommandType = CommandType.Text;
                    olCommand.CommandTimeout = 3600;

                    DataSet dataSet = new DataSet();
                    olConnection.Open();
                    olSelect.Fill(dataSet);
                    // Reads the row count from the first filled table, so Fill must have produced
                    // at least one.
                    CountRecords = dataSet.Tables[0].Rows.Count;
                    // Lets the UI process pending messages, because the import runs on the calling
                    // thread.
                    System.Windows.Forms.Application.DoEvents();
                    return dataSet;
                }
            }
        }

        public int Run(Guid importId)
        {
            StringBuilder query = new StringBuilder();

            DataSet dataSet = FromDbf();

            // очищаем всю таблицу данных
            query.AppendFormat(@"if object_id('{0}') is not null drop table {0}", this.tableDest);
            // Drops the destination table so that the first batch recreates it with the current
            // source columns.
            Execute(this.connectionString, query.ToString());
            query.Length = 0;

            // создаем временную процедуру
            query.AppendFormat(@"if object_id('TempSP_{0}') is not null drop procedure TempSP_{0}", tableDest);
            // Drops any procedure left by an earlier run so that the Create Procedure below does
            // not fail.
            Execute(this.connectionString, query.ToString());
            query.Length = 0;

            query.Length = 0;
            query.AppendFormat(@"Create Procedure TempSP_{0} (@XmlData nText) as{1}", this.tableDest, Environment.NewLine);
            query.AppendLine(@"begin");
            query.AppendLine(@"    if object_id('#Temp') is not null drop table #Temp ");
            query.AppendLine(@"    Declare @TableName varchar(25) ");
            query.AppendLine(@"    Declare @RowCount int ");
            query.AppendLine(@"    Declare @hdoc int ");
            query.AppendLine(@"    exec sp_xml_preparedocument @hdoc output, @xmlData output ");
            // Each WITH column has the column name as its pattern, which selects the child element
            // of that name under each Row; when a value is empty its element is omitted, so the
            // column comes back as NULL.
            query.AppendLine(@"    select * into [#Temp] from openxml(@hdoc, '//Row') with ( ");

            foreach (DataColumn column in dataSet.Tables[0].Columns)
            {
                // сформировать список колонок в таблице

                // название колонки
                query.Append(QuoteIdentifier(column.ColumnName.Replace("__","_")) + " ");

                // тип колонки
                switch (column.DataType.Name)
                {
                    // Integer
                    case "Int32":
                    case "Int16":
                        query.Append(" int ");
                        break;
                    case "Int64":
                        query.Append(" bigint ");
                        break;

                    // BIT
                    case "Boolean":
                        query.Append(" bit ");
                        break;

                    // FLOAT
                    case "Double":
                    case "Decimal":
                    // Date
                    case "DateTime":
                        // Floating-point, decimal and date values are staged as text; the select
                        // list below converts the numeric ones.
                        query.Append(" varchar(32) ");
                        break;
                    // String
                    case "String":
                        query.Append(" nvarchar(256) ");
                        break;
                    default:
                        // Any other type writes the .NET type name itself as the SQL type.
                        query.Append(" " + column.DataType.Name + " ");
                        break;
                }
                // метод перехода из хмл в таблицу
                query.Append( "'" + column.ColumnName.Replace("__","_").Replace("'", "''") + "', ");
            }

            // Removes the trailing ", " left by the last column.
            query.Length -= 2;
            query.AppendFormat("){0}", Environment.NewLine);
            query.AppendLine(@"    exec sp_xml_removedocument @hdoc");

            // создать  постоянную таблицу и переместить туда данные
            StringBuilder Columns = new StringBuilder();
            foreach (DataColumn column in dataSet.Tables[0].Columns)
            {
                switch (column.DataType.Name)
                {
                    // FLOAT
                    case "Double":
                    case "Decimal":
                        // Numeric columns are cast from the staged text to Numeric(19,2) after
                        // commas are turned into dots, so "12,345" ends up as 12.35.
                        Columns.AppendFormat("Convert(Numeric(19,2), Replace({0},',','.')) as {0}, ", QuoteIdentifier(column.ColumnName.Replace("__","_")));
                        break;
                    default:
                        Columns.AppendFormat("{0} as {0}, ", QuoteIdentifier(column.ColumnName.Replace("__", "_")));
                        break;
                }
            }

            Columns.Length -= 2;

            string destColumns = Columns.ToString();

            // SELECT TOP 0 INTO creates an empty table with the select list's types on the first
            // batch only, because the table does not exist yet; later batches only insert.
            query.AppendFormat(@"    if object_id('{0}') is null select top 0 {1} into {0} from #Temp{2}", this.tableDest, destColumns, Environment.NewLine);
            query.AppendFormat(@"    Insert into {0} Select {1} From #Temp{2}", this.tableDest, destColumns, Environment.NewLine);

            query.Append(@"end");
            Execute(this.connectionString, query.ToString());
            query.Length = 0;

            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "XML", null);
            doc.AppendChild(root);
            // Counts the rows queued so far, for batching and for the progress bar.
            int i = 0;
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                i++;
                XmlNode record = doc.CreateNode(XmlNodeType.Element, "Row", null);

                for (int j = 0; j < row.ItemArray.Length; j++)
                {
                    XmlNode field = doc.CreateNode(XmlNodeType.Element, dataSet.Tables[0].Columns[j].ColumnName.Replace("__", "_"), null);
                    string fieldText;

                    switch (dataSet.Tables[0].Columns[j].DataType.Name)
                    {
                        case "Boolean":
                            // Booleans are written as "1" or "0", and DBNull becomes an empty
                            // string.
                            fieldText = row[j] != System.DBNull.Value ? (Convert.ToBoolean(row[j]) ? "1" : "0") : "";
                            break;

                        case "Double":
                        case "Decimal":
                            // The current culture may format numbers with a comma, e.g. 3,5 is
                            // sent as 3.5.
                            fieldText = row[j].ToString().Replace(",", ".");
                            break;

                        case "String":
                            // String values are trimmed, which drops the padding of fixed-width
                            // DBF fields.
                            fieldText = row[j].ToString().Trim();
                            break;

                        default:
                            fieldText = row[j].ToString();
                            break;
                    }

                    field.InnerText = fieldText;
                    // Empty values are left out, so the procedure reads them as NULL.
                    if (!string.IsNullOrEmpty(fieldText)) record.AppendChild(field);
                }

                root.AppendChild(record);

                // Every 25 rows the document is sent and emptied. With 60 rows, batches go out at
                // 25 and at 50, and the final call below sends the last 10.
                if (i % 25 == 0)
                {
                    ExecuteSp(doc.InnerXml);
                    MoveRecords = i;
                    root.RemoveAll();
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            // Sends the remainder; when the row count is a multiple of 25 this sends an empty root
            // element, which inserts no rows.
            ExecuteSp(doc.InnerXml);
            MoveRecords = i;
            Application.DoEvents();

            query.AppendFormat(@"if object_id('TempSP_{0}') is not null drop procedure TempSP_{0}", tableDest);
            Execute(connectionString, query.ToString());
            query.Length = 0;

            return this.ExecuteHelperScript(importId);
        }

        /// <summary>
        /// Runs an embedded SQL script, then calls EXT_REF_EXPORT_IMPORT_HELPER with importId and
        /// returns the first cell of its first result table.
        /// </summary>
        private int ExecuteHelperScript(Guid importId)
        {
            string script = null;
            using (System.IO.Stream stream = this.GetType().Assembly.GetManifestResourceStream("ralraRex.ImportExport.SpravkaExport.Client.Importers.Import_Egk.sql"))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.GetEncoding(1251)))
                script = reader.ReadToEnd();

            DataSet dataSet = new DataSet();

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(this.connectionString))
            {
                conn.Open();
                // Splits the script on GO surrounded by non-word characters, case-insensitively,
                // because GO is a batch separator and not T-SQL. A GO at the very start or end of
                // the script, with nothing around it, is not matched.
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(@"[\W]GO[\W]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                string[] txts = rx.Split(script);
                // The fragments run in order on one open connection.
                foreach (string txt in txts)
                {
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(txt, conn);

                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandTimeout = 3600;

                    cmd.ExecuteNonQuery();
                }
            }
            
            XmlDocument doc = new XmlDocument();
            XmlNode root = ralraRex.MetaData.Core.Utils.AddNode(doc, "XML");
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_EXT_REF_EXPORT", importId);

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(this.connectionString))
            using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand("EXT_REF_EXPORT_IMPORT_HELPER", conn))
            {
                // Utils.AddNode builds the parameter document, which carries importId under
                // ID_EXT_REF_EXPORT.
                command.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = doc.InnerXml;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 216000;
                System.Data.SqlClient.SqlDataAdapter sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter(command);
                DataSet ds = new DataSet();
                // The adapter opens and closes the connection itself.
                sqlDataAdapter.Fill(ds);
                // Unboxing requires the cell to be exactly a bigint; the value is then narrowed to
                // int.
                return (int)(Int64)ds.Tables[0].Rows[0][0];
            }
        }

        /// <summary>
        /// Sends one XML batch to the temporary procedure on a new connection, so the procedure
        /// created in Run must still exist.
        /// </summary>
        private void ExecuteSp(string xmlParam)
        {
            using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(connectionString))
            using (System.Data.SqlClient.SqlCommand sqlProcedureCommand = new System.Data.SqlClient.SqlCommand(String.Format("TempSP_{0}", tableDest), sqlConnection))
            {
                sqlProcedureCommand.Parameters.Add("@XmlData", SqlDbType.NText).Value = xmlParam;
                sqlProcedureCommand.CommandType = CommandType.StoredProcedure;
                sqlProcedureCommand.CommandTimeout = 216000;
                sqlConnection.Open();
                sqlProcedureCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns an empty DataSet for an empty script; otherwise it runs the text and collects
        /// any result sets it returns.
        /// </summary>
        private static DataSet Execute(string connectionString, string script)
        {
            DataSet ds = new DataSet();

            if (string.IsNullOrEmpty(script))
                return ds;

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                conn.Open();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(script, conn);
                command.CommandType = System.Data.CommandType.Text;
                command.CommandTimeout = 36000;

                System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command);
                adapter.Fill(ds);
                conn.Close();
            }

            return ds;
        }

        /// <summary>
        /// Returns null for an empty script; otherwise it returns the first column of the first
        /// row.
        /// </summary>
        private static object ExecuteScalar(string connectionString, string script)
        {
            object ret = null;

            if (string.IsNullOrEmpty(script))
                return ret;

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionString))
            {
                conn.Open();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(script, conn);
                command.CommandType = System.Data.CommandType.Text;
                command.CommandTimeout = 3600;
                ret = command.ExecuteScalar();
                conn.Close();
            }

            return ret;
        }
    }
}
