/*
 * Static data-access helpers for robot document processing. Each method builds a SqlCommand, which
 * is usually a stored procedure that gets the robot type as its upper-cased enum name, and runs it
 * through MultiServerBL.RunSqlCommand against ServerType.Local. The returned DataSet rows are then
 * mapped into Document and Lot objects or reduced to a bool or an id. A null DataSet, a missing
 * table or zero rows gives an empty result (an empty list, a bare Document, false or 0) instead of
 * an exception. ReturnInfo and Lot are the plain data carriers used around these calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.Common.ConfigSystem;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;

namespace ralraRex.StockRobot.Common.Data.Business
{
    /// <summary>
    /// The query methods are static, so they can be called without an instance. Only the
    /// constructor touches instance state.
    /// </summary>
    public class DocumentModel
    {
        private DataService_BL _bl;
        public DocumentModel()
        {
            // Reads the configured connection string once, when the instance is built.
            _bl = new DataService_BL(Configuration.ConnectionString);
        }
        /// <summary>
        /// Получить список доступных документов
        /// </summary>
        /// <param name="arrivalDate">Дата поступления</param>
        /// <param name="robotType">Тип робота</param>
        /// <returns>Список документов</returns>
        public static List<Document> GetAvailableDocuments(DateTime? arrivalDate, RobotType robotType, int robot_id, int storage_id)
        {
            // The caller always gets a list, never null. The list is empty when the procedure
            // returns nothing.
            var lstDocuments = new List<Document>();
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_AVAILABLE_MOVEMENT_LIST");
            // When no date is given, @DATE is left out of the call entirely rather than sent as
            // NULL.
            if (arrivalDate.HasValue)
            {
                sqlCommand.Parameters.Add(new SqlParameter("@DATE", SqlDbType.DateTime)).Value = arrivalDate.Value;
            }

            // The enum name is upper-cased, so a member named Abc is sent as "ABC".
            sqlCommand.Parameters.Add(new SqlParameter("@ROBOT", SqlDbType.VarChar)).Value = robotType.ToString().ToUpper();
            sqlCommand.Parameters.Add(new SqlParameter("@ROBOT_ID", SqlDbType.VarChar)).Value = robot_id;
            sqlCommand.Parameters.Add(new SqlParameter("@STORAGE_ID", SqlDbType.VarChar)).Value = storage_id;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            // RunSqlCommand can hand back null, which is why the next line checks for null before
            // reading any tables.
            DataSet dataSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Local);
            // Only the first result table is read. Any other tables are ignored.
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                foreach (var row in dataSet.Tables[0].Rows)
                {
                    // Each column is checked for DBNull on its own. A NULL column leaves that
                    // Document property at its default.
                    var dataRow = row as DataRow;
                    var document = new Document();
                    if (dataRow.IsNull("ID_MOVEMENT_GLOBAL")==false)
                    {
                        // The Guid is parsed from the column's string form. Text that is not a
                        // valid GUID throws FormatException.
                        document.IdDocument = new Guid(dataRow["ID_MOVEMENT_GLOBAL"].ToString());
                    }
                    if (dataRow.IsNull("ID_MOVEMENT") == false)
                    {
                        // Goes through the string form, so numeric column types all parse.
                        // Non-numeric text throws FormatException.
                        document.Id = long.Parse(dataRow["ID_MOVEMENT"].ToString());
                    }
                    if (dataRow.IsNull("MNEMOCODE") == false)
                    {
                        document.Mnemocode = dataRow["MNEMOCODE"].ToString();
                    }
                    if (dataRow.IsNull("DATE") == false)
                    {
                        var date = DateTime.MinValue;
                        // Uses culture-dependent parsing. A value that does not parse leaves Date
                        // unset instead of failing the whole list.
                        if (DateTime.TryParse(dataRow["DATE"].ToString(), out date))
                        {
                            document.Date = date;
                        }
                    }
                    lstDocuments.Add(document);
                }
            }
            return lstDocuments;
        }
        /// <summary>
        /// Информация по документу
        /// </summary>
        /// <param name="idMovementGlobal">Глобальный идентификатор документа</param>
        /// <returns></returns>
        public static Document GetDocument(Guid idMovementGlobal, RobotType robotType)
        {
            // Orders is set to an empty list first, so callers can iterate it even when the
            // procedure returns no lines.
            var document = new Document();
            document.Orders = new List<ILot>();
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_MOVEMENT");
            sqlCommand.Parameters.Add(new SqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idMovementGlobal;

            sqlCommand.Parameters.Add(new SqlParameter("@ROBOT", SqlDbType.VarChar)).Value = robotType.ToString().ToUpper();
            sqlCommand.CommandType = CommandType.StoredProcedure;

            DataSet dataSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Local);
            // Expects two result sets: table 0 holds the document header and table 1 holds its
            // lines.
            if (dataSet != null)
            {
                if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    // If the header set has several rows, each one overwrites the same fields, so
                    // the last row wins.
                    foreach (var row in dataSet.Tables[0].Rows)
                    {
                        var dataRow = row as DataRow;
                        if (dataRow.IsNull("ID_MOVEMENT_GLOBAL") == false)
                        {
                            document.IdDocument = new Guid(dataRow["ID_MOVEMENT_GLOBAL"].ToString());
                        }
                        if (dataRow.IsNull("ID_MOVEMENT") == false)
                        {
                            document.Id = long.Parse(dataRow["ID_MOVEMENT"].ToString());
                        }
                        if (dataRow.IsNull("ID_INVOICE") == false)
                        {
                            // This is a direct unboxing cast, so the column must be a bigint. An
                            // int column throws InvalidCastException here.
                            document.idDocumentBase = (long)dataRow["ID_INVOICE"];
                        }
                    }
                }
                // Each row of the second table becomes one Lot in Orders, in the order the rows
                // arrive.
                if (dataSet.Tables.Count > 1 && dataSet.Tables[1].Rows.Count > 0)
                {
                    foreach (var row in dataSet.Tables[1].Rows)
                    {
                        var dataRow = row as DataRow;
                        var lot = new Lot();
                        if (dataRow.IsNull("BAR_CODE") == false)
                        {
                            lot.BarCode = dataRow["BAR_CODE"].ToString();
                        }
                        if (dataRow.IsNull("GOODS_NAME") == false)
                        {
                            lot.GoodsName = dataRow["GOODS_NAME"].ToString();
                        }
                        if (dataRow.IsNull("GOODS_CODE") == false)
                        {
                            lot.GoodsCode = dataRow["GOODS_CODE"].ToString();
                        }
                        if (dataRow.IsNull("QUANTITY") == false)
                        {
                            // Also an unboxing cast, so QUANTITY must come back as a decimal SQL
                            // type.
                            lot.Quantity = (decimal)dataRow["QUANTITY"];
                        }
                        if (dataRow.IsNull("ITEM_UNIT") == false)
                        {
                            lot.ItemUnit = dataRow["ITEM_UNIT"].ToString();
                        }
                        if (dataRow.IsNull("SERIES_NAME") == false)
                        {
                            lot.SeriesName = dataRow["SERIES_NAME"].ToString();
                        }
                        if (dataRow.IsNull("BEST_BEFORE") == false)
                        {
                            var date = DateTime.MinValue;
                            // A BEST_BEFORE that cannot be parsed leaves ExpireDate null, the same
                            // as a NULL column.
                            if (DateTime.TryParse(dataRow["BEST_BEFORE"].ToString(), out date))
                            {
                                lot.ExpireDate = date;
                            }
                        }
                        // Only the fields read above are filled. Store, movement, goods ids and
                        // the flags keep their defaults.
                        document.Orders.Add(lot);
                    }
                }
            }
            return document;
        }

        /// <summary>
        /// Проверка на возможность обработки документа роботом, в данный момент
        /// </summary>
        /// <param name="idMovementGlobal">Глобальный идентификатор</param>
        /// <returns></returns>
        public static bool AllowProcess(Guid idMovementGlobal, RobotType robotType)
        {
            // Permission is decided only by whether the first table has at least one row. The
            // row's contents are never read.
            var sqlCommand = new SqlCommand("USP_ROBOT_MOVEMENT_PROC_ALLOW");
            sqlCommand.Parameters.Add(new SqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idMovementGlobal;

            sqlCommand.Parameters.Add(new SqlParameter("@ROBOT", SqlDbType.VarChar)).Value = robotType.ToString().ToUpper();
            sqlCommand.CommandType = CommandType.StoredProcedure;

            DataSet dataSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Local);
            // One or more rows gives true. No rows or no DataSet gives false.
            if (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Получить ID_MOVEMENT по глобальному идентификатору документа
        /// </summary>
        /// <param name="idMovementGlobal"></param>
        /// <returns></returns>
        public static long GetIdMovementByGuid(Guid idMovementGlobal)
        {
            // A parameterised text query rather than a procedure. TOP 1 means only one id comes
            // back even if the GUID matched several rows.
            var sqlCommand = new SqlCommand("select top 1 ID_MOVEMENT FROM MOVEMENT WHERE ID_MOVEMENT_GLOBAL=@ID_MOVEMENT_GLOBAL");
            sqlCommand.Parameters.Add(new SqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idMovementGlobal;
            sqlCommand.CommandType = CommandType.Text;

            DataSet dataSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Local);
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                var row = dataSet.Tables[0].Rows[0];
                // Convert.ToInt64 accepts int, bigint or decimal column types, unlike the direct
                // casts in GetDocument.
                return Convert.ToInt64(row["ID_MOVEMENT"]);
            }
            // 0 means "not found". This falls in the Id <= 0 range that MovementPair and IdActBase
            // treat as IsNotFound.
            return (long)0;
        }

        /// <summary>
        /// Обновить штрих-код позиции документа
        /// </summary>
        /// <param name="idMovementItem">Идентификатор позиции документа</param>
        /// <param name="idBarcode">Идентификатор штрих-кода</param>
        /// <param name="kizGtin">GTIN КИЗ</param>
        /// <returns></returns>
        public static bool UpdateMovementBarcode(long idMovementItem, long idBarcode, string kizGtin)
        {
            var sqlCommand = new SqlCommand("USP_ROBOT_NEWICO_UPDATE_BARCODE");
            sqlCommand.Parameters.Add(new SqlParameter("@ID_MOVEMENT_ITEM", SqlDbType.BigInt)).Value = idMovementItem;
            sqlCommand.Parameters.Add(new SqlParameter("@ID_BAR_CODE", SqlDbType.BigInt)).Value = idBarcode;
            // @KIZ_GTIN is only sent when non-null. An empty string is still sent as a value.
            if (kizGtin!=null)
            {
                sqlCommand.Parameters.Add(new SqlParameter("@KIZ_GTIN", SqlDbType.VarChar)).Value = kizGtin;
            }
            sqlCommand.CommandType = CommandType.StoredProcedure;

            DataSet dataSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Local);
            // Success needs the first column of the first returned row to be positive. For
            // example, 1 gives true, while 0, a negative value or no rows give false.
            return (dataSet != null && dataSet.Tables.Count != 0 && dataSet.Tables[0].Rows.Count > 0 && MetaData.Core.Utils.GetLong(dataSet.Tables[0].Rows[0], 0) > 0);
        }
    }

    /// <summary>
    /// Информация о записи возврата, и заказ на возврат
    /// </summary>
    public struct ReturnInfo
    {
        /// <summary>
        /// ReturnInfo is a struct, so assigning it copies the value. The Barcodes list is a
        /// reference, though, so every copy shares the same list.
        /// </summary>
        public IList<string> Barcodes { get; set; }
        public string InternalBarcode { get; set; }
        public string Mnemocode { get; set; }
        public DateTime? BestBefore { get; set; }

        public decimal Quantity { get; set; }

        public string GoodsCode { get; set; }
    }

    /// <summary>
    /// Line item of a document, built by GetDocument from the second result set and exposed through
    /// the ILot interface.
    /// </summary>
    [Serializable]
    class Lot : ILot
    {
        [XmlProperty]
        public string InternalBarcode { get; set; }

        [XmlProperty]
        public long IdStore { get; set; }

        public int OrderNumber { get; set; }
        [XmlProperty]
        public string GoodsName { get; set; }
        [XmlProperty]
        public string BarCode { get; set; }
        [XmlProperty]
        public decimal Quantity { get; set; }
        [XmlProperty]
        public decimal MaxQuantity { get; set; }
        [XmlProperty]
        public string Adresses { get; set; }
        [XmlProperty]
        public DateTime? ExpireDate { get; set; }
        [XmlProperty]
        public bool UseExpireDate { get; set; }
        [XmlProperty]
        public bool UseRefrigerated { get; set; }
        [XmlProperty]
        public long IdMovement { get; set; }
        public string DocumentCode { get; set; }
        [XmlProperty]
        public bool UseBatchAccounting { get; set; }
        [XmlProperty]
        public long IdGoods { get; set; }
        [XmlProperty]
        public Guid IdLotGlobal { get; set; }
        [XmlProperty]
        public string ItemType { get; set; }
        [XmlProperty]
        public string ItemUnit { get; set; }
        [XmlProperty]
        public string GoodsCode { get; set; }
        public string SeriesName { get; set; }
        public string ItemName { get; set; }
        public string Country { get; set; }
        public bool IsKiz { get; set; }
        public decimal Counter { get; set; }
        public long IdBarcode { get; set; }
        public long IdDocumentItem { get; set; }
        public string GtinSgtin { get; set; }

        /// <summary>
        /// Displays the lot by goods name. The result is null when GOODS_NAME was NULL.
        /// </summary>
        public override string ToString()
        {
            return GoodsName;
        }

        public Lot()
        {

        }
    }
}
