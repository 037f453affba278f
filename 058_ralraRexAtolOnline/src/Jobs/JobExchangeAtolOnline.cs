/*
 * Moves orders between a producer's queue and the online cash register web API, one order per
 * second. Orders waiting to register are sent as sell receipts, and registered orders are polled
 * for their fiscal document. After the call, each order is saved to the database. Orders still in
 * either state go back on the producer queue, and finished ones are handed on through
 * PrintedChequeOrders. GetApiResult wraps every API call with a login-and-retry step and saves any
 * new token to settings.
 */
using ralraRex.AtolOnline.API;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.DAL;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    public class JobExchangeAtolOnline : Job
    {
        /// <summary>
        /// Built by Exchange over the bag below, so it stays null until Run has started; finished
        /// orders are added here for a consumer to take.
        /// </summary>
        public BlockingCollection<INTERNET_ORDER_ONLINE> PrintedChequeOrders;
        /// <summary>
        /// Backing store for PrintedChequeOrders; being a bag, it gives no ordering of the orders
        /// taken from it.
        /// </summary>
        ConcurrentBag<INTERNET_ORDER_ONLINE> bagRegisteredOrPrintedCheque = new ConcurrentBag<INTERNET_ORDER_ONLINE>();

        public JobExchangeAtolOnline() : base()
        {
        }

        public JobExchangeAtolOnline(Job producer) : base(producer)
        {
        }

        public async override Task Run()
        {
            await Task.Factory.StartNew(Exchange);
        }

        /// <summary>
        /// With a token held, func runs once; a null result, or a failed one with error code 10 or
        /// 11, triggers one login and one retry. If login fails, the first result is returned.
        /// Without a token, func runs only after a successful login; otherwise the result is null.
        /// Exchange ignores the return value because func writes into the order itself.
        /// </summary>
        private ApiResult GetApiResult(AtolOnlineWebApi api, Func<ApiResult> func)
        {
            var result = default(ApiResult);

            if (!string.IsNullOrEmpty(api.Token))
            {
                result = func();

                if (result == null || (!result.Success && result.Error != null && (result.Error.Code == 10 || result.Error.Code == 11)))
                {
                    Logger.Trace($"Запрашиваем токен");

                    if (api.Login())
                    {
                        Logger.Trace($"Сохраняем токен в конфиг");

                        BusinessLogic.Settings.Save(BusinessLogic.ESetting.Token, api.Token);

                        result = func();
                    }
                }
            }
            else
            {
                Logger.Trace($"Запрашиваем токен");
                if (api.Login())
                {
                    Logger.Trace($"Сохраняем токен в конфиг");

                    BusinessLogic.Settings.Save(BusinessLogic.ESetting.Token, api.Token);

                    result = func();
                }
            }

            return result;
        }

        /// <summary>
        /// Maps an AtolOnlineApiExcepion into a result carrying the API's error, timestamp and
        /// status, so the caller gets a result instead of an exception; other exceptions propagate.
        /// If the exception has no ApiResult, an empty result is returned.
        /// </summary>
        private RegistrationDocumentResult RegistrationDocument(AtolOnlineWebApi api, RequestCheque requestCheque, EOperation operation)
        {
            RegistrationDocumentResult result = null;
            try
            {
                result = api.RegistrationDocument(requestCheque, operation);
            }
            catch (AtolOnlineApiExcepion apiExc)
            {
                result = new RegistrationDocumentResult();
                if (apiExc.ApiResult != null)
                {
                    result.Error = apiExc.ApiResult.Error;
                    result.Timestamp = apiExc.ApiResult.Timestamp;
                    result.Status = apiExc.ApiResult.Status;
                }
            }
            return result;
        }

        /// <summary>
        /// Same exception-to-result mapping as RegistrationDocument, applied to fetching the fiscal
        /// document by its UUID.
        /// </summary>
        private FiscalDocumentResult GetFiscalDocument(AtolOnlineWebApi api, string uuid)
        {
            FiscalDocumentResult result = null;

            try
            {
                result = api.GetFiscalDocument(uuid);
            }
            catch (AtolOnlineApiExcepion apiExc)
            {
                result = new FiscalDocumentResult();
                if (apiExc.ApiResult != null)
                {
                    result.Error = apiExc.ApiResult.Error;
                    result.Timestamp = apiExc.ApiResult.Timestamp;
                    result.Status = apiExc.ApiResult.Status;
                }
            }

            return result;
        }

        private void Exchange()
        {
            this.PrintedChequeOrders = new BlockingCollection<INTERNET_ORDER_ONLINE>(this.bagRegisteredOrPrintedCheque);

            // A producer of any other type, or none, leaves jobProducer null, so the loop only
            // sleeps.
            JobLoadUnprocessedOrders jobProducer = this.Producer as JobLoadUnprocessedOrders;

            Logger.Trace($"Старт метода обмена с онлайн-кассой");

            while (true)
            {
                if (jobProducer != null)
                {
                    INTERNET_ORDER_ONLINE order;
                    var bl = new INTERNET_ORDER_ONLINE_BL();
                    // TryTake without a timeout returns at once; an empty queue falls through to
                    // the one-second sleep.
                    if (jobProducer.QueueOrderRegisterOrRegistered.TryTake(out order) && order != null)
                    {
                        var settings = this.Manager.Settings;
                        // A new API client is built for each order from the manager's shared
                        // settings.
                        var api = new AtolOnlineWebApi(settings);

                        if (order.IsRegister || order.IsRegistered)
                        {
                            if (order.IsRegister)
                            {
                                try
                                {
                                    Logger.Trace($"Входим в обмен с онлайн-кассой для order.IsRegister");
                                    var timer = Stopwatch.StartNew();
                                    var requestCheque = new RequestCheque(order, settings);
                                    Logger.Trace($"Сформирован чек для order.IsRegister");

                                    // The lambda writes the UUID, state and result straight into
                                    // the order, so a retry inside GetApiResult overwrites the
                                    // first attempt's values.
                                    Func<ApiResult> func = () =>
                                    {
                                        Logger.Trace($"Начинаем запрос RegistrationDocument для order.IsRegister");
                                        var res = RegistrationDocument(api, requestCheque, EOperation.sell);
                                        res.Operation = EEOperation.Registration;
                                        order.ApiResult = res;
                                        if (res != null)
                                        {
                                            Logger.Trace($"Получили ответ по методу RegistrationDocument для order.IsRegister");
                                            if (res.Success)
                                            {
                                                Logger.Trace($"Получили успешный ответ по методу RegistrationDocument для order.IsRegister с UUID = {res.UUID}");

                                                // new Guid throws on a malformed UUID string; the
                                                // catch below logs it, and the order keeps its
                                                // earlier fields.
                                                order.UUID_REGISTER_CHEQUE = new Guid(res.UUID);
                                            }

                                            // The order's state is mapped from the API status, and
                                            // this state decides below whether the order is
                                            // requeued or handed on.
                                            order.ID_STATE = EEnums.GetStateID(res.Status);
                                        }

                                        return res;
                                    };

                                    GetApiResult(api, func);
                                    timer.Stop();
                                    Logger.Debug($"Онлайн регистрация документа для заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}. Статус {order.STATE}. Время выполнения {timer.ElapsedMilliseconds} мс");
                                }
                                catch (Exception exc)
                                {
                                    Logger.Error("Ошибка в блоке Регистрация документа");
                                    Logger.Error(exc.Message);
                                    Logger.Error(exc.StackTrace);
                                }
                            }

                            else if (order.IsRegistered)
                            {
                                try
                                {
                                    Logger.Trace($"Входим в обмен с онлайн-кассой для order.IsRegistered");
                                    var timer = Stopwatch.StartNew();
                                    Func<ApiResult> func = () =>
                                    {
                                        Logger.Trace($"Начинаем запрос GetFiscalDocument для order.IsRegistered");
                                        // Polls with the UUID saved when registration succeeded.
                                        var res = GetFiscalDocument(api, order.UUID_REGISTER_CHEQUE.ToString());
                                        res.Operation = EEOperation.GetFiscalDoc;
                                        order.ID_STATE = EEnums.GetStateID(res.Status);
                                        order.ApiResult = res;
                                        Logger.Trace($"Получили ответ по методу GetFiscalDocument для order.IsRegistered cо статусом Status = {res.Status}");

                                        // The whole ApiResult is stored as XML in
                                        // ONLINE_FISCAL_RESPONSE whenever serialization yields a
                                        // document.
                                        var xml = ObjectXmlSerializer.ToXml(order.ApiResult);
                                        if (xml != null)
                                        {
                                            order.ONLINE_FISCAL_RESPONSE = xml.InnerXml;
                                        }

                                        return res;
                                    };

                                    GetApiResult(api, func);
                                    timer.Stop();
                                    Logger.Debug($"Получение фискального окумента для заказа {order.ID_INTERNET_ORDER_ONLINE_GLOBAL}. Статус {order.STATE}. Время выполнения {timer.ElapsedMilliseconds} мс");
                                }
                                catch (Exception exc)
                                {
                                    Logger.Error("Ошибка в блоке Получение фискального документа");
                                    Logger.Error(exc.Message);
                                    Logger.Error(exc.StackTrace);
                                }
                            }

                            // Runs after either branch, including after a logged failure, so
                            // whatever state the order reached is saved.
                            bl.Update(order, false);
                        }

                        // Re-checked after the exchange. An order still registering or registered
                        // goes back on the producer queue for another pass, a done order goes to
                        // PrintedChequeOrders, and any other order leaves both queues.
                        if ((order.IsRegister || order.IsRegistered))
                        {
                            jobProducer.QueueOrderRegisterOrRegistered.TryAdd(order);
                        }
                        else if (order.IsDone)
                        {
                            PrintedChequeOrders.TryAdd(order);
                        }
                    }
                }

                // One TryTake per pass plus this pause caps the rate at one order per second.
                System.Threading.Thread.Sleep(1000);
            }
        }
    }
}
