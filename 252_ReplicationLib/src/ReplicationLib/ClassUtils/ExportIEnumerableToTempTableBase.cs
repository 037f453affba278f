/*
 * Bulk-loads a sequence of objects into a SQL Server table, usually a # temporary table, over a
 * connection the caller supplies. The constructor only stores its inputs. Execute opens the
 * connection if it is closed and runs a drop-and-create script built from those public properties
 * of T whose names appear in SourceFieldNameList. It then streams the same properties through a
 * FastMember ObjectReader into SqlBulkCopy. Column names, order and SQL types all come from one
 * property selection, so the created table and the bulk copy line up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using Dapper; //Можно делать массовое обновление базы (многократно быстрее)
using FastMember; //Можно делать массовое обновление базы (многократно быстрее)

using ralraRex.Replication;

namespace ReplicationLib.ClassUtils
{
    public class ExportIEnumerableToTempTableBase<T>
    {
        public IEnumerable<T> SourceDataList { get; private set; }
        public SqlConnection Connection { get; private set; }

        public string DestinationTableName { get; private set; }

        /// <summary>
        /// Names that match no property of T are ignored. The column order follows T's
        /// GetProperties order, not the order of this list.
        /// </summary>
        public IEnumerable<string> SourceFieldNameList { get; private set; }
        /// <summary>
        /// This value becomes SqlBulkCopy.BulkCopyTimeout, where 0 means no limit.
        /// </summary>
        public int BulkCopyTimeoutSec { get; private set; }

        public string DebugTableName { get; private set; }

        public ExportIEnumerableToTempTableBase(IEnumerable<T> aSourceDataList
           , SqlConnection aConnection
           , string aDestinationTableName

           , IEnumerable<string> aSourceFieldNameList
           , int aBulkCopyTimeoutSec
           , string aDebugTableName
           )
        {
            this.SourceDataList = aSourceDataList;
            this.Connection = aConnection;
            this.DestinationTableName = aDestinationTableName;

            this.SourceFieldNameList = aSourceFieldNameList;
            this.BulkCopyTimeoutSec = aBulkCopyTimeoutSec;
            this.DebugTableName = aDebugTableName;
        }

        /// <summary>
        /// Execute never closes the connection, so the # table stays on this session for later
        /// queries on the same connection.
        /// </summary>
        public void Execute()
        {
            //этим методом делается массовое обновление базы (многократно быстрее)
            //см.DAPPER.NET, FastMember(возможно избыточно), SqlBulkCopy

            if (this.Connection.State == ConnectionState.Closed)
                this.Connection.Open();

            //создать временную таблицу на основе полей, которые приходят из источника
            string sqlCommantToCreateTempTable = GetSqlCommantToCreateTempTable();
            // Dapper runs the drop-and-create batch on this connection. The # table belongs to
            // this session, so the bulk copy below has to use the same open connection.
            this.Connection.Execute(sqlCommantToCreateTempTable);

            //получить все информацию о классе, который содержит список для выливки
            Type type = typeof(T);
            // Reflection runs again here with the same Join as the create script, so the selected
            // names come out in the same order as the created columns.
            PropertyInfo[] pinfoList = type.GetProperties();

            //выбрать только те поля, что указанны в  this.SourceFieldNameList
            string[] SourceFieldNameList = pinfoList
               .Join(this.SourceFieldNameList, ff => ff.Name, ft => ft, (ff, ft) => ff.Name)
               .ToArray();

            //Массово нагнать строки в таблицу
            using (SqlBulkCopy sbc = new SqlBulkCopy(Connection))
            {
                // ObjectReader exposes the objects as an IDataReader with only the selected
                // members. With no column mappings, SqlBulkCopy maps them to the table by
                // position, which works because the create script used the same order.
                using (var reader = ObjectReader.Create(this.SourceDataList, SourceFieldNameList))
                {
                    sbc.BulkCopyTimeout = this.BulkCopyTimeoutSec;
                    // BatchSize 0 sends all rows as one batch, so the whole load must finish
                    // within the timeout (120 seconds in the derived classes).
                    sbc.BatchSize = 0;
                    sbc.DestinationTableName = this.DestinationTableName;
                    sbc.WriteToServer(reader);
                }
            }
        }

        /// <summary>
        /// For #FileSessionList this builds: if object_id('[tempdb]..[#FileSessionList]') is not
        /// null drop table [#FileSessionList] create table [#FileSessionList] ( [FileName]
        /// nvarchar(max), ... ). The tempdb prefix lets object_id find the # table.
        /// </summary>
        private string GetSqlCommantToCreateTempTable()
        {
            //получить все информацию о классе, который содержит список для выливки
            Type type = typeof(T);
            PropertyInfo[] pinfoList = type.GetProperties();

            //выбрать только те поля, что указанны в  this.SourceFieldNameList
            string[] sqlfeildTableLines = pinfoList
               .Join(this.SourceFieldNameList, ff => ff.Name, ft => ft, (ff, ft) => ff)
               .Select(ff => GetSqlTypeBySharpType(ff))
               .ToArray();

            string classFieldList = string.Join(",\n", sqlfeildTableLines);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(
               "if object_id( '{0}[{1}]' ) is not null drop table [{1}] \n" +
               "create table [{1}]\n" +
               "("
               , "[tempdb].."
               , this.DestinationTableName
               ));

            sb.AppendLine(classFieldList);

            sb.AppendLine(")");

            return sb.ToString();
        }

        private string GetSqlCommantToCreateDebugTable()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append($"IF OBJECT_ID('{this.DebugTableName}') IS NOT NULL DROP TABLE [{this.DebugTableName}] SELECT * INTO [{this.DebugTableName}] FROM [{this.DestinationTableName}]");
            return sb.ToString();
        }



        /// <summary>
        /// Matches on the exact CLR type name. A nullable type such as Nullable&lt;Int32&gt;, or an
        /// enum, has a different FullName and falls to the default nvarchar(max).
        /// </summary>
        private string GetSqlTypeBySharpType(PropertyInfo aPropertyInfo)
        {
            string sqlType = null;

            switch (aPropertyInfo.PropertyType.FullName)
            {
                case "System.Boolean":
                    sqlType = "bigint";
                    break;

                case "System.Byte":
                    sqlType = "tinyint";
                    break;

                case "System.Int16":
                    sqlType = "smallint";
                    break;

                case "System.Int32":
                    sqlType = "int";
                    break;

                case "System.Int64":
                    sqlType = "bigint";
                    break;

                case "System.String":
                case "System.Char[]":
                    sqlType = "nvarchar(max)";
                    break;

                case "System.DateTime":
                    sqlType = "datetime";
                    break;

                case "System.Guid":
                    sqlType = "uniqueidentifier";
                    break;

                case "System.Xml":
                    sqlType = "xXml";
                    break;

                // Two digits after the point and at most 18 before it.
                case "System.Decimal":
                    sqlType = "decimal(20,2)";
                    break;

                case "System.Double":
                    sqlType = "float";
                    break;

                case "System.DateTimeOffset":
                    sqlType = "datetimeoffset";
                    break;

                case "System.Byte[]":
                    sqlType = "varbinary(max)";
                    break;

                // SQL time only holds values from 0 up to just under 24 hours, so longer or
                // negative spans don't fit.
                case "System.TimeSpan":
                    sqlType = "time";
                    break;

                default: //Для всего остального
                    sqlType = "nvarchar(max)";
                    break;
            }

            // Each column line is indented and bracket-quoted, for example "    [SessionNumber]
            // int".
            return $"    [{aPropertyInfo.Name}] {sqlType}";
        }
    }



}
