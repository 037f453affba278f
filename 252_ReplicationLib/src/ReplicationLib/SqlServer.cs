/*
 * Reads a table's column metadata from INFORMATION_SCHEMA.COLUMNS over the connection string given
 * to the constructor, and returns the columns in ordinal order as TableColumn objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ReplicationLib
{
    public class SqlServer
    {
        string connectionString;
        public SqlServer(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public List<TableColumn> GetColumns(string table)
        {
            // Length is the character maximum length, else the numeric precision, else 0. For
            // example, varchar(50) gives 50, while decimal(18,2) gives 18 with scale 2.
            var sql =
            @"SELECT COLUMN_NAME, DATA_TYPE,
                ISNULL(ISNULL(CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION), 0),
                ISNULL(NUMERIC_SCALE, 0), IS_NULLABLE
            FROM INFORMATION_SCHEMA.COLUMNS
            WHERE TABLE_NAME = @TABLE_NAME ORDER BY ORDINAL_POSITION";

            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                cn.Open();
                SqlCommandEx cmd = new SqlCommandEx(sql, cn);
                cmd.CommandType = CommandType.Text;
                cmd.SqlCommand.CommandText = sql;
                // A null table name is sent as an empty string rather than as a null parameter
                // value.
                cmd.SqlCommand.Parameters.AddWithValue("@TABLE_NAME", (object)table ?? string.Empty);
                SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);

                da.Fill(ds);
            }
            var t = ds.Tables[0];

            List<TableColumn> list = new List<TableColumn>();
            foreach (DataRow r in t.Rows)
            {
                TableColumn f = new TableColumn();
                f.Name = r[0] as string;
                f.Type = r[1] as string;
                // The ISNULL wrappers guarantee non-null int values, so these direct unboxing
                // casts do not meet DBNull.
                f.Length = (int)r[2];
                f.Scale = (int)r[3];
                // IS_NULLABLE holds the text YES or NO.
                f.AllowNull = r[4].ToString() == "YES";
                list.Add(f);
            }
            return list;
        }
    }
}
