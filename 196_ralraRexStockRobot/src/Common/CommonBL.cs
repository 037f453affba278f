/*
 * Shared database helpers for the robot components. They find open documents, movements, cheque
 * returns and claim returns, and write the robot input session and counter rows through stored
 * procedures or SQL text run on the Stock server via MultiServerBL. The session helpers pass each
 * open movement through verify, process, then a session update. The lookup helpers turn a trimmed
 * delivery number, minus its leading letter, into a document id, with -1, 0, Guid.Empty or a
 * MovementPair subtype when nothing is found. CheckPickedAll compares picked lots with ordered
 * lots, using a different matching key for each RobotType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.CommonEx.Series.New.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common
{
    /// <summary>
    /// Содержит методы, общие для вычисляющего робота, Консис робота и Диспенсера
    /// </summary>
    public class CommonBL
    {
        /// <summary>
        /// Открывает сессии для всех робототизированных документов
        /// </summary>
        public static void PrepareInputSessionForMovement()
        {
            // The open list is keyed by the numeric movement id, and the value is the global Guid
            // that MovementProcess needs to clear the reserve.
            var list = GetOpenMovementList();
            if (list.Count != 0)
            {
                // For each movement the order is verify, then process, then the session update.
                // Processing runs after verification, and the session row is written last. If any
                // call throws, the loop stops, and later movements in the list are not touched in
                // this pass.
                foreach (var item in list)
                {
                    RobotVerifyMovementDocument(item.Key);
                    MovementProcess(item);
                    // The single-argument overload passes startSession as null, which takes the
                    // else branch in the full overload, so the row gets @DATE_END, not
                    // @DATE_BEGIN.
                    RobotUpdateInputSession(item.Key);
                }
            }
        }

        /// <summary>
        /// Открывает сессии для разрешенных документов
        /// </summary>
        /// <param name="verifyMovementDocument">Если TRUE, то разрешает и проводит документ</param>
        public static void PrepareInputSessionForMovement(bool verifyMovementDocument, Guid idMovementGlobal)
        {
            var list = GetOpenMovementList();
            if (list.Count != 0)
            {
                // Matches on the Guid value, not the key. If no open movement has this global id,
                // nothing is done.
                var pairs = list.Where(pair => pair.Value == idMovementGlobal);
                if (pairs.Any())
                {
                    var pair = pairs.First();
                    // When verifyMovementDocument is false, the movement is processed and its
                    // session updated without the verify procedure.
                    if (verifyMovementDocument)
                        RobotVerifyMovementDocument(pair.Key);
                    MovementProcess(pair);
                    RobotUpdateInputSession(pair.Key);
                }
            }
        }

        /// <summary>
        /// Открывает сессии для возвратов претензий
        /// </summary>
        public static void PrepareInputSessionForActReturn()
        {
            var list = GetOpenActReturnList();
            if (list.Count != 0)
            {
                foreach (var item in list)
                {
                    // startSession is false, so this writes @DATE_END for the claim-return
                    // session. The other two ids are passed as null.
                    RobotUpdateInputSession(null, null, item.Key, false);
                }
            }
        }

        /// <summary>
        /// Открывает сессии для возвратов чеков
        /// </summary>
        public static void PrepareInputSessionForChequeReturn()
        {
            var list = GetOpenChequeReturnList();
            if (list.Count != 0)
            {
                foreach (var item in list)
                {
                    // The list holds cheque-return ids, which go in the second position.
                    // startSession false leads to @DATE_END.
                    RobotUpdateInputSession(null, item, null, false);
                }
            }
        }

        /// <summary>
        /// Получает список документов для робота
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, Guid> GetOpenMovementList()
        {
            // Built from the rows of USP_ROBOT_GET_OPEN_MOVEMENT_LIST. If the procedure returns
            // the same ID_MOVEMENT twice, Dictionary.Add throws ArgumentException. If no table or
            // no rows come back, an empty dictionary is returned.
            var returnList = new Dictionary<long, Guid>();
            var cmd = new SqlCommand("USP_ROBOT_GET_OPEN_MOVEMENT_LIST");
            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // ID_MOVEMENT goes through Convert.ToInt64, so any numeric type is accepted.
                    // ID_MOVEMENT_GLOBAL is unboxed directly, so a DBNull or non-Guid value throws
                    // InvalidCastException.
                    returnList.Add(Convert.ToInt64(row["ID_MOVEMENT"]), (Guid)row["ID_MOVEMENT_GLOBAL"]);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Делает распоряжение ожидающим проводки
        /// </summary>
        /// <param name="move">ИД распоряжения</param>
        public static void RobotVerifyMovementDocument(long move)
        {
            var cmd = new SqlCommand("USP_ROBOT_VERIFY_MOVEMENT_DOCUMENT");
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = move;
            // The same fixed Guid is passed here as @ID_USER and in MovementProcess as
            // @ID_MODIFIER.
            cmd.Parameters.Add(new SqlParameter("@ID_USER", SqlDbType.UniqueIdentifier)).Value = new Guid("82380829-C817-486F-801D-7373F2D688E2");
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Проводит распоряжение
        /// </summary>
        /// <param name="movementPair">Распоряжение</param>
        public static void MovementProcess(KeyValuePair<long, Guid> movementPair)
        {
            var cmd = new SqlCommand("USP_MOVEMENT_PROCESS");
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = movementPair.Key;
            cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = new Guid("82380829-C817-486F-801D-7373F2D688E2");
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            // After the stored procedure runs, the reserve held under the movement's global id is
            // cleared. It is not cleared if the procedure call throws.
            new DocumentReserve().ClearCurrentReserve(movementPair.Value);
        }

        /// <summary>
        /// Записывает информацию о сессии для робота
        /// </summary>
        /// <param name="move">ИД распоряжения</param>
        public static void RobotUpdateInputSession(long move)
        {
            // Only the movement id is set. The cheque-return and claim-return ids go as null, and
            // null startSession makes this write @DATE_END.
            RobotUpdateInputSession(move, null, null, null);
        }

        /// <summary>
        /// Записывает информацию о сессии для робота
        /// </summary>
        /// <param name="move">ИД распоряжения</param>
        /// <param name="idChequeReturn">Возврат чеков</param>
        /// <param name="idActReturn">Возврат претензий</param>
        /// <param name="startSession">TRUE - открывать, иначе - закрывать</param>
        public static void RobotUpdateInputSession(long? move, long? idChequeReturn, long? idActReturn, bool? startSession)
        {
            var cmd = new SqlCommand("USP_ROBOT_UPDATE_INPUT_SESSION");
            // The nullable ids are assigned straight to Value. Exactly one of @DATE_BEGIN or
            // @DATE_END is added, chosen below.
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = move;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idChequeReturn;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            // Only an explicit true opens a session. Both null and false fall through to
            // @DATE_END. So RobotUpdateInputSession(5, null, null, null) and (5, null, null,
            // false) both send @DATE_END = now.
            if (startSession.HasValue && startSession.Value)
            {
                cmd.Parameters.Add(new SqlParameter("@DATE_BEGIN", SqlDbType.DateTime)).Value = DateTime.Now;
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@DATE_END", SqlDbType.DateTime)).Value = DateTime.Now;
            }
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Получает список возвратов-претензий для робота
        /// </summary>
        /// <returns></returns>
        public static Dictionary<long, Guid> GetOpenActReturnList()
        {
            // The same shape as GetOpenMovementList, but the columns are read by position. Column
            // 0 must hold an Int64 exactly, because (long) is an unboxing cast. Duplicate keys
            // throw on Add.
            var returnList = new Dictionary<long, Guid>();
            var cmd = new SqlCommand("USP_ROBOT_GET_OPEN_ACT_RETURN_LIST");
            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    returnList.Add((long)row[0], (Guid)row[1]);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Получает распоряжение по серийному номеру документа
        /// </summary>
        /// <param name="deliveryNumber">Серийный номер документа</param>
        /// <returns></returns>
        public static MovementPair GetIdMovementByDeliveryNumber(string deliveryNumber)
        {
            // Trim throws NullReferenceException on a null deliveryNumber.
            var mnemocode = deliveryNumber.Trim();

            // Only one leading letter is removed, and zeros are kept, unlike the cheque lookup.
            // For example, " A00123 " becomes "A00123" after Trim, then "00123".
            if (!string.IsNullOrEmpty(mnemocode) && char.IsLetter(mnemocode, 0))
            {
                mnemocode = mnemocode.Substring(1);
            }

            var cmd = new SqlCommand("USP_ROBOT_GET_ID_MOVEMENT_BY_DELIVERY_NUMBER");

            cmd.Parameters.Add(new SqlParameter("@MNEMOCODE", SqlDbType.VarChar)).Value = mnemocode;
            cmd.CommandType = CommandType.StoredProcedure;
            // The query runs outside the try block, so an exception from RunSqlCommand reaches the
            // caller instead of turning into MovementPairNotFound.
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            try
            {
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // More than one matching movement makes the result ambiguous, so the dedicated
                    // subtype is returned before any row is read.
                    if (ds.Tables[0].Rows.Count > 1)
                        return new MovementPairMultipleFound();
                    var row = ds.Tables[0].Rows[0];

                    long movementId = Convert.ToInt64(row["ID_MOVEMENT"]);
                    // A NULL global id is turned into Guid.Empty instead of failing the cast.
                    var idGlobal = row["ID_MOVEMENT_GLOBAL"] is DBNull
                        ? Guid.Empty
                        : (Guid)row["ID_MOVEMENT_GLOBAL"];

                    // The destination store ID_STORE_TO is checked against the robot settings. A
                    // null result from IsRobot means the store has no robot, and then the movement
                    // is rejected even though it was found.
                    if (new Client.StockRobotSetting.StockRobotSettingBL().IsRobot(Convert.ToInt64(row["ID_STORE_TO"])) == null)
                    {
                        return new MovementPairStoreIsNotRobot();
                    }
                    return new MovementPair(movementId, idGlobal);
                }
                else
                {
                    return new MovementPairNotFound();
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Ошибка при попытке GetIdMovementByDeliveryNumber", ex);
                return new MovementPairNotFound();
            }
        }

        /// <summary>
        /// Получает чек по серийному номеру документа
        /// </summary>
        /// <param name="deliveryNumber">Серийный номер документа</param>
        /// <returns></returns>
        public static long GetIdChequeByDeliveryNumber(string deliveryNumber)
        {
            // -1 is the not-found result. It is also returned for a number with the wrong prefix,
            // for several matches, and for any exception while reading.
            long chequeId = -1;
            string correctDeliveryNumber = deliveryNumber.Trim();
            // Only numbers that start with "Ч" or "S" are looked up. An empty string after
            // trimming fails both checks and returns -1 here.
            if (!correctDeliveryNumber.StartsWith("Ч") && !correctDeliveryNumber.StartsWith("S"))
                return -1;
            // The first character here is always "Ч" or "S", both letters, so this strips it along
            // with any leading zeros. For example, "Ч000123" becomes "123".
            if (!string.IsNullOrEmpty(correctDeliveryNumber) && char.IsLetter(correctDeliveryNumber, 0))
            {
                correctDeliveryNumber = correctDeliveryNumber.Substring(1).TrimStart('0');
            }

            var cmd = new SqlCommand("USP_ROBOT_GET_ID_CHEQUE_BY_DELIVERY_NUMBER");

            cmd.Parameters.Add(new SqlParameter("@MNEMOCODE", SqlDbType.VarChar)).Value = correctDeliveryNumber;
            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);

            try
            {
                // chequeId is taken from the first row. The row-count check that follows still
                // returns -1 when there are several rows, even though chequeId was already set.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    chequeId = Convert.ToInt64(ds.Tables[0].Rows[0]["ID_CHEQUE"]);
                }

                // If the data set has no tables, Tables[0] throws here. The empty catch swallows
                // it, and the method returns whatever chequeId held, which is -1.
                if (ds.Tables[0].Rows.Count > 1)
                {
                    return -1;
                }
            }
            catch
            {
            }
            return chequeId;
        }

        /// <summary>
        /// Получает возврат-претензию по серийному номеру документа
        /// </summary>
        /// <param name="deliveryNumber">Серийный номер документа</param>
        /// <returns></returns>
        public static long GetIdActReturnByDeliveryNumber(string deliveryNumber)
        {
            // Same pattern as the cheque lookup, with prefixes "Д" or "D". Leading zeros are not
            // stripped, so "Д000045" is looked up as "000045".
            long actId = -1;
            string correctDeliveryNumber = deliveryNumber.Trim();
            if (!correctDeliveryNumber.StartsWith("Д") && !correctDeliveryNumber.StartsWith("D"))
                return -1;
            if (!string.IsNullOrEmpty(correctDeliveryNumber) && char.IsLetter(correctDeliveryNumber, 0))
            {
                correctDeliveryNumber = correctDeliveryNumber.Substring(1);
            }

            var cmd = new SqlCommand("USP_ROBOT_GET_ID_ACT_RETURN_BY_DELIVERY_NUMBER");

            cmd.Parameters.Add(new SqlParameter("@MNEMOCODE", SqlDbType.VarChar)).Value = correctDeliveryNumber;
            cmd.CommandType = CommandType.StoredProcedure;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);

            try
            {
                // Rows[0] is read without a row count check. With zero rows the read throws, the
                // empty catch swallows it, and -1 is returned.
                if (ds.Tables.Count > 0)
                {
                    actId = Convert.ToInt64(ds.Tables[0].Rows[0]["ID_ACT_RETURN_TO_BUYER"]);
                }

                // Several matches give -1, even though actId was already set from the first row.
                if (ds.Tables[0].Rows.Count > 1)
                {
                    return -1;
                }
            }
            catch
            {
            }
            return actId;
        }

        /// <summary>
        /// Удаляет из сборочного листа заказ, сформированный для возвратного документа
        /// </summary>
        /// <param name="externalIdCode">Внешний код</param>
        /// <param name="batchNumber">Серийный номер</param>
        /// <param name="idCheque">ИД чека</param>
        /// <param name="idActReturn">ИД претензии</param>
        public static void DeletePickOrder(string externalIdCode, string batchNumber, long? idCheque, long? idActReturn)
        {
            // Removes the pick orders that were made for a returned item. The barcode and the
            // batch number (sent as @MNEMOCODE) identify the item, and the cheque and claim ids
            // say which return document it belongs to. A null id goes to the procedure as is.
            var cmd = new SqlCommand("USP_ROBOT_DEL_RETURN_PICK_ORDERS");
            cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = externalIdCode;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE", SqlDbType.BigInt)).Value = idCheque;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.Parameters.Add(new SqlParameter("@MNEMOCODE", SqlDbType.VarChar)).Value = batchNumber;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Возвращает кол-во из робототизированного документа, которое нужно собрать роботу в сбороч. лист
        /// </summary>
        /// <param name="deliveryNumber">Серийный номер документа</param>
        /// <param name="externalId">Внешний код</param>
        /// <param name="movementPair">ИД распоряжения</param>
        /// <param name="idActReturn">ИД претензии</param>
        /// <param name="idCheque">ИД чека</param>
        /// <returns></returns>
        public static decimal GetInputLotsCount(string deliveryNumber, string externalId, KeyValuePair<long, Guid> movementPair, long idActReturn = -1, long idCheque = -1)
        {
            // The robot asks how much of one item it still has to put into the pick list for a
            // document. The movement id comes from the pair's key, and the return ids keep their
            // default of -1 when the caller leaves them out.
            var cmd = new SqlCommand("USP_ROBOT_GET_INPUT_LOTS_COUNT");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@DELIVERY_NUMBER", SqlDbType.VarChar)).Value = deliveryNumber;
            cmd.Parameters.Add(new SqlParameter("@INTERNAL_BARCODE", SqlDbType.VarChar)).Value = externalId;
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = movementPair.Key;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            // Only the first row's QUANTITY is used. With no table or no rows the result is 0, so
            // a caller cannot tell "nothing to pick" from "not found".
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToDecimal(ds.Tables[0].Rows[0]["QUANTITY"]);
            }
            return 0;
        }

        /// <summary>
        /// Sends the whole distribution matrix as one XML text parameter to the save procedure and
        /// returns the procedure's result sets.
        /// </summary>
        public static DataSet DistrMatrixConsisSave(string xml)
        {
            // Both null and empty input are rejected before any database call.
            if (string.IsNullOrEmpty(xml))
                throw new ArgumentNullException("Не передаются данные в DistrMatrixConsisSave");
            return CustomDataService.ExecStoredProc("USP_GOODS_DISTRIBUTION_MATRIX_CONSIS_SAVE",
                                                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText,
                                                                                         xml)).AsDataSet();
        }

        /// <summary>
        /// Appends a plain text dump of a data set to a file in the temp directory, for example to
        /// log the result of DistrMatrixConsisSave.
        /// </summary>
        public static void WriteDataSetLog(DataSet ds, string fileName)
        {
            // Nothing is written for a null data set or one with no tables, not even the closing
            // timestamp line.
            if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
                return;
            string fileNameLog = Path.Combine(MetaData.Core.Utils.TempDir(), fileName);
            // The second argument, true, opens the file for appending, so repeated calls with the
            // same fileName add to one file. Encoding.Default is the system ANSI code page on .NET
            // Framework.
            using (StreamWriter sw = new StreamWriter(fileNameLog, true, Encoding.Default))
            {
                foreach (DataTable dt in ds.Tables)
                {
                    // A dashed line marks the start of each table. Each row is written as its
                    // column values joined by single spaces, with a trailing space.
                    sw.WriteLine(@"--------------------------------------------------------------");
                    foreach (DataRow drow in dt.Rows)
                    {
                        var row = String.Empty;
                        foreach (DataColumn col in dt.Columns)
                        {
                            row += drow[col] + " ";
                        }
                        sw.WriteLine(row);
                    }
                }
                // A single timestamp line closes the whole dump, not each table.
                sw.WriteLine(@"Загрузка закончена в {0}", DateTime.Now);
                sw.Close();
            }
        }

        /// <summary>
        /// Builds the list of matrix articles for one store. Each row gives one article, and its
        /// packed barcode and address strings are split into lists.
        /// </summary>
        public static IList<DistributionMatrixArticle> GetDistributionMatrixArticles(int storeId)
        {
            var result = new List<DistributionMatrixArticle>();
            var cmd = new SqlCommand("USP_ROBOT_GET_MATRIX_DISTRIBUTION");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = storeId;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
            // A data set with tables but no rows gives an empty list, and so does a null data set.
            if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var distributionMatrixArticle =
                        new DistributionMatrixArticle
                            {
                                IdGoodsGlobal = new Guid(row["ID_GOODS_GLOBAL"].ToString()),
                                IdStoreGlobal = new Guid(row["ID_STORE_GLOBAL"].ToString()),
                                GoodsCode = row["GOODS_CODE"].ToString()
                            };
                    var barcodes = row["BARCODES"].ToString();
                    var storeAddresses = row["STORE_ADDRESS"].ToString();
                    // Barcodes are separated by commas and addresses by semicolons. For example,
                    // "4601,4602" gives two barcodes, and "A1;B2;C3" gives three addresses. An
                    // empty column leaves the property unassigned.
                    if (!string.IsNullOrEmpty(barcodes))
                    {
                        if (barcodes.Contains(","))
                            distributionMatrixArticle.Barcodes = new List<string>(barcodes.Split(','));
                        else
                            distributionMatrixArticle.Barcodes = new List<string> { barcodes };
                    }
                    if (!string.IsNullOrEmpty(storeAddresses))
                    {
                        if (storeAddresses.Contains(";"))
                            distributionMatrixArticle.StoreAddresses =
                                new List<string>(storeAddresses.Split(';'));
                        else
                            distributionMatrixArticle.StoreAddresses = new List<string> { storeAddresses };
                    }
                    result.Add(distributionMatrixArticle);
                }
            }

            return result;
        }

        /// <summary>
        /// Records a scanned quantity against a document's robot input counter. For return
        /// documents it first removes the matching return pick order.
        /// </summary>
        public static void RobotUpdateCounter(long idMovement,
                                              long idCheque,
                                              long idActReturn,
                                              string deliveryNumber,
                                              string batchNumber,
                                              string barcode,
                                              decimal quantity)
        {
            // The lookup methods use -1 for "no document". This turns it into null for
            // DeletePickOrder only. The counter procedure below still receives the raw values,
            // including -1.
            var cheque = idCheque == -1 ? (long?)null : idCheque;
            var actR = idActReturn == -1 ? (long?)null : idActReturn;
            // Return documents are recognised here by the Cyrillic prefixes "Д" (claim return) and
            // "Ч" (cheque return), or by the literal "Ruecklaeufer". The Dispenser and Consis
            // variants check "R", "D" and "S" instead. A null deliveryNumber throws on StartsWith.
            if (deliveryNumber == "Ruecklaeufer" || deliveryNumber.StartsWith("Д") || deliveryNumber.StartsWith("Ч"))
            {
                DeletePickOrder(barcode, batchNumber, cheque, actR);
                // For "Ruecklaeufer" only the pick order is removed and the counter is left
                // unchanged. Prefixed return documents go on to update the counter as well.
                if (deliveryNumber == "Ruecklaeufer")
                    return;
            }
            var cmd = new SqlCommand("USP_ROBOT_UPDATE_COUNTER");
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = idMovement;
            cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode;
            cmd.Parameters.Add(new SqlParameter("@QUANTITY", SqlDbType.Int)).Value = quantity;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        public static List<long> GetOpenChequeReturnList()
        {
            List<long> returnList = new List<long>();
            // A cheque return counts as open while its session row has no DATE_END. Nothing makes
            // the ids unique, so two open rows for one return give two list entries.
            DataSet ds = MultiServerBL.Exec("select ris.ID_CHEQUE_RETURN from ROBOT_INPUT_SESSION ris where ris.DATE_END is null and ris.ID_CHEQUE_RETURN IS NOT NULL", ServerType.Stock);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                returnList.AddRange(ds.Tables[0].Rows.Cast<DataRow>().Select(row => Convert.ToInt64(row[0])));
            }

            return returnList;
        }

        /// <summary>
        /// Assigns each series to its lot, keyed by the dictionary's Guid, and then empties the
        /// dictionary the caller passed in.
        /// </summary>
        public static void SafeAndCleanSeriesDictionary(Dictionary<Guid, SERIES> dictionary)
        {
            if (dictionary == null)
                return;
            foreach (var series in dictionary)
            {
                // A new SERIES_BL is created for each entry, all on the data service returned by
                // GetDataService.
                var bl = new SERIES_BL(MultiServerBL.GetDataService());
                bl.AssignToLot(series.Key, series.Value.ID_SERIES);
            }
            // Clear runs only after every assignment succeeds. If AssignToLot throws, the caller's
            // dictionary keeps all its entries, including ones already assigned.
            dictionary.Clear();
        }

        /// <summary>
        /// Answers whether the picked lots cover the orders. Dispenser and Consis compare totals
        /// per goods code or per barcode. The other robot types aggregate picked lots by a
        /// composite key and require an exact quantity match for each order.
        /// </summary>
        public static bool CheckPickedAll(List<ILot> orders, List<ILot> pickedLots, RobotType robotType)
        {
            if (robotType == RobotType.Dispenser)
            {
                // Lots are grouped by goods code, and each group's total is compared. For example,
                // orders G1:2 and G1:3 match a single picked lot G1:5.
                var ordersByGoods = orders.GroupBy(o => o.GoodsCode);
                var pickedByGoods = pickedLots.GroupBy(l => l.GoodsCode);
                // Except uses LotEqualityComparer, so an order group counts as covered only when a
                // picked group has the same key and the same total quantity. Picked groups with no
                // order do not make the result false.
                return !ordersByGoods.Except(pickedByGoods, new LotEqualityComparer()).Any();
            }

            if (robotType == RobotType.Consis)
            {
                var ordersByBarCode = orders.GroupBy(o => o.BarCode);
                var pickedByBarCode = pickedLots.GroupBy(l => l.BarCode);
                return !ordersByBarCode.Except(pickedByBarCode, new LotEqualityComparer()).Any();
            }

            // For Calculating and Newico, picked lots are first merged into copies made by
            // RobotManager, so that the quantities of lots sharing the robot type's key add up
            // without changing the caller's lots.
            var pickedByRobot = new List<ILot>();
            foreach (var picked in pickedLots)
            {
                // On the first pass pickedByRobot is empty, so Find never calls its predicate. An
                // unknown robot type does not throw until a second picked lot is looked up.
                var fullFillLot = GetPickedAllByRobot(pickedByRobot, picked, robotType);
                if (fullFillLot == null)
                {
                    var newPicked = RobotManager.Instance.CreateRobotLot();
                    newPicked.InternalBarcode = picked.InternalBarcode;
                    newPicked.DocumentCode = picked.DocumentCode;
                    newPicked.Quantity = picked.Quantity;
                    newPicked.OrderNumber = picked.OrderNumber;
                    newPicked.GoodsCode = picked.GoodsCode;
                    newPicked.BarCode = picked.BarCode;
                    pickedByRobot.Add(newPicked);
                }
                else
                {
                    // A lot whose key is already present adds its quantity to that copy. For
                    // example, two Calculating lots with the same internal barcode, document code
                    // and order number, with quantities 1 and 2, become one copy with quantity 3.
                    fullFillLot.Quantity += picked.Quantity;
                }
                
            }

            // Every order must find an aggregate with exactly its quantity. A shortfall, an excess
            // or a missing key returns false. Picked lots that match no order are ignored.
            foreach (var order in orders)
            {
                var fullFillLot = GetPickedAllByRobot(pickedByRobot, order, robotType);
                if (fullFillLot == null)
                    return false;
                if (fullFillLot.Quantity != order.Quantity)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first entry in picked whose key fields equal the order's, or null. Which
        /// fields form the key depends on robotType.
        /// </summary>
        private static ILot GetPickedAllByRobot(List<ILot> picked, ILot order, RobotType robotType)
        {
            var find = picked.Find(fd =>
                {
                    // Calculating matches on internal barcode, document code and order number.
                    // Dispenser and Consis use goods code in place of the barcode. Newico matches
                    // only on barcode and order number.
                    if (robotType == RobotType.Calculating)
                        return order.InternalBarcode == fd.InternalBarcode &&
                               order.DocumentCode == fd.DocumentCode &&
                               order.OrderNumber == fd.OrderNumber;
                    if (robotType == RobotType.Dispenser)
                        return
                            order.GoodsCode == fd.GoodsCode &&
                            order.DocumentCode == fd.DocumentCode &&
                            order.OrderNumber == fd.OrderNumber;
                    if (robotType == RobotType.Consis)
                        return
                            order.GoodsCode == fd.GoodsCode &&
                            order.DocumentCode == fd.DocumentCode &&
                            order.OrderNumber == fd.OrderNumber;
                    if (robotType == RobotType.Newico)
                        return
                            order.BarCode == fd.BarCode &&
                            order.OrderNumber == fd.OrderNumber;
                    else
                        throw new NullReferenceException("Тип робота не определен");
                });
            return find;
        }

        /// <summary>
        /// Two lot groups are equal when they share a key and their quantities add to the same
        /// total. Groups with different keys get different hashes unless the key hashes collide,
        /// and the total is compared only inside Equals.
        /// </summary>
        private class LotEqualityComparer : IEqualityComparer<IGrouping<string, ILot>>
        {
            public bool Equals(IGrouping<string, ILot> x, IGrouping<string, ILot> y)
            {
                // A null group on either side is never equal to anything.
                if (x == null || y == null)
                    return false;
                return x.Key.Equals(y.Key)
                       && x.Sum(xl => xl.Quantity) == y.Sum(yl => yl.Quantity);
            }

            public int GetHashCode(IGrouping<string, ILot> obj)
            {
                return obj.Key.GetHashCode();
            }
        }

        /// <summary>
        /// Dispenser version of RobotUpdateCounter. Return documents are recognised by the Latin
        /// prefixes "D" and "S" or the literal "R", and the pick order is removed by goods code and
        /// quantity.
        /// </summary>
        public static void RobotDispenserUpdateCounter(long idMovement, long idCheque, long idActReturn, string deliveryNumber, string goodsCode, decimal quantity)
        {
            var cheque = idCheque == -1 ? (long?)null : idCheque;
            var actR = idActReturn == -1 ? (long?)null : idActReturn;
            // "R" removes the pick order and returns. "D…" and "S…" remove it and then update the
            // counter.
            if (deliveryNumber == "R" || deliveryNumber.StartsWith("D") || deliveryNumber.StartsWith("S"))
            {
                DispenserDeletePickOrder(goodsCode, cheque, actR, quantity);
                if (deliveryNumber == "R")
                    return;
            }
            var cmd = new SqlCommand("USP_ROBOT_UPDATE_COUNTER");
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = idMovement;
            // The goods code is sent in the @BARCODE parameter, so for the Dispenser the counter
            // procedure is keyed by goods code.
            cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = goodsCode;
            cmd.Parameters.Add(new SqlParameter("@QUANTITY", SqlDbType.Int)).Value = quantity;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Consis version. The prefix rules match the Dispenser variant, and the item is identified
        /// by barcode.
        /// </summary>
        public static void RobotConsisUpdateCounter(long idMovement, long idCheque, long idActReturn, string deliveryNumber, string barcode, decimal quantity)
        {
            var cheque = idCheque == -1 ? (long?)null : idCheque;
            var actR = idActReturn == -1 ? (long?)null : idActReturn;
            if (deliveryNumber == "R" || deliveryNumber.StartsWith("D") || deliveryNumber.StartsWith("S"))
            {
                ConsisDeletePickOrder(barcode, cheque, actR, quantity);
                if (deliveryNumber == "R")
                    return;
            }
            var cmd = new SqlCommand("USP_ROBOT_UPDATE_COUNTER");
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT", SqlDbType.BigInt)).Value = idMovement;
            cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode;
            cmd.Parameters.Add(new SqlParameter("@QUANTITY", SqlDbType.Int)).Value = quantity;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN", SqlDbType.BigInt)).Value = idCheque;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Удаляет из сборочного листа заказ, сформированный для возвратного документа
        /// </summary>
        /// <param name="goodsCode"></param>
        /// <param name="idCheque"></param>
        /// <param name="idActReturn"></param>
        /// <param name="quantity"></param>
        public static void DispenserDeletePickOrder(string goodsCode, long? idCheque, long? idActReturn, decimal quantity)
        {
            var cmd = new SqlCommand("USP_ROBOT_DISPENSER_DEL_RETURN_PICK_ORDERS");
            // The goods code is trimmed before it is sent. The quantity goes with it so that the
            // procedure can remove this returned amount.
            cmd.Parameters.Add(new SqlParameter("@GOODS_CODE", SqlDbType.VarChar)).Value = goodsCode.Trim();
            cmd.Parameters.Add(new SqlParameter("@QUANTITY", SqlDbType.Int)).Value = quantity;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE", SqlDbType.BigInt)).Value = idCheque;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Удаляет из сборочного листа заказ, сформированный для возвратного документа
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="idCheque"></param>
        /// <param name="idActReturn"></param>
        /// <param name="quantity"></param>
        public static void ConsisDeletePickOrder(string barcode, long? idCheque, long? idActReturn, decimal quantity)
        {
            var cmd = new SqlCommand("USP_ROBOT_CONSIS_DEL_RETURN_PICK_ORDERS");
            // The barcode is trimmed before it is sent. A null barcode throws
            // NullReferenceException.
            cmd.Parameters.Add(new SqlParameter("@BARCODE", SqlDbType.VarChar)).Value = barcode.Trim(); ;
            cmd.Parameters.Add(new SqlParameter("@QUANTITY", SqlDbType.Int)).Value = quantity;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE", SqlDbType.BigInt)).Value = idCheque;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN", SqlDbType.BigInt)).Value = idActReturn;
            cmd.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref cmd, ServerType.Stock);
        }

        /// <summary>
        /// Returns 0 when no movement has this global id.
        /// </summary>
        public static long GetIdMovementByGuid(Guid idMovementGlobal)
        {
            // The Guid is formatted into the SQL text in its default hyphenated form, quoted as a
            // string literal. "top 1" takes one row even if several match.
            string sel = string.Format("select top 1 ID_MOVEMENT FROM MOVEMENT WHERE ID_MOVEMENT_GLOBAL='{0}'",
                                       idMovementGlobal);
            var ds = MultiServerBL.Exec(sel, ServerType.Stock);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                return Convert.ToInt64(row["ID_MOVEMENT"]);
            }
            return 0;
        }

        /// <summary>
        /// Returns Guid.Empty when the movement does not exist. A NULL ID_MOVEMENT_GLOBAL in a
        /// found row makes new Guid("") throw FormatException.
        /// </summary>
        public static Guid GetGuidByIdMovement(long idMovement)
        {
            string sel = string.Format("select top 1 ID_MOVEMENT_GLOBAL FROM MOVEMENT WHERE ID_MOVEMENT={0}",
                                       idMovement);
            var ds = MultiServerBL.Exec(sel, ServerType.Stock);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                return new Guid(row["ID_MOVEMENT_GLOBAL"].ToString());
            }
            return Guid.Empty;
        }

        /// <summary>
        /// True as soon as any session row for the movement has a DATE_END. Other session rows for
        /// the same movement without DATE_END do not change the result.
        /// </summary>
        public static bool IsInputSessionClosed(long idMovement)
        {
            string sel = string.Format("select top 1 1 FROM ROBOT_INPUT_SESSION WHERE ID_MOVEMENT={0} AND DATE_END IS NOT NULL", idMovement);
            var ds = MultiServerBL.Exec(sel, ServerType.Stock);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Newico counter update: it runs the shared update logic, including return handling, and
        /// then cleans up after negative corrections.
        /// </summary>
        public static void RobotNewicoUpdateCounter(long idMovement,
                                              long idCheque,
                                              long idActReturn,
                                              string deliveryNumber,
                                              string batchNumber,
                                              string barcode,
                                              decimal quantity)
        {
            RobotUpdateCounter(idMovement, idCheque, idActReturn, deliveryNumber, batchNumber, barcode, quantity);
            // A negative quantity can bring counters down to zero. Those zero rows for the
            // movement are then deleted. The delete also runs when RobotUpdateCounter returned
            // early for "Ruecklaeufer".
            if (quantity < 0)
                DeleteEmptyCounter(idMovement);
        }


        /// <summary>
        /// Deletes the movement's counter rows whose QUANTITY is exactly 0. The result is true only
        /// when the data set that Exec returns has a row.
        /// </summary>
        public static bool DeleteEmptyCounter(long idMovement)
        {
            string sel = string.Format("DELETE FROM ROBOT_INPUT_COUNTER WHERE ID_MOVEMENT={0} AND QUANTITY=0", idMovement);
            var ds = MultiServerBL.Exec(sel, ServerType.Stock);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the movement has at least one counter row with a positive quantity. Rows at
        /// zero or below are not counted.
        /// </summary>
        public static bool ExistsInRobotInputCounter(long idMovement)
        {
            string sel = string.Format("SELECT TOP 1 1 FROM ROBOT_INPUT_COUNTER WHERE ID_MOVEMENT={0} AND QUANTITY > 0",
                                       idMovement);
            var ds = MultiServerBL.Exec(sel, ServerType.Stock);
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }
    }
}
