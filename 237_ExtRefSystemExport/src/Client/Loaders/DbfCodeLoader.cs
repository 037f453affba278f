/*
 * Loads codes and names from a dBASE table through the Jet OLE DB provider. The file's directory
 * becomes the data source and its base name the table. Subclasses change the query or format by
 * reassigning the protected fields in their constructors.
 */
namespace ExtRefSystemExport.Client.Loaders
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;
    using ralraRex.CommonEx.DataAccess;
    using ExtRefSystemExport.BusinessObjects;
    using ralraRex.CommonEx.Controls;

    public class DbfCodeLoader : AbstractFileCodeLoader
    {
        protected string connectionString;
        protected string selectCommand;
        protected string dbfFormat;

        public DbfCodeLoader(DictType type, Guid idExtRefSystem)
            : base(type, idExtRefSystem, ImporterType.DBF)
        {
            selectCommand = "SELECT DRUG_ID AS CODE, DRUG_NAME AS NAME FROM [{0}]";
            connectionString = DBFUtils.FormatConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties={1};");
            dbfFormat = "dBASE III";
        }

        protected override List<EXT_REF_SYSTEM_CODES> GetCodeName(out bool deleteBeforeSave)
        {
            deleteBeforeSave = false;
            List<EXT_REF_SYSTEM_CODES> codes = new List<EXT_REF_SYSTEM_CODES>();
            string connection = string.Format(string.Format(connectionString, Path.GetDirectoryName(fileName), dbfFormat));
            using (OleDbConnection conn = new OleDbConnection(connection))
            {
                // Removing "]" keeps the name inside the bracketed identifier; for example
                // C:\data\DRUGS.dbf gives data source C:\data and the query SELECT ... FROM
                // [DRUGS].
                string tableName = (Path.GetFileNameWithoutExtension(FileName) ?? string.Empty).Replace("]", string.Empty);
                using (OleDbCommand command = new OleDbCommand(string.Format(selectCommand, tableName), conn))
                {
                    conn.Open();
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        EXT_REF_SYSTEM_CODES code = new EXT_REF_SYSTEM_CODES();
                        // Column 0 is the CODE alias and column 1 the NAME alias from the query,
                        // so a subclass query must keep that column order.
                        code.CODE = reader.GetValue(0).ToString();
                        code.NAME = ConvertString(reader.GetValue(1).ToString());
                        codes.Add(code);
                    }
                }
            }
            return codes;
        }

        /// <summary>
        /// With CodePage 0 the text is returned as read; otherwise it is encoded to bytes with that
        /// code page and those bytes are decoded with the system default encoding, reinterpreting
        /// the characters.
        /// </summary>
        protected string ConvertString(string s)
        {
            if (CodePage == 0)
            {
                return s;
            }
            byte[] bytes = Encoding.GetEncoding(codePage).GetBytes(s);
            return Encoding.Default.GetString(bytes);
        }
    }
}
