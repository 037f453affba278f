/*
 * Writes the current object as one row into a Visual FoxPro table through the VFP OLE DB provider,
 * creating the table file first if it is missing. Both the column list and the table layout come
 * from reflection: every public property carrying TableField becomes a column, typed by its .NET
 * type and sized by an optional TableFieldLength. MoveDbfFox checks for the .dbf file and calls
 * CreateTable when it is absent. It then opens a new connection and runs an INSERT built by
 * GenerateInsertCommand, which adds one positional parameter per column through AddParameterIn.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Reflection;
using System.IO;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Класс, представляющий Бизнес-объект "Вывод данных"
    /// </summary>
    public abstract class EXPORT_1C_MOVER
    {
        #region Конструктор
        /// <summary>
        /// Конструктор класса - создает новый, проинициализированный пустыми значениями объект бизнес-класса
        /// </summary>
        protected EXPORT_1C_MOVER() { }
        #endregion
        #region Реализация методов

        /// <summary>
        /// The data source is a folder, not a file. The {0} slot receives tablePath, and each .dbf
        /// in that folder is addressed as a table by name.
        /// </summary>
        private static readonly string CONNECTION_STRING = @"Provider=VFPOLEDB.1;Data Source={0};Mode=Share Deny None;Extended Properties="""";User ID="""";Mask Password=False;Cache Authentication=False;Encrypt Password=False;Collating Sequence=MACHINE;DSN=""""";
        /// <summary>
        /// {0} is the table name, {1} the comma-separated column list, and {2} one ? per column.
        /// </summary>
        private static readonly string INSERT_STRING = @"INSERT INTO {0}({1}) VALUES ({2})";
        private static readonly string CREATE_STRING = @"CREATE TABLE {0} ({1})";
        /// <summary>
        /// Each call opens its own connection and inserts exactly one row, so exporting many rows
        /// takes one call, and one connection, per object.
        /// </summary>
        public void MoveDbfFox(string tablePath, string tableName)
        {
            // Only the file's presence is checked. An existing table is reused without comparing
            // its columns to the current properties.
            if (!File.Exists(Path.Combine(tablePath, tableName + ".dbf")))
            { CreateTable(tablePath, tableName); }
            using (OleDbConnection cnn = new OleDbConnection(string.Format(CONNECTION_STRING, tablePath)))
            {
                cnn.Open();
                using (OleDbCommand cmd = new OleDbCommand()) 
                {
                    // GenerateInsertCommand both returns the SQL and fills cmd.Parameters, so it
                    // must run on this command before the command is executed.
                    cmd.CommandText = GenerateInsertCommand(cmd, tableName);
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = cnn;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        private string GenerateInsertCommand(OleDbCommand cmd, string tableName)
        {
            StringBuilder name = new StringBuilder("");
            StringBuilder value = new StringBuilder("");
            // CreateTable and this method enumerate properties separately. Because the INSERT
            // names its columns, the table's physical column order need not match.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                bool create = false;
                foreach (Attribute o in pi.GetCustomAttributes(false))
                {
                    if (o is TableField)
                    { create = true; }
                }
                if (create)
                {
                    // A comma goes in only after the first entry; for example, two properties give
                    // OPER_CODE,COMMENT and ?,?.
                    if (name.ToString() != "")
                    { name.Append(","); }
                    name.Append(pi.Name);
                    if (value.ToString() != "")
                    { value.Append(","); }
                    value.Append("?");
                    OleDbType od;
                    switch (pi.PropertyType.ToString())
                    {
                        case "System.DateTime":
                            od = OleDbType.Date;
                            break;
                        case "System.Guid":
                            od = OleDbType.Guid;
                            break;
                        case "System.Boolean":
                            od = OleDbType.Boolean;
                            break;
                        case "System.Int16":
                            od = OleDbType.SmallInt;
                            break;
                        case "System.Int32":
                            od = OleDbType.Integer;
                            break;
                        case "System.Int64":
                            od = OleDbType.BigInt;
                            break;
                        case "System.Decimal":
                            od = OleDbType.Numeric;
                            break;
                        case "System.String":
                            od = OleDbType.VarChar;
                            break;
                        default:
                            od = OleDbType.Variant;
                            break;
                    }
                    // OLE DB parameters here are positional (? placeholders), so the @name is only
                    // a label. Correctness relies on adding parameters in the same loop, and the
                    // same order, as the column names.
                    AddParameterIn(cmd, "@" + pi.Name, od, pi.GetValue(this, null));
                }
            }
            // With no TableField properties, both lists stay empty and the statement becomes
            // INSERT INTO t() VALUES ().
            return String.Format(INSERT_STRING, tableName, name, value);
        }
        private void AddParameterIn(OleDbCommand cmd, string name, OleDbType type, object value)
        {
            OleDbParameter p = new OleDbParameter();
            p.Direction = ParameterDirection.Input;
            p.ParameterName = name;
            p.OleDbType = type;
            // Null property values, such as unset strings, are sent as DBNull so the column
            // receives NULL.
            p.Value = (value==null)? DBNull.Value:  value;
            cmd.Parameters.Add(p);
        }
        /// <summary>
        /// Creates the folder if needed, then issues CREATE TABLE with one column definition per
        /// TableField property.
        /// </summary>
        private void CreateTable(string tablePath, string tableName)
        {
            if (!Directory.Exists(tablePath)) 
            {
                Directory.CreateDirectory(tablePath);
            }
            string file = Path.Combine(tablePath, tableName + ".dbf");
            if (File.Exists(file))
            { File.Delete(file); }
            StringBuilder name = new StringBuilder("");
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                bool create = false;
                // Stays 0 when no TableFieldLength is present, which triggers the per-type
                // defaults below.
                int len = 0;
                foreach (Attribute o in pi.GetCustomAttributes(false))
                {
                    if (o is TableField)
                    { create = true; }
                    if (o is TableFieldLength)
                    { len = ((TableFieldLength)o).Length; }
                }
                if (create)
                {
                    if (name.ToString() != "")
                    { name.Append(","); }
                    name.Append(pi.Name + " ");
                    switch (pi.PropertyType.ToString())
                    {
                        case "System.DateTime":
                            name.Append("DATE");
                            break;
                        case "System.Int16":
                        case "System.Int32":
                        case "System.Int64":
                            // Integers default to length 9, giving NUMERIC(8, 0); the precision is
                            // the length minus one.
                            if (len < 1) { len = 9; }
                            name.Append("NUMERIC(" + Math.Abs(len - 1).ToString() + ", 0)");
                            break;
                        case "System.Decimal":
                            if (len < 1) { len = 9; }
                            // Decimals also default to 9, giving NUMERIC(7, 2). A TableFieldLength
                            // of 15 gives NUMERIC(13, 2).
                            name.Append("NUMERIC(" + Math.Abs(len - 2).ToString() + ", 2)");
                            break;
                        case "System.String":
                            // Strings default to CHAR(128) when no length is given.
                            if (len < 1) { len = 128; }
                            name.Append("CHAR(" + len.ToString() + ")");
                            break;
                        case "System.Boolean":
                            name.Append("LOGICAL");
                            break;
                        default:
                            // Other types, Guid among them, are stored as MEMO text.
                            name.Append("MEMO");
                            break;
                    }
                }

            }
            using (OleDbConnection cnn = new OleDbConnection(string.Format(CONNECTION_STRING, tablePath)))
            {
                cnn.Open();
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    cmd.CommandText = String.Format(CREATE_STRING, tableName, name.ToString());
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = cnn;
                    cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
