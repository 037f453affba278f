/*
 * Loaders that turn a data file into a DataTable. The base FileLoader only keeps the file name,
 * and its GetData returns null. DBaseFileLoader opens the file through DbfTable in dBase IV format
 * and reads the whole table with an OLE DB SELECT on the table named after the file.
 */
using System;
using System.Data;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// класс лоадер из данных
    /// </summary>
    public class FileLoader
    {
        private string fFileName;
        public string FileName
        {
            get { return this.fFileName; }
            set { this.fFileName = value; }
        }

        public FileLoader(string fileName)
        {
            this.FileName = fileName;
        }

        public virtual DataTable GetData()
        {
            // A null result means nothing was loaded, and FileWrapper then returns null without
            // building any XML.
            return null;
        }
    }

    public class DBaseFileLoader : FileLoader
    {
        public DBaseFileLoader(string fileName)
            : base(fileName)
        {
        }

        public override DataTable GetData()
        {
            DbfTable table = new DbfTable(FileFormat.Dbase4);
            table.FileName = FileName;
            DataTable dt = new DataTable();
            
            using (var connection = table.Open())
            {
                // The OLE DB table name is the bare file name, e.g. C:\data\goods.dbf is queried
                // as [goods].
                string tableName = System.IO.Path.GetFileNameWithoutExtension(FileName);
                using (var cmd = new System.Data.OleDb.OleDbDataAdapter(String.Format("SELECT * FROM [{0}]", tableName), connection))
                {
                    cmd.Fill(dt);
                }
                connection.Close();
            }
            return dt;
        }
    }
}
