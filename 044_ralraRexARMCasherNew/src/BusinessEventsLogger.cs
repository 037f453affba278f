/*
 * Writes business events to the operation log as USER_LOG records. Attach uses reflection to
 * subscribe the static EventDefaultLog to every BusinessLogicEvents event whose handler has one
 * generic argument deriving from ArmBusinessEventArgs. Each raised event then reaches
 * SaveDefaultLog on the lazily created shared instance. SaveDefaultLog picks a cheque, cheque-item
 * or generic record builder by event type, adds a duration when the event carries one, and passes
 * the record to ARMLogger.Info.
 */
using System;
using System.Reflection;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCommon.Log;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Подписывается на события из BusinessLogicEvents, аргументы которых наследуют ArmBusinessEventArgs,
    /// и записывает их в журнал операций (USER_LOG).
    /// </summary>
    internal class BusinessEventsLogger
    {
        private ContractorSelf contractor;

        /// <summary>
        /// Logs free text under the messageLogCode code and does not go through the event path.
        /// </summary>
        public void SaveMessage(string Msg)
        {
            ARMLogger.Info(USER_LOG.Create(messageLogCode, Msg));
        }

        /// <summary>
        /// Each call adds another handler per event, so calling it twice logs every event twice.
        /// </summary>
        public void Attach()
        {
            var instance = typeof(BusinessLogicEvents).GetEvents();
            foreach (EventInfo ev in instance)
            {
                if (ev.EventHandlerType.IsGenericType)
                {
                    var tparams = ev.EventHandlerType.GetGenericArguments();
                    if (tparams.Length == 1)
                    {
                        // IsSubclassOf is false for ArmBusinessEventArgs itself, so events typed
                        // with exactly that class are not subscribed.
                        bool isARMEventArgs = tparams[0].IsSubclassOf(typeof(ArmBusinessEventArgs));

                        if (isARMEventArgs)
                        {
                            MethodInfo method = GetType().GetMethod("EventDefaultLog");
                            // Binding works because EventDefaultLog takes a base type of the
                            // event's argument type, which delegate parameter contravariance
                            // allows.
                            Delegate del = Delegate.CreateDelegate(ev.EventHandlerType, method);
                            ev.AddEventHandler(BusinessLogicEvents.Instance, del);
                        }
                    }
                }
            }
            contractor = DataSyncBL.Instance.ContractorSelf;
        }

        private void SaveDefaultLog(ArmBusinessEventArgs e)
        {
            USER_LOG ul;
            if (e is ChequeBEvent)
            {
                ul = DefaultChequeLog((ChequeBEvent)e);
            }
            else if (e is ChequeItemBEvent)
            {
                ul = DefaultChequeItemLog((ChequeItemBEvent)e);
            }
            else
            {
                ul = USER_LOG.Create(e.DbName, e.Description);
            }
            // The duration is copied for any event kind, after the type-specific builder has run.
            IDurationCompleteEventArgs idc = e as IDurationCompleteEventArgs;
            if (idc != null)
            {
                ul.DURATION = (decimal)idc.Duration;
            }
            ARMLogger.Info(ul);
        }

        public USER_LOG DefaultChequeItemLog(ChequeItemBEvent e)
        {
            var ul = USER_LOG.Create(e.DbName, e.Description);
            if (e.Item != null)
            {
                ul.GOODS_NAME = e.Name;
                ul.SUMM = (decimal)e.Sum;
                ul.QUANTITY = e.Quantity;
                // Without a cheque, the record keeps the id that USER_LOG.Create gave it.
                ul.ID_CHEQUE_GLOBAL = e.Item.Cheque != null ? e.Item.Cheque.ID_CHEQUE_GLOBAL : ul.ID_CHEQUE_GLOBAL;
                ul.ID_LOT_GLOBAL = e.Item.ID_LOT_GLOBAL;
                ul.DISCOUNT = (decimal)e.DiscountSum;
                ul.SGTINS = e.Item.KIZ_SGTINS;
            }

            return ul;
        }

        public USER_LOG DefaultChequeLog(ChequeBEvent e)
        {
            USER_LOG ul = USER_LOG.Create(e.DbName, e.Description);
            if (e.Item != null)
            {
                // CalculateFields is called before the fields below are read.
                e.Item.CalculateFields();
                ul.ID_CHEQUE_GLOBAL = e.Item.ID_CHEQUE_GLOBAL;
                ul.SUMM = (decimal)e.Sum;
                ul.STATE = e.Item.DOCUMENT_STATE_NAME;
                ul.DISCOUNT = e.Item.SUM_DISCOUNT;
            }
            return ul;
        }

        public static void EventDefaultLog(object sender, ArmBusinessEventArgs e)
        {
            Instance.SaveDefaultLog(e);
        }

        private static BusinessEventsLogger instance;
        public static BusinessEventsLogger Instance => instance ?? (instance = new BusinessEventsLogger());


        private string messageLogCode = "Message";

    }
}
