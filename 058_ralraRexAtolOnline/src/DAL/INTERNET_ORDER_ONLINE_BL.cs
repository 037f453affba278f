/*
 * Loads today's pending internet orders from SQL Server and attaches each order's cheque, cheque
 * items, marking codes and lots, then writes results back. Load builds that object graph. Update
 * stores an order status or API result. UpdateCheque adds the outstanding payment and saves the
 * cheque. ProcessCheque posts a cheque, opening a cash session when the register has none for
 * today. CloseSession recalculates a session and then closes it. Every query uses the connection
 * string of the static DataService_BL instance, and the static BL helpers are shared by all
 * instances. Most methods catch and log their exceptions and report failure as null, false, zero
 * or Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using BL = ralraRex.Cheque.Server;
using BL2 = ralraRex.InternetOrder.BusinessLogic;
using BL3 = ralraRex.Dictionary.Server;
using BL4 = ralraRex.CommonEx;
using Logger = ralraRex.AtolOnline.BusinessLogic.Logger;

namespace ralraRex.AtolOnline.DAL
{
    class INTERNET_ORDER_ONLINE_BL : MultiServerBL
    {
        /// <summary>
        /// Its ConnectionString is the source of every SqlConnection opened in this class.
        /// </summary>
        static ralraRex.MetaData.Server.DataService_BL bl = new ralraRex.MetaData.Server.DataService_BL();
        static BL.CHEQUE_ONLINE_BL blCheque = new BL.CHEQUE_ONLINE_BL();
        static BL.CHEQUE_ONLINE_ITEM_BL blChequeItem = new BL.CHEQUE_ONLINE_ITEM_BL();
        static BL.CHEQUE2_BL bl2Cheque = new BL.CHEQUE2_BL();
        static BL2.INTERNET_ORDER_BL blInternetOrder = new BL2.INTERNET_ORDER_BL();
        static BL.CASH_SESSION_BL blCashSession = new BL.CASH_SESSION_BL();
        static BL3.CASH_REGISTER2_BL blCashRegister = new BL3.CASH_REGISTER2_BL();
        /// <summary>
        /// Instance field, unlike the static helpers above; GetKizByCheque uses it to turn result
        /// rows into KizItem objects.
        /// </summary>
        private readonly ConnectionStateSqlLoader<KizItem> _chequeItemKizListLoader = new ConnectionStateSqlLoader<KizItem>();

        /// <summary>
        /// Загрузка списка заказов INTERNET_ORDER_ONLINE
        /// </summary>
        /// <param name="idListExclude"></param>
        /// <returns></returns>
        public List<INTERNET_ORDER_ONLINE> Load(IEnumerable<long> idListExclude)
        {
            // Load returns null both after an exception and when the procedure yields no rows,
            // because the only return of a list sits inside the Any branch.
            try
            {
                // The excluded ids go to the procedure as XML: each id becomes an
                // INTERNET_ORDER_ONLINE element holding ID_INTERNET_ORDER_ONLINE under the XML
                // root.
                var xmlDocExclude = new XmlDocument();
                var xmlNodeOrderExclude = xmlDocExclude.AddNode("XML");
                foreach (var idExlude in idListExclude)
                {
                    var node = xmlNodeOrderExclude.AddNode("INTERNET_ORDER_ONLINE");
                    node.AddNode("ID_INTERNET_ORDER_ONLINE", idExlude);
                }
                var xmlNodeOrderExcludeStr = xmlDocExclude.InnerXml;
                DateTime now = DateTime.Now;
                // The window runs from local midnight to the next midnight; at 15:30 on any day,
                // DATE_START is that day at 00:00 and DATE_END is the following day at 00:00.
                DateTime today = new DateTime(now.Year, now.Month, now.Day);
                DateTime tomorrow = today.AddDays(1);
                using (var conn = new SqlConnection(bl.ConnectionString))
                {
                    conn.OpenConnection();
                    // Dapper is called with buffered set to true, so ordersLoad is already a list;
                    // the later Any, Select and Count calls do not run the procedure again.
                    var ordersLoad = conn.Query<INTERNET_ORDER_ONLINE>("USP_GET_INTERNET_ORDER_ONLINE_LOAD", new { XML = xmlNodeOrderExcludeStr, DATE_START = today, DATE_END = tomorrow }, null, true, null, CommandType.StoredProcedure);
                    if (ordersLoad.Any())
                    {
                        // Builds an OR chain of c.ID_CHEQUE_GLOBAL conditions, one per loaded
                        // order, which is passed as text to blCheque.List with an empty item
                        // filter.
                        var paramSeQuery = new ralraRex.Common.Params.ParamSet();
                        foreach (var idCheq in ordersLoad.Select(o => o.ID_CHEQUE_GLOBAL))
                        {
                            paramSeQuery.Or(new ralraRex.Common.Params.ParamSet("c.ID_CHEQUE_GLOBAL", idCheq));
                        }

                        // orders holds the same order objects as ordersLoad, so the Cheque and
                        // Lots set below also appear in the list returned at the end.
                        var orders = ordersLoad.ToList();
                        var queryCheques = paramSeQuery.ToString();
                        var queryChequeItems = string.Empty;
                        // Cheque
                        var cheques = blCheque.List(queryCheques, queryChequeItems);

                        // The same cheque ids drive both the item lookup and the marking-code
                        // lookup.
                        var idsChequeGlobal = ordersLoad.Select(o => o.ID_CHEQUE_GLOBAL).ToList();
                        // Cheque Items
                        var chequeItemsDic = blChequeItem.ListChequeItem(idsChequeGlobal);

                        // Обработка IgnoreRecalc 
                        SetIgnoreRecalcByCondition(cheques, chequeItemsDic);

                        // Kiz
                        var kisList = GetKizByCheque(idsChequeGlobal);
                        // Flattens the items of all cheques into one dictionary keyed by
                        // ID_CHEQUE_ITEM_GLOBAL, so each marking code can be matched to its item
                        // through ID_DOCUMENT_ITEM.
                        var kisDic = chequeItemsDic.SelectMany(ci => ci.Value).Distinct().ToDictionary(k => k.ID_CHEQUE_ITEM_GLOBAL, v => v);

                        // Получение кизов для чеков
                        foreach (var kiz in kisList)
                        {
                            try
                            {
                                // A code is attached only while the item holds fewer codes than
                                // its QUANTITY; with QUANTITY 2 and codes A, B and C, A and B are
                                // added and C is skipped. A failure on one code is logged and the
                                // loop moves on.
                                if (kisDic.ContainsKey(kiz.ID_DOCUMENT_ITEM) && (decimal)kisDic[kiz.ID_DOCUMENT_ITEM].Kiz.Count < kisDic[kiz.ID_DOCUMENT_ITEM].QUANTITY)
                                {
                                    kisDic[kiz.ID_DOCUMENT_ITEM].AddByGtinSgtin(kiz);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error($"Ошибка добавления киза.");
                                Logger.Error($"{ex.Message}");
                                Logger.Error($"{ex.StackTrace}");
                            }
                        }

                        // Заполняем 
                        foreach (var cheque in cheques)
                        {
                            // If a cheque has no entry in chequeItemsDic, the indexer throws, the
                            // outer catch logs it, and Load returns null.
                            cheque.CHEQUE_ITEMS.AddRange(chequeItemsDic[cheque.ID_CHEQUE_GLOBAL]);
                            // Заказ
                            var order = orders.Find(l => l.ID_CHEQUE_GLOBAL == cheque.ID_CHEQUE_GLOBAL);
                            // Lots are fetched by the cheque's base document id and table id. A
                            // cheque that matches no order is filled but attached to nothing.
                            if (order != null)
                            {
                                var lots = blInternetOrder.GetInternetOrderLots(cheque.ID_DOCUMENT_BASE_GLOBAL, cheque.ID_TABLE_DATA_DOCUMENT_BASE);
                                order.Cheque = cheque;
                                order.Lots = lots;
                            }
                        }
                        Logger.Trace($"Загружено {ordersLoad.Count()} необработанных заказов");
                        return ordersLoad.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при загрузке заказов из таблицы INTERNET_ORDER_ONLINE");
                Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Sets IgnoreRecalc on every item of every cheque whose state is not RECIPE. Items of
        /// RECIPE cheques, and items whose cheque is absent from the list, keep their current flag.
        /// </summary>
        static void SetIgnoreRecalcByCondition(List<CHEQUE_ONLINE> cheques, Dictionary<Guid, List<CHEQUE_ONLINE_ITEM>> chequeItems)
        {
            foreach (var dicItem in chequeItems)
            {
                var chequeFromOnline = cheques.Find(c => c.ID_CHEQUE_GLOBAL == dicItem.Key);
                if (chequeFromOnline != null && chequeFromOnline.DOCUMENT_STATE_ENUM != DocumentState.RECIPE)
                {
                    foreach (var item in dicItem.Value)
                    {
                        // Ignore 
                        item.IgnoreRecalc = true;
                    }
                }
            }
        }

        /// <summary>
        ///  Обновление заказа по таблице INTERNET_ORDER_ONLINE_UPDATE
        /// </summary>
        /// <param name="order"></param>
        public void Update(INTERNET_ORDER_ONLINE order, bool procState = false)
        {
            // The elapsed time is logged after the try block, so it is recorded whether or not the
            // update succeeded.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                XmlDocument xmlDocOrderUpdate = null;
                // With procState false, the stored XML is the serialized ApiResult. With procState
                // true, it is a small document carrying the order's status, status id and the
                // Process operation name.
                if (procState == false)
                {
                    xmlDocOrderUpdate = ralraRex.MetaData.Server.ObjectXmlSerializer.ToXml(order.ApiResult);
                }
                else
                {
                    xmlDocOrderUpdate = new XmlDocument();
                    var xmlNodeOrderUpdate = xmlDocOrderUpdate.AddNode("XML");
                    xmlNodeOrderUpdate.AddNode("status", order.STATE);
                    xmlNodeOrderUpdate.AddNode("status_id", order.ID_STATE);
                    xmlNodeOrderUpdate.AddNode("operation", ralraRex.AtolOnline.API.EEOperation.Process.ToString());
                }

                Logger.Trace($"Обновление статуса заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}");
                using (var conn = new SqlConnection(bl.ConnectionString))
                {
                    conn.OpenConnection();
                    // Any failure here is only logged; the caller gets no signal that the order
                    // row was left unchanged.
                    conn.Query<INTERNET_ORDER_ONLINE>("USP_INTERNET_ORDER_ONLINE_UPDATE", new { ID_INTERNET_ORDER_ONLINE_GLOBAL = order.ID_INTERNET_ORDER_ONLINE_GLOBAL, XML = xmlDocOrderUpdate.InnerXml }, null, true, null, CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при обновлении заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}");
                Logger.Error(ex);
            }
            sw.Stop();
            Logger.Debug($"Обновление заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}. Время выполнения {sw.ElapsedMilliseconds} мс");
        }

        /// <summary>
        /// Перенос обработанных данных  из DOCUMENT.CHEQUE_ONLINE  в BASE.CHEQUE
        /// </summary>
        /// <param name="order"></param>
        public bool UpdateCheque(INTERNET_ORDER_ONLINE order, long idUserData)
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            bool result = false;
            try
            {

                // Works on order.Cheque in place: the user, the fiscal response, the added payment
                // and the state all change that same object before it is saved.
                CHEQUE_ONLINE cheque = order.Cheque;
                cheque.ID_USER_DATA = idUserData;
                cheque.ONLINE_FISCAL_RESPONSE = order.ONLINE_FISCAL_RESPONSE; 

                // Подставляем наличку
                const int provider = 5;

                // The constant is passed unchanged as PROVIDER in the acquiring parameters of the
                // added payment.
                var acqParam = new ACQUIRING_PARAMS() { PROVIDER = provider };
                var paymentCash = order.GetPaymentTypeChequeEF();

                // The new payment covers only what is still unpaid. A cheque with SUMM 1000 and
                // existing payments of 300 receives a payment of 700, of the type returned by
                // GetPaymentTypeChequeEF.
                cheque.AddChequePayment(new CHEQUE_ONLINE_PAYMENT(cheque.SUMM - cheque.CHEQUE_ONLINE_PAYMENTS_SUM, paymentCash, string.Empty, acqParam));

                cheque.DOCUMENT_STATE_ENUM = DocumentState.PROC;

                var cardItems = new List<DISCOUNT_CARD_ITEM>();
                var policyItems = new List<DISCOUNT_INSURANCE_POLICY_ITEM>();

                // для интенет-заказов запускаем расчет скидок здесь
                if (cheque.DOCUMENT_STATE_ENUM == DocumentState.RECIPE)
                {
                    cheque.CHEQUE_ITEMS.ForEach(item => item.IsInternetOrder = true);  // Использование IsInternetOrder
                    DiscountManager.ApplyDiscount(0, cheque, cardItems, policyItems, new List<DISCOUNT_PROGRAM_ITEM>(), true);
                }

                // Returns true only when saving completes; any earlier exception, including a null
                // Cheque, leads to false.
                blCheque.AddOrUpdate(cheque);

                result = true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при обновлении чека ID_CHEQUE_GLOBAL = {order.Cheque.ID_CHEQUE_GLOBAL}");
                Logger.Error(ex);
            }
            sw.Stop();
            Logger.Debug($"Обновление чека для заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}. Время выполнения {sw.ElapsedMilliseconds} мс");
            return result;
        }

        /// <summary>
        /// Отработка чека: расчет, проведение, обновление кассочитаного чека CHEQUE3
        /// </summary>
        /// <param name="cheque"></param>
        /// <param name="idUser"></param>
        /// <param name="idUserData"></param>
        /// <param name="idCashRegister"></param>
        /// <returns></returns>
        public bool ProcessCheque(CHEQUE_ONLINE cheque, Guid idUser, long idUserData, long idCashRegister, out CASH_SESSION sessionOut)
        {
            // Only ChequeProc and UpdateCashSession receive conn and tran. The session lookup,
            // session creation and blCheque.AddOrUpdate are called without them.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            bool result = false;
            CASH_SESSION session = null;
            sessionOut = null;
            Guid idSession = Guid.Empty;
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // Получение открытой кассовой смены.
                    idSession = GetIdCashSessionGlobal(idCashRegister);
                    // Guid.Empty means no unclosed session opened today was found; the lookup also
                    // returns it after its own error. In that case a session is created for the
                    // register and user, saved, and returned through sessionOut. Otherwise
                    // sessionOut stays null, so callers can tell whether a new session was opened.
                    if (idSession == Guid.Empty)
                    {
                        session = new CASH_SESSION();
                        session.DATE_OPEN = DateTime.Now;
                        idSession = Guid.NewGuid();
                        session.ID_CASH_SESSION_GLOBAL = idSession;
                        session.ID_USER_DATA = idUserData;
                        session.ID_CASH_REGISTER = idCashRegister;
                        blCashSession.AddOrUpdate(session);
                        sessionOut = session;
                    }

                    // The cheque is bound to the found or new session before it is saved and
                    // posted, so the session recalculation below includes it.
                    cheque.ID_CASH_SESSION_GLOBAL = idSession;

                    blCheque.AddOrUpdate(cheque);
                    bl2Cheque.ChequeProc(cheque.ID_CHEQUE_GLOBAL, conn, tran);

                    // Пересчет кассовой сессии.
                    bl2Cheque.UpdateCashSession(cheque.ID_CASH_SESSION_GLOBAL, conn, tran, false);

                    // Posting and session recalculation commit together; an exception in either
                    // rolls both back through the catch below.
                    tran.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                        tran.Rollback();
                    Logger.Error($"Ошибка при отработке чека ID_CHEQUE_GLOBAL = {cheque.ID_CHEQUE_GLOBAL}");
                    Logger.Error(ex);
                }
            }
            sw.Stop();
            // The log reads creation when this call opened a new session and application when it
            // reused an existing one.
            Logger.Debug($"{(session != null ? "Создание": "Применение")} сессии {idSession} для чека {cheque.ID_CHEQUE_GLOBAL}. Отработка чека. Время выполнения {sw.ElapsedMilliseconds} мс");
            return result;
        }

        /// <summary>
        /// Закрытие кассовой сессии
        /// </summary>
        /// <param name="idCashSessionGlobal"></param>
        /// <param name="sessionDate"></param>
        /// <param name="idUser"></param>
        /// <returns></returns>
        public bool CloseSession(Guid idCashSessionGlobal, DateTime sessionDate, Guid idUser)
        {
            // The session totals are recalculated and the session is closed on the same connection
            // and transaction, so either both steps persist or neither does.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            bool result = false;
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // Пересчет кассовой сессии.
                    bl2Cheque.UpdateCashSession(idCashSessionGlobal, conn, tran, false);
                    // The close time is the current local time, and the closing user is idUser.
                    CloseCashSession(idCashSessionGlobal, idUser, DateTime.Now, conn, tran);

                    tran.Commit();
                    result = true;
                }
                catch (Exception ex)
                {
                    if (tran != null)
                        tran.Rollback();
                    Logger.Error($"Ошибка при закрытии сессии ID_CASH_SESSION_GLOBAL = {idCashSessionGlobal}");
                    Logger.Error(ex);
                }
            }
            sw.Stop();
            Logger.Debug($"Закрытие сессии ID_CASH_SESSION_GLOBAL = {idCashSessionGlobal}. Время выполнения {sw.ElapsedMilliseconds} мс");
            return result;
        }

        /// <summary>
        /// Получение ID_USER_DATA по ID_USER
        /// </summary>
        /// <param name="idUser"></param>
        /// <returns></returns>
        public long GetIdUserData(Guid idUser)
        {
            // Returns USER_NUM from META_USER for the user. No matching row gives 0 through
            // SingleOrDefault; several rows throw, and the catch also leaves 0.
            long result = 0;
            try
            {
                using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
                {
                    conn.OpenConnection();
                    result = conn.Query<long>("SELECT USER_NUM FROM META_USER WHERE ID_USER=@ID_USER", new
                    {
                        ID_USER = idUser
                    }).SingleOrDefault();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        #region Private methods
        /// <summary>
        /// Закрытие кассовой сессии
        /// </summary>
        /// <param name="id"></param>
        /// <param name="closeUserId"></param>
        /// <param name="closeDate"></param>
        /// <param name="tran"></param>
        void CloseCashSession(Guid id, Guid? closeUserId, DateTime? closeDate, SqlConnection conn, SqlTransaction tran)
        {
            // Runs on the caller's connection and transaction, so the close commits or rolls back
            // together with the preceding recalculation.
            using (SqlCommand cmd = new SqlCommand("dbo.USP_CASH_SESSION_CLOSE", conn, tran))
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@IDCASHSESSIONGLOBAL", SqlDbType.UniqueIdentifier).Value = id;
                cmd.Parameters.Add("@idUserCloseGlobal", SqlDbType.UniqueIdentifier).Value = closeUserId;
                cmd.Parameters.Add("@DATECLOSE", SqlDbType.DateTime).Value = closeDate;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Получение кассового аппарата по номеру
        /// </summary>
        /// <param name="numberCashRegister"></param>
        /// <returns></returns>
        public ralraRex.Dictionary.BusinessObjects.CASH_REGISTER GetCashRegister(string numberCashRegister)
        {
            // Returns the first register matching the number, or null when none matches or the
            // lookup fails.
            ralraRex.Dictionary.BusinessObjects.CASH_REGISTER cashRegister = null;

            try
            {
                // The number is parsed as a long before it is placed in the filter: "00012"
                // becomes " NUMBER_CASH_REGISTER = 12 ". A non-numeric value throws
                // FormatException, is logged, and yields null.
                string query = string.Format(" NUMBER_CASH_REGISTER = {0} ", long.Parse(numberCashRegister));
                List<ralraRex.Dictionary.BusinessObjects.CASH_REGISTER> cashRegisters = blCashRegister.GetList(query);
                if (cashRegisters != null && cashRegisters.Any())
                {
                    cashRegister = cashRegisters.First();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при получении ККМ по numberCashRegister = {numberCashRegister}");
                Logger.Error(ex);
            }

            return cashRegister;
        }

        /// <summary>
        /// Получение гловального идентификатора сессии для открытой смены. Если ее нет: Guid.Empty
        /// </summary>
        /// <param name="idCashRegister"></param>
        /// <returns></returns>
        public Guid GetIdCashSessionGlobal(long idCashRegister)
        {
            // Returns Guid.Empty when no row matches, because FirstOrDefault on Guid yields the
            // default value, and also after a logged error.
            Guid result = Guid.Empty;
            try
            {
                // Style 112 converts the server's current date to yyyymmdd, and the cast back to
                // datetime drops the time. Only unclosed sessions opened since the server's
                // midnight match, so a session left open from an earlier day is not returned.
                string query = $"SELECT ID_CASH_SESSION_GLOBAL FROM CASH_SESSION WHERE ID_CASH_REGISTER = {idCashRegister} AND DATE_CLOSE IS NULL AND DATE_OPEN >= cast(convert(char(8), getdate(), 112) as datetime)";
                using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
                {
                    conn.OpenConnection();
                    result = conn.Query<Guid>(query).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при получении IdCashSessionGlobal по idCashRegister = {idCashRegister}");
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Получение киза
        /// </summary>
        /// <param name="idsCheque"></param>
        /// <returns></returns>
        public IEnumerable<KizItem> GetKizByCheque(List<Guid> idsCheque)
        {
            // Starts as an empty list so that a failure below still gives Load a collection it can
            // iterate without marking codes.
            IEnumerable<KizItem> listKiz = new List<KizItem>();
            var xmlDocIdsCheque = new XmlDocument();
            var xmlNodeIdsCheque = xmlDocIdsCheque.AddNode("XML");
            foreach (var idCheque in idsCheque)
            {
                xmlNodeIdsCheque.AddNode("I", idCheque);
            }

            try
            {
                var cmdSelect = new SqlCommand("USP_GET_CHEQUE_ONLINE_ITEMS_KIZ") { CommandType = CommandType.StoredProcedure };
                var paramXML = new SqlParameter()
                {
                    SqlDbType = SqlDbType.NText,
                    Direction = ParameterDirection.Input,
                    Value = xmlDocIdsCheque.InnerXml,
                    ParameterName = "@XML_DATA"
                };
                cmdSelect.Parameters.Add(paramXML);
                var dataSet = RunSqlCommand(ref cmdSelect);
                using (dataSet)
                {
                    // Only codes with IS_READY set are kept. Where is deferred, so this filter
                    // runs when the caller enumerates the result, after the data set has been
                    // disposed.
                    listKiz = _chequeItemKizListLoader.List(dataSet.Tables[0]).Where(kiz => kiz.IS_READY);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Ошибка при получении кизов по чекам");
                Logger.Error(ex);
            }

            return listKiz;
        }
        #endregion
    }
}
