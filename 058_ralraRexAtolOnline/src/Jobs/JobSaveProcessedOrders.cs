/*
 * Runs a background loop that takes orders whose cheques the producer job has printed, saves and
 * processes each cheque against the configured cash register, and marks the order. The user ids
 * and the cash register id are resolved once when Run starts. Each pass first closes the cash
 * session if the manager allows it, then drains the producer's PrintedChequeOrders and sleeps one
 * second. A session returned by processing, or cleared by a close, is written both to
 * Manager.Settings and to the persisted settings. An order whose save or processing fails is
 * removed from the load job's Orders list under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.DAL;
using ralraRex.Cheque.BusinessObjects;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    /// <summary>
    /// Сохранение и отработка онлайн-чеков
    /// </summary>
    public class JobSaveProcessedOrders : Job
    {
        public JobSaveProcessedOrders()
            : base()
        {

        }

        public JobSaveProcessedOrders(Job producer)
            : base(producer)
        {

        }

        /// <summary>
        /// The loop has no exit, so the task completes only if its body throws.
        /// </summary>
        public override async Task Run()
        {
            await Task.Factory.StartNew(() =>
            {
                Logger.Trace(string.Format("Старт метода сохранения и отработки чеков"));

                INTERNET_ORDER_ONLINE_BL bl = new INTERNET_ORDER_ONLINE_BL();
                // If the producer is not a JobExchangeAtolOnline, job is null and each pass only
                // closes sessions and sleeps.
                JobExchangeAtolOnline job = Producer as JobExchangeAtolOnline;

                // The ids are read only here; if any of them is 0 or Guid.Empty, no order is
                // processed until Run starts again.
                Manager.Settings.IdUserData = GetUser(bl);

                long idUser = Manager.Settings.IdUserData;
                Guid idUserDB = Manager.Settings.IdUser;
                long idCashRegister = GetCashRegister(bl);

                // TryTake takes only the orders already queued and does not wait for more, so
                // every pass reaches CloseSession and the one-second sleep.
                while (true)
                {
                    CloseSession(bl);

                    if (job != null && idUserDB != Guid.Empty && idUser != 0 && idCashRegister != 0)
                    {
                        INTERNET_ORDER_ONLINE order;
                        while (job.PrintedChequeOrders.TryTake(out order))
                        {
                            // A cheque already Confirmed counts as saved and is not written again;
                            // a failed save skips processing for this order.
                            bool saved = order.Cheque.DOCUMENT_STATE_ENUM == DocumentState.Confirmed;
                            if (!saved)
                            {
                                saved = bl.UpdateCheque(order, idUser);
                                if (!saved)
                                {
                                    Logger.Error(string.Format("Ошибка сохранения чека ID_CHEQUE_GLOBAL = {0} для заказа ID_INTERNET_ORDER_ONLINE_GLOBAL = {1}", order.Cheque.ID_CHEQUE_GLOBAL, order.ID_INTERNET_ORDER_ONLINE_GLOBAL));
                                    OrdersRefresh(order);
                                }
                            }

                            CASH_SESSION session = null;
                            // A cheque already Processed is not processed again, but its order
                            // still gets ID_STATE set below.
                            bool processedOK = order.Cheque.DOCUMENT_STATE_ENUM == DocumentState.Processed;
                            if (!processedOK)
                            {
                                if (saved)
                                {
                                    processedOK = bl.ProcessCheque(order.Cheque, idUserDB, idUser, idCashRegister, out session);
                                    if (!processedOK)
                                    {
                                        Logger.Error(string.Format("Ошибка отработки чека ID_CHEQUE_GLOBAL = {0} для заказа ID_INTERNET_ORDER_ONLINE_GLOBAL = {1}", order.Cheque.ID_CHEQUE_GLOBAL, order.ID_INTERNET_ORDER_ONLINE_GLOBAL));
                                        OrdersRefresh(order);
                                    }
                                }
                            }

                            // A session returned by ProcessCheque is stored even when processing
                            // reported failure.
                            if (session != null)
                            {
                                SaveSession(session);
                            }

                            if (processedOK)
                            {
                                // The order state is set only when processing succeeded here or
                                // had already been done.
                                order.ID_STATE = 4;
                                bl.Update(order, true);
                            }
                        }
                    }
                    Thread.Sleep(1000);
                }                

            });
        }

        private long GetCashRegister(INTERNET_ORDER_ONLINE_BL blOrder)
        {
            long idCashRegister = 0;
            // Returns 0 without logging when Manager or Settings is missing, and logs an error
            // when no register matches NumberCashRegister.
            if (Manager != null && Manager.Settings != null)
            {
                var register = blOrder.GetCashRegister(Manager.Settings.NumberCashRegister);
                if (register != null)
                {
                    idCashRegister = register.ID_CASH_REGISTER;

                }

                if (idCashRegister == 0)
                {
                    Logger.Error(string.Format("Ошибка определения idCashRegister для NumberCashRegister = {0}", Manager.Settings.NumberCashRegister));
                }
            }

            return idCashRegister;
        }

        private long GetUser(INTERNET_ORDER_ONLINE_BL blOrder)
        {
            // A non-zero IdUserData already in settings is returned as is; otherwise it is looked
            // up from the Guid IdUser. The result is 0 when the lookup fails or the settings are
            // missing.
            if (Manager != null && Manager.Settings != null && Manager.Settings.IdUserData == 0)
            {
                long idUser = blOrder.GetIdUserData(Manager.Settings.IdUser);
                if (idUser == 0)
                {
                    Logger.Error(string.Format("Ошибка определения IdUserData для IdUser = {0}", Manager.Settings.IdUser));
                }
                return idUser;
            }
            else if (Manager == null || Manager.Settings == null)
            {
                Logger.Error(string.Format("Ошибка определения настроек Manager.Settings"));
            }
            else
            {
                return Manager.Settings.IdUserData;
            }

            return 0;
        }

        private void CloseSession(INTERNET_ORDER_ONLINE_BL blOrder)
        {
            if (Manager != null && Manager.Settings != null && Manager.CanCloseSession())
            {
                // Reads SessionDate.Value, which throws InvalidOperationException if no session
                // date is stored at that point; a successful close clears the stored session.
                bool processed = blOrder.CloseSession(Manager.Settings.IdCashSessionGlobal, Manager.Settings.SessionDate.Value, Manager.Settings.IdUser);
                if (processed)
                {
                    SaveSession(null);
                }
            }
        }

        private void SaveSession(CASH_SESSION session)
        {
            if (Manager != null && Manager.Settings != null)
            {
                // Null clears both values. The in-memory settings and the persisted ESetting keys
                // are updated together, and the date is persisted with DateTime.ToString in the
                // current culture.
                Manager.Settings.SessionDate = session == null ? (DateTime?)null : session.DATE_OPEN;
                Manager.Settings.IdCashSessionGlobal = session == null ? Guid.Empty : session.ID_CASH_SESSION_GLOBAL;

                Settings.Save(ESetting.SessionDate, session == null ? (string)null : session.DATE_OPEN.ToString());
                Settings.Save(ESetting.IdCashSessionGlobal, session == null ? (string)null : session.ID_CASH_SESSION_GLOBAL.ToString());
            }
        }

        private void OrdersRefresh(INTERNET_ORDER_ONLINE order)
        {
            if (Manager != null && Manager.Jobs != null)
            {
                JobLoadUnprocessedOrders loadJob = Manager.Jobs.Where(job => job is JobLoadUnprocessedOrders).FirstOrDefault() as JobLoadUnprocessedOrders;
                if (loadJob != null && loadJob.Orders != null)
                {
                    // The load job reads and appends to the same list on its own thread.
                    lock (loadJob.Orders)
                    {
                        // Matches by order id, so the object removed is the list's own entry, not
                        // necessarily the instance passed in; only the first match is removed.
                        INTERNET_ORDER_ONLINE removingOrder = loadJob.Orders.Find(o => o.ID_INTERNET_ORDER_ONLINE_GLOBAL == order.ID_INTERNET_ORDER_ONLINE_GLOBAL);

                        if (removingOrder != null)
                        {
                            loadJob.Orders.Remove(removingOrder);
                            Logger.Trace(string.Format("Обновляем список доступных заказов, чтобы в нем был заказ ID_INTERNET_ORDER_ONLINE_GLOBAL = {0}", order.ID_INTERNET_ORDER_ONLINE_GLOBAL));
                        }
                    }
                }
            }
        }
    }
}
