/*
 * Loads a data table by running a caller's SQL query after first filling a connection-local temp
 * table, #KIZ_INFO, with the public SGTIN records from the filter, and reads the focused or
 * selected data rows of a grid. LoadTable opens one connection, calls DataToSql on it, and only
 * then runs the query, because the temp table exists only in that session. DataToSql creates the
 * table, builds a matching in-memory DataTable through AddColumns and AddRows, and bulk-copies it
 * to the server. The column list of the script and of AddColumns must agree in name and order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    /// <summary> Объект
    /// </summary>
    public class KizDataSourceComponent : ICustomDataSourceComponent
    {
        /// <summary>
        /// Source of the focused and selected row handles that FocusedRow and SelectedRows turn
        /// into DataRow objects.
        /// </summary>
        private readonly GridController _gridController;

        /// <summary>
        /// GetAllPublicSgtins on this filter supplies the rows written to the temp table on every
        /// LoadTable call.
        /// </summary>
        private readonly KizPublicInfoFilter _filter;

        /// <summary>
        /// The leading '#' makes a local temp table that SQL Server drops when the session ends, so
        /// only queries on the same connection can read it.
        /// </summary>
        private const string TempTableName = "#KIZ_INFO";

        /// <summary>
        /// The script drops any existing table first, so it can run again in a session that already
        /// has the table. SqlBulkCopy without column mappings matches columns by position, so this
        /// order must match AddColumns.
        /// </summary>
        private readonly string _tempTableScript = $@"
IF OBJECT_ID('TEMPDB..{TempTableName}') IS NOT NULL DROP TABLE {TempTableName}
CREATE TABLE {TempTableName}(
    ID UNIQUEIDENTIFIER NULL,
    SGTIN NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    BATCH NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    EXPIRATION_DATE NVARCHAR(32) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    PROD_NAME NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    SELL_NAME NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    PROD_D_NAME NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    PROD_FORM_NAME NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    REG_DATE NVARCHAR(32) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    REG_NUMBER NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    DRUG_CODE NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    REG_HOLDER NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    [STATUS] NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    EMISSION_TYPE INT NULL,
    BRANCH_ID NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    SSCC NVARCHAR(256) COLLATE CYRILLIC_GENERAL_CI_AS NULL,
    WITHDRAWAL_TYPE INT NULL,
    VIA_DEVICE INT NULL)";

        /// <summary> Объект
        /// </summary>
        public KizDataSourceComponent(GridController gridController, KizPublicInfoFilter filter)
        {
            _gridController = gridController;
            _filter = filter;
        }

        /// <summary> Объект
        /// </summary>
        public DataRow FocusedRow()
        {
            try
            {
                // A negative handle is treated as "no data row", and null is returned.
                int focusedIndex = _gridController.GridView.FocusedRowHandle;

                if (focusedIndex < 0)
                {
                    return null;
                }

                DataRow drData = _gridController.GridView.GetDataRow(focusedIndex);

                return drData;
            }
            catch (Exception)
            {
                // Any exception from reading the row is logged and swallowed, so callers get null
                // instead of an exception.
                Logger.Error("Это внутренняя ошибка gridView1.GetDataRow");
            }

            return null;
        }

        /// <summary> Объект
        /// </summary>
        public List<DataRow> SelectedRows()
        {
            // Callers always get a list, which is empty when nothing is selected.
            List<DataRow> dataRows = new List<DataRow>();

            int[] selectedIndex = _gridController.GridView.GetSelectedRows();

            if (selectedIndex == null || selectedIndex.Length == 0)
            {
                return dataRows;
            }

            foreach (int rowIndex in selectedIndex)
            {
                DataRow dataRow = _gridController.GridView.GetDataRow(rowIndex);

                // Deleted rows cannot have their values read, and detached rows are not in the
                // table, so both are left out along with null handles.
                if (dataRow == null || dataRow.RowState == DataRowState.Deleted ||
                    dataRow.RowState == DataRowState.Detached)
                {
                    continue;
                }

                dataRows.Add(dataRow);
            }

            return dataRows;
        }

        /// <summary>Загружает данные
        /// </summary>
        public DataTable LoadTable(string query, List<MetaFilter> metaFilters, EFilterKind context)
        {
            // The parameters of all filters are merged into one list, which is built before the
            // empty-query check so the log message can include it.
            var parameters =
                metaFilters.SelectMany(x => x.ParamList)
                    .ToList();

            // A null or empty query returns null without opening a connection.
            if (string.IsNullOrEmpty(query))
            {
                Logger.Info($"Запуск SQL кода с пустым запросом: {parameters}");

                return null;
            }

            try
            {
                using (var cnc = new SqlConnection(new DataService_BL().ConnectionString))
                {
                    cnc.Open();

                    // The temp table must be created and filled on this open connection before the
                    // query runs, or the query could not see #KIZ_INFO.
                    DataToSql(cnc);

                    using (var cmd = new SqlCommandEx(query, cnc)
                    {
                        CommandType = CommandType.Text
                    })
                    {
                        DBCommon.AddParameters(cmd.SqlCommand, typeof(SqlParameter), parameters);
                        using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
                        {
                            var ds = new DataSet();

                            adapter.Fill(ds);

                            // Only the first result set is returned, and null is returned if the
                            // query produced none.
                            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from connecting, loading the temp table or running the query reach the
                // caller.
                throw ex;
            }
        }

        /// <summary>Записывает объекты в Sql таблицу
        /// </summary>
        private void DataToSql(SqlConnection cnc)
        {
            // LoadTable has already opened the connection, so this only matters for a closed one.
            if (cnc.State != ConnectionState.Open)
                cnc.Open();

            using (var cmd = new SqlCommand(_tempTableScript, cnc))
            {
                // Sets a very large timeout so that dropping and creating the table is not cut
                // short.
                cmd.CommandTimeout = int.MaxValue;
                cmd.ExecuteNonQuery();
            }

            // In-memory copy of the temp table's shape, filled and then sent in one bulk
            // operation.
            DataTable sqlTable = new DataTable();
            //Задаем колонки таблицы
            AddColumns(sqlTable);
            //Отгружаем данные
            AddRows(sqlTable, _filter.GetAllPublicSgtins());

            // Passing null for the transaction runs the bulk copy outside any explicit transaction
            // on this connection.
            using (var bulk = new SqlBulkCopy(cnc, SqlBulkCopyOptions.Default, null))
            {
                //Задаем имя таблицы
                bulk.DestinationTableName = TempTableName;
                bulk.BulkCopyTimeout = int.MaxValue;
                //Отправлем на сервер
                bulk.WriteToServer(sqlTable);
            }
        }

        /// <summary>Определяет столбцы таблицы
        /// </summary>
        private void AddColumns(DataTable table)
        {
            //Задаем колонки таблицы
            AddColumn(table, "ID", typeof(Guid), -1);
            AddColumn(table, "SGTIN", typeof(string), 256);
            AddColumn(table, "BATCH", typeof(string), 256);
            AddColumn(table, "EXPIRATION_DATE", typeof(string), 32);
            AddColumn(table, "PROD_NAME", typeof(string), 256);
            AddColumn(table, "SELL_NAME", typeof(string), 256);
            AddColumn(table, "PROD_D_NAME", typeof(string), 256);
            AddColumn(table, "PROD_FORM_NAME", typeof(string), 256);
            AddColumn(table, "REG_DATE", typeof(string), 32);
            AddColumn(table, "REG_NUMBER", typeof(string), 256);
            AddColumn(table, "DRUG_CODE", typeof(string), 256);
            AddColumn(table, "REG_HOLDER", typeof(string), 256);
            AddColumn(table, "STATUS", typeof(string), 256);
            // A size of -1 leaves MaxLength unlimited, which suits the Guid and int columns.
            AddColumn(table, "EMISSION_TYPE", typeof(int), -1);
            AddColumn(table, "BRANCH_ID", typeof(string), 256);
            AddColumn(table, "SSCC", typeof(string), 256);
            AddColumn(table, "WITHDRAWAL_TYPE", typeof(int), -1);
            AddColumn(table, "VIA_DEVICE", typeof(int), -1);
        }

        /// <summary>Добавляет столбцы в таблицу
        /// </summary>
        private void AddColumn(DataTable table, string name, Type type, int size)
        {
            // An existing column yields null and is left unchanged, so calling AddColumns twice on
            // one table does not throw a duplicate-name error.
            var column = table.Columns.Contains(name)
                ? null
                : table.Columns.Add(name, type);

            if (column == null)
            {
                return; //Столбец уже создан
            }

            // DBNull must be allowed because AddRows writes DBNull for every string column
            // whenever sgtin is blank.
            column.AllowDBNull = true;
            // For string columns this limit is enforced on assignment, so a 300-character
            // prod_name makes AddRows throw instead of reaching SQL.
            column.MaxLength = size;
        }

        /// <summary>Добавляет записи в таблицу
        /// </summary>
        private void AddRows(DataTable table, mark_public_sgtin[] sgtins)
        {
            foreach (var item in sgtins)
            {
                DataRow row = table.NewRow();
                // Every string column, ID included, depends on sgtin alone: for an item whose
                // sgtin is "  ", all of them become DBNull even if batch or prod_name have values.
                row["ID"] = !string.IsNullOrWhiteSpace(item.sgtin)
                    ? (object) GTINUtils.GetHash(Kz.Txt, item.sgtin)
                    : DBNull.Value;
                row["SGTIN"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.sgtin : DBNull.Value;
                row["BATCH"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.batch : DBNull.Value;
                row["EXPIRATION_DATE"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.expiration_date : DBNull.Value;
                row["PROD_NAME"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.prod_name : DBNull.Value;
                row["SELL_NAME"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.sell_name : DBNull.Value;
                row["PROD_D_NAME"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.prod_d_name : DBNull.Value;
                row["PROD_FORM_NAME"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.prod_form_name : DBNull.Value;
                row["REG_DATE"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.reg_date : DBNull.Value;
                row["REG_NUMBER"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.reg_number : DBNull.Value;
                row["DRUG_CODE"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.drug_code : DBNull.Value;
                row["REG_HOLDER"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.reg_holder : DBNull.Value;
                row["STATUS"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.status : DBNull.Value;
                // The three integer columns are filled whether or not sgtin is blank.
                row["EMISSION_TYPE"] = item.emission_type;
                row["BRANCH_ID"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.branch_id : DBNull.Value;
                row["SSCC"] = !string.IsNullOrWhiteSpace(item.sgtin) ? (object) item.sscc : DBNull.Value;
                // The cast stores withdrawal_type and via_device as int to match the INT columns
                // of the temp table.
                row["WITHDRAWAL_TYPE"] = (int) item.withdrawal_type;
                row["VIA_DEVICE"] = (int) item.via_device;
                // Each item adds exactly one row, so the temp table has as many rows as
                // GetAllPublicSgtins returned.
                table.Rows.Add(row);
            }
        }
    }
}
