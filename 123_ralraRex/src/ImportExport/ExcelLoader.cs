/*
 * Reads one worksheet, with a fixed name, from an Excel file at a given path into a new DataSet
 * over OLE DB; the read is protected, so subclasses decide how to expose it.
 */
using System.IO;
using System.Data;
using System.Data.OleDb;
using ralraRex.CommonEx.DataAccess;


namespace ralraRex.ImportExport
{
    public class ExcelLoader
    {
        /// <summary>
        /// Template whose {0} slot is filled with the file path for each load; HDR=YES makes the
        /// sheet's first row supply the column names.
        /// </summary>
        string connectionString = DBFUtils.FormatConnectionString(
            "Provider=Microsoft.Jet.OLEDB.4.0;" +
            "Data Source={0};" +
            "Extended properties=\"Excel 8.0;HDR=YES;MAXSCANROWS=0;IMEX=1\";");

        protected virtual DataSet LoadFromFile(string uri)
        {
            // A missing file yields null rather than an exception, so callers must check the
            // result.
            if(!File.Exists(uri))
                return null;

            DataSet ds = new DataSet();
            using(OleDbConnection dbfConnection = new OleDbConnection(string.Format(connectionString, uri)))
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand();
                adapter.SelectCommand.Connection = dbfConnection;
                dbfConnection.Open();
                adapter.SelectCommand.CommandText = string.Format("SELECT * FROM [{0}]", "Лист1$");
                adapter.Fill(ds);
            }
            return ds;
        }
    }
}
