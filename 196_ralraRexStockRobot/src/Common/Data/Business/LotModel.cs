/*
 * Looks up lot and goods data for the stock robot on the RetailShadow server through
 * MultiServerBL, and maps the first result row into Lot or ReturnInfo objects. Most methods build
 * a stored-procedure SqlCommand with named parameters, run it with RunSqlCommand, and read columns
 * only when the result has at least one table with at least one row. Otherwise the Lot lookups
 * return null and the ReturnInfo lookups return an empty instance. GetGuid runs an inline query
 * through Exec instead. The lookups keep no state between calls, so they can be called in any
 * order.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Newico.Messages;
using ralraRex.StockRobot.Utils;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.StockRobot.Common.Data.Business
{
    public class LotModel
    {
        public static event EventHandler SavedEvent;

        #region Поля

        private DataService_BL _bl;

        #endregion

        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр класса
        /// </summary>
        public LotModel()
        {
            _bl = new DataService_BL(ralraRex.Common.ConfigSystem.Configuration.ConnectionString);
        }

        #endregion

        /// <summary>
        /// Returns the ID_LOT_GLOBAL of the lot with the given ID_LOT. The nested loops return on
        /// the very first cell, so only row 0, column 0 is read. With no table or no row the result
        /// is Guid.Empty, and a DBNull cell makes the Guid cast throw InvalidCastException.
        /// </summary>
        public Guid GetGuid(int idLot)
        {
            // The id is formatted with the invariant culture, so the number text in the query does
            // not depend on the thread's culture.
            var dataSet = MultiServerBL.Exec("select ID_LOT_GLOBAL from LOT where ID_LOT = " +
                idLot.ToString(System.Globalization.CultureInfo.InvariantCulture));

            if (dataSet.Tables.Count > 0)
            {
                var table = dataSet.Tables[0];

                foreach (DataRow dataRow in table.Rows)
                {
                    foreach (var value in dataRow.ItemArray)
                    {
                        return (Guid)value;
                    }
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Returns a Lot for a barcode built from the first row of USP_ROBOT_GET_BY_BARCODE, or
        /// null when the procedure gives no table or no row. Text columns go through ToString, so a
        /// DBNull value becomes an empty string instead of throwing.
        /// </summary>
        public static ILot GetByBarcode(string barcode)
        {
            Lot lot = null;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_BY_BARCODE");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            // RunSqlCommand takes the command by ref and runs it on the RetailShadow server. The
            // null check below also covers a call that returns no data set at all.
            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                // Инициализация
                lot = new Lot();
                // Only row 0 is read, and any further rows from the procedure are ignored.
                lot.GoodsName = executeResultSet.Tables[0].Rows[0]["GOODS_NAME"].ToString();
                lot.ItemUnit = executeResultSet.Tables[0].Rows[0]["ITEM_UNIT"].ToString();
                lot.ItemType = executeResultSet.Tables[0].Rows[0]["ITEM_TYPE"].ToString();
                lot.InternalBarcode = executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"].ToString();
                // The barcode comes from the argument, not from the result row, and batch
                // accounting is switched on for every lot found by this overload.
                lot.BarCode = barcode;
                lot.UseBatchAccounting = true;
            }

            return lot;
        }

        /// <summary>
        /// Calls the same procedure with a KIZ value and the robot type's enum name. It maps a
        /// different set of columns from the first overload: country, item name and the barcode
        /// taken from the row itself.
        /// </summary>
        public static ILot GetByBarcode(string barcode, string kiz, RobotType robotType)
        {
            Lot lot = null;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_BY_BARCODE");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@KIZ", System.Data.SqlDbType.VarChar)).Value = kiz;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ROBOT", System.Data.SqlDbType.VarChar)).Value = robotType.ToString();
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                // Инициализация
                lot = new Lot();
                lot.Country = executeResultSet.Tables[0].Rows[0]["COUNTRY_CODE"].ToString();
                lot.BarCode = executeResultSet.Tables[0].Rows[0]["BAR_CODE"].ToString();
                lot.ItemName = executeResultSet.Tables[0].Rows[0]["ITEM_NAME"].ToString();
                lot.ItemType = executeResultSet.Tables[0].Rows[0]["ITEM_TYPE"].ToString();
                lot.ItemUnit = executeResultSet.Tables[0].Rows[0]["ITEM_UNIT"].ToString();
                var sBestBefore = executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"].ToString();
                var bestBefore = DateTime.MinValue;
                // BEST_BEFORE is parsed from its string form using the current culture. A DBNull
                // prints as an empty string, the parse fails, and ExpireDate keeps the Lot
                // default.
                if (DateTime.TryParse(sBestBefore, out bestBefore))
                {
                    lot.ExpireDate = bestBefore;
                }
            }

            return lot;
        }

        /// <summary>
        /// Finds a lot by barcode within a delivery document. It fills store, movement, goods and
        /// lot-global ids from the first row and returns null when no row comes back.
        /// </summary>
        public ILot GetByBarcodeAndDelivery(string deliveryNumber, string barcode, RobotType robotType)
        {
            Lot lot = null;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_BY_BARCODE_AND_DELIVERY");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@DELIVERY_NUMBER", System.Data.SqlDbType.VarChar)).Value = deliveryNumber;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ROBOT_TYPE", System.Data.SqlDbType.VarChar)).Value = robotType;

            sqlCommand.CommandType = CommandType.StoredProcedure;

            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                // Инициализация
                lot = new Lot();
                lot.InternalBarcode = executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"].ToString();
                // These numeric columns are converted through their string text, so a DBNull value
                // (an empty string) makes Convert throw FormatException. The same holds for
                // QUANTITY and ID_MOVEMENT below.
                lot.IdStore = Convert.ToInt32(executeResultSet.Tables[0].Rows[0]["ID_STORE_TO"].ToString());
                lot.GoodsName = executeResultSet.Tables[0].Rows[0]["NAME"].ToString();
                lot.BarCode = executeResultSet.Tables[0].Rows[0]["CODE"].ToString();
                lot.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"].ToString());
                lot.IdMovement = Convert.ToInt64(executeResultSet.Tables[0].Rows[0]["ID_MOVEMENT"].ToString());
                lot.DocumentCode = executeResultSet.Tables[0].Rows[0]["MNEMOCODE"].ToString();
                lot.UseBatchAccounting = true;
                lot.UseExpireDate = true;
                // ID_GOODS is converted directly and ID_LOT_GLOBAL is unboxed as a Guid, so both
                // columns must be non-null in the result.
                lot.IdGoods = Convert.ToInt64(executeResultSet.Tables[0].Rows[0]["ID_GOODS"]);
                lot.IdLotGlobal = (Guid)executeResultSet.Tables[0].Rows[0]["ID_LOT_GLOBAL"];
                // A NULL BEST_BEFORE maps to a null ExpireDate. Any other value is unboxed, which
                // needs the column to come back as a date type.
                if (executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"] is DBNull)
                {
                    lot.ExpireDate = null;
                }
                else
                {
                    lot.ExpireDate = (DateTime)executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"];
                }
            }

            return lot;
        }

        public ILot GetByBarcodeAndDelivery(string deliveryNumber, string barcode, string kiz, RobotType robotType)
        {
            Lot lot = null;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_BY_BARCODE_AND_DELIVERY");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@DELIVERY_NUMBER", System.Data.SqlDbType.VarChar)).Value = deliveryNumber;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ROBOT_TYPE", System.Data.SqlDbType.VarChar)).Value = robotType;
            sqlCommand.Parameters.Add(
                new SqlParameter("@KIZ", System.Data.SqlDbType.VarChar)).Value = kiz;

            sqlCommand.CommandType = CommandType.StoredProcedure;

            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                // Инициализация
                lot = new Lot();
                lot.InternalBarcode = executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"].ToString();
                lot.IdStore = Convert.ToInt32(executeResultSet.Tables[0].Rows[0]["ID_STORE_TO"].ToString());
                lot.GoodsName = executeResultSet.Tables[0].Rows[0]["NAME"].ToString();
                lot.BarCode = executeResultSet.Tables[0].Rows[0]["CODE"].ToString();
                lot.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"].ToString());
                lot.IdMovement = Convert.ToInt64(executeResultSet.Tables[0].Rows[0]["ID_MOVEMENT"].ToString());
                lot.DocumentCode = executeResultSet.Tables[0].Rows[0]["MNEMOCODE"].ToString();
                lot.UseBatchAccounting = true;
                lot.UseExpireDate = true;
                lot.IdGoods = Convert.ToInt64(executeResultSet.Tables[0].Rows[0]["ID_GOODS"]);
                lot.IdLotGlobal = (Guid)executeResultSet.Tables[0].Rows[0]["ID_LOT_GLOBAL"];
                if (executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"] is DBNull)
                {
                    lot.ExpireDate = null;
                }
                else
                {
                    lot.ExpireDate = (DateTime)executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"];
                }
            }

            return lot;
        }

        /// <summary>
        /// Looks up the lot returned on an act document for a barcode. It always returns a
        /// ReturnInfo, whose fields stay at their defaults when no row is found. A null
        /// documentName throws on Trim.
        /// </summary>
        public ReturnInfo GetActReturnInfo(string documentName, string barcode)
        {
            // Удаление ведущей буквы и ведущих нулей.
            var mnemocode = documentName.Trim();

            // The emptiness check comes first because char.IsLetter on index 0 would throw on an
            // empty string. Example: " A000123 " trims to "A000123", loses the letter to give
            // "000123", then loses the zeros to give "123".
            if (!string.IsNullOrEmpty(mnemocode) && char.IsLetter(mnemocode, 0))
            {
                mnemocode = mnemocode.Substring(1);
            }

            // A number made only of zeros, such as "A000", ends up as an empty string here.
            mnemocode = mnemocode.TrimStart(new char[] { '0' });

            var returnInfo = new ReturnInfo();

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_ACT_RETURN_LOT_INFO");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@MNEMOCODE", System.Data.SqlDbType.VarChar)).Value = mnemocode;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                // Convert.ToString maps DBNull to an empty string, but Convert.ToDecimal throws
                // InvalidCastException on a NULL QUANTITY.
                returnInfo.InternalBarcode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"]);
                returnInfo.Mnemocode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["MNEMOCODE"]);
                // DBNull prints as an empty string, and this test uses that to choose null. Any
                // other value is unboxed as a DateTime.
                returnInfo.BestBefore = executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"].ToString() == "" ?
                        null :
                        (DateTime?)executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"];
                returnInfo.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"]);
                returnInfo.GoodsCode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["GOODS_CODE"]);
            }

            return returnInfo;
        }

        /// <summary>
        /// Runs the same normalising and mapping steps as GetActReturnInfo, but against the
        /// cheque-return procedure.
        /// </summary>
        public ReturnInfo GetChequeReturnInfo(string documentName, string barcode)
        {
            // Удаление ведущей буквы и ведущих нулей.
            var mnemocode = documentName.Trim();

            if (!string.IsNullOrEmpty(mnemocode) && char.IsLetter(mnemocode, 0))
            {
                mnemocode = mnemocode.Substring(1);
            }

            mnemocode = mnemocode.TrimStart(new char[] { '0' });

            var returnInfo = new ReturnInfo();

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_CHEQUE_RETURN_LOT_INFO");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@MNEMOCODE", System.Data.SqlDbType.VarChar)).Value = mnemocode;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                returnInfo.InternalBarcode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"]);
                returnInfo.Mnemocode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["MNEMOCODE"]);
                returnInfo.BestBefore = executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"].ToString() == "" ?
                        null :
                        (DateTime?)executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"];
                returnInfo.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"]);
                returnInfo.GoodsCode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["GOODS_CODE"]);
            }

            return returnInfo;
        }

        /// <summary>
        /// Reads pick-order data for a barcode. Unlike the return lookups, it also fills the
        /// Barcodes list and leaves GoodsCode unset.
        /// </summary>
        public ReturnInfo GetRobotPickOrderInfo(string barcode)
        {
            var returnInfo = new ReturnInfo();

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_PICK_ORDER_INFO");
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barcode;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                var barcodesString = Convert.ToString(executeResultSet.Tables[0].Rows[0]["BARCODES"]);
                if (!string.IsNullOrEmpty(barcodesString))
                {
                    // BARCODES holds comma-separated codes: "111,222" becomes ["111", "222"] and
                    // "111" becomes ["111"]. The parts are not trimmed, so "111, 222" keeps the
                    // leading space in " 222". An empty or NULL column leaves Barcodes at its
                    // default.
                    returnInfo.Barcodes = barcodesString.Contains(",")
                     ? new List<string>(barcodesString.Split(new[] { ',' }))
                     : new List<string>() { barcodesString };
                }
                returnInfo.InternalBarcode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["INTERNAL_BARCODE"]);
                returnInfo.Mnemocode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["MNEMOCODE"]);
                returnInfo.BestBefore = executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"].ToString() == "" ?
                        null :
                        (DateTime?)executeResultSet.Tables[0].Rows[0]["BEST_BEFORE"];
                returnInfo.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"]);
            }

            return returnInfo;
        }

        /// <summary>
        /// Reads pick-order data by goods code for a dispenser robot and fills only GoodsCode and
        /// Quantity. With no row, the returned ReturnInfo is empty.
        /// </summary>
        public ReturnInfo GetDispenserRobotPickOrderInfo(string goodsCode)
        {
            var returnInfo = new ReturnInfo();


            // Создаем объект
            var sqlCommand = new SqlCommand("USP_DISPENSER_ROBOT_PICK_ORDER_INFO");
            sqlCommand.Parameters.Add(
                new SqlParameter("@GOODS_CODE", System.Data.SqlDbType.VarChar)).Value = goodsCode;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                returnInfo.GoodsCode = Convert.ToString(executeResultSet.Tables[0].Rows[0]["GOODS_CODE"]);
                returnInfo.Quantity = Convert.ToDecimal(executeResultSet.Tables[0].Rows[0]["QUANTITY"]);
            }

            return returnInfo;
        }

        /// <summary>
        /// Метод GetProductInfo
        /// </summary>
        /// <param name="idMovementGlobal">Идентификатор, на основании которого будет выполнена выборка ILot</param>
        /// <returns>ILot</returns>
        public static ILot GetProductInfo(Guid idMovementGlobal, string barCode, string kiz, RobotType robotType)
        {
            // Each row replaces lot with a fresh Lot, so the returned object holds only the last
            // row's values. Null comes back when no row is found.
            Lot lot = null;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_PRODUCT_INFO");
            sqlCommand.Parameters.Add(
                new SqlParameter("@ID_MOVEMENT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = idMovementGlobal;
            sqlCommand.Parameters.Add(
                new SqlParameter("@BARCODE", System.Data.SqlDbType.VarChar)).Value = barCode;
            sqlCommand.Parameters.Add(
                new SqlParameter("@KIZ", System.Data.SqlDbType.VarChar)).Value = kiz;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ROBOT", System.Data.SqlDbType.VarChar)).Value = robotType.ToString().ToUpper();
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                DateTime bestBefore;
                foreach (DataRow row in executeResultSet.Tables[0].Rows)
                {
                    lot = new Lot();
                    // Each column is copied only when it is non-null, so a NULL leaves the Lot
                    // property at its default instead of storing an empty string.
                    if (!row.IsNull("COUNTRY_CODE"))
                    {
                        lot.Country = row["COUNTRY_CODE"].ToString();
                    }
                    if (!row.IsNull("BAR_CODE"))
                    {
                        lot.BarCode = row["BAR_CODE"].ToString();
                    }
                    if (!row.IsNull("ITEM_NAME"))
                    {
                        lot.ItemName = row["ITEM_NAME"].ToString();
                    }
                    if (!row.IsNull("ITEM_TYPE"))
                    {
                        lot.ItemType = row["ITEM_TYPE"].ToString();
                    }
                    if (!row.IsNull("ITEM_UNIT"))
                    {
                        lot.ItemUnit = row["ITEM_UNIT"].ToString();
                    }
                    if (!row.IsNull("SERIES_NAME"))
                    {
                        lot.SeriesName = row["SERIES_NAME"].ToString();
                    }
                    if (!row.IsNull("BEST_BEFORE"))
                    {
                        bestBefore = DateTime.MinValue;
                        // BEST_BEFORE is parsed from text using the current culture, and a value
                        // that does not parse leaves ExpireDate unset.
                        if (DateTime.TryParse(row["BEST_BEFORE"].ToString(), out bestBefore))
                        {
                            lot.ExpireDate = bestBefore;
                        }
                    }
                    if (!row.IsNull("QUANTITY"))
                    {
                        // QUANTITY is unboxed directly, so the column must come back as decimal;
                        // any other numeric type makes the cast throw InvalidCastException.
                        lot.Quantity = (decimal)row["QUANTITY"];
                    }
                    if (!row.IsNull("INTERNAL_BARCODE"))
                    {
                        lot.InternalBarcode = row["INTERNAL_BARCODE"].ToString();
                    }
                    if (!row.IsNull("ID_BAR_CODE"))
                    {
                        lot.IdBarcode = ralraRex.MetaData.Core.Utils.GetLong(row["ID_BAR_CODE"]);
                    }
                    if (!row.IsNull("ID_DOCUMENT_ITEM"))
                    {
                        lot.IdDocumentItem = ralraRex.MetaData.Core.Utils.GetLong(row["ID_DOCUMENT_ITEM"]);
                    }
                    if (!row.IsNull("IS_KIZ"))
                    {
                        lot.IsKiz = ralraRex.MetaData.Core.Utils.GetBool(row["IS_KIZ"]);
                    }
                }
            }

            return lot;
        }

        /// <summary>
        /// Метод получения сопоставления ID_LOT к ID_LOT_GLOBAL для партий в Ордер
        /// </summary>
        /// <param name="lots">Список партий ордера</param>
        /// <returns>Словарь: Ключ - ID_LOT, Значение - ID_LOT_GLOBAL</returns>
        public static Dictionary<Guid, Guid> GetLotsByOrder(AMessage aMessage, IList<ILot> lots, Guid idDocument)
        {
            // Filled from the result rows. When the procedure yields no rows, an empty dictionary
            // is returned, never null.
            var lotIdDict = new Dictionary<Guid, Guid>();

            // The message is sent as serialized XML text. The lots are serialized under an ORDER
            // root, and only its InnerXml, the child content without the root element, is passed
            // on.
            var xml = NewicoSerialization.Serialize(aMessage, true);
            var sOrder = ObjectXmlSerializer.ToXml(lots, "ORDER").InnerXml;

            // Создаем объект
            var sqlCommand = new SqlCommand("USP_ROBOT_GET_LOTS_BY_ORDER");
            sqlCommand.Parameters.Add(
                new SqlParameter("@XML", System.Data.SqlDbType.VarChar)).Value = xml;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ORDERS", System.Data.SqlDbType.VarChar)).Value = sOrder;
            sqlCommand.Parameters.Add(
                new SqlParameter("@ID_DOCUMENT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = idDocument;
            sqlCommand.CommandType = CommandType.StoredProcedure;

            var executeResultSet = MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.RetailShadow);

            // Анализируем результаты
            if (executeResultSet != null
                && executeResultSet.Tables.Count > 0
                && executeResultSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in executeResultSet.Tables[0].Rows)
                {
                    // The key for each row is chosen in this order: ID_LOT_GLOBAL_FIND when
                    // present, then ID_LOT_GLOBAL, and a freshly generated GUID when both are
                    // NULL.
                    var idLot = Guid.NewGuid();
                    var idLotGlobal = Guid.NewGuid();
                    if (!row.IsNull("ID_LOT_GLOBAL"))
                    {
                        idLot = new Guid(row["ID_LOT_GLOBAL"].ToString());
                    }
                    if (!row.IsNull("ID_LOT_GLOBAL_FIND"))
                    {
                        idLot = new Guid(row["ID_LOT_GLOBAL_FIND"].ToString());
                    }

                    // When several rows produce the same key, only the first is kept, so Add never
                    // throws on duplicates.
                    if (!lotIdDict.ContainsKey(idLot))
                    {
                        lotIdDict.Add(idLot, idLotGlobal);
                    }
                }
            }

            return lotIdDict;
        }
    }
}
