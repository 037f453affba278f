/*
 * Grid action that pushes pending orders to the remote service and updates order states there.
 * Execute reads two lists on the calling thread, unsent orders and unacknowledged ones. It hands
 * each list to its own background task and returns without waiting, and both tasks share the one
 * business-layer object. Each order has its own try block, so a failing order is logged and the
 * loop moves on. The public UpdateOrderState overloads send a given state for one or many orders,
 * then record a bind date against the order's global id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using ralraRex.MetaData.Core;
using ralraRex.NortaVel.Api;

namespace ralraRex.NortaVel.UI.Actions
{
    public class OrderSendAction : IPluginGridAction
    {
        NortavelBL bl = new NortavelBL(new MetaData.Server.DataService_BL().ConnectionString); 

        /// <summary>
        /// Settable so callers can replace the business layer that Execute and UpdateOrderState
        /// use.
        /// </summary>
        public NortavelBL Bl
        {
            get { return bl; }
            set { bl = value; }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            var unsent = bl.GetUnsentOrders();
            Task.Factory.StartNew(() =>
                  {
                      foreach (NortavelBL.NortavelOrder order in unsent)
                      {
                          try
                          {
                              var actions = new NortavelActions(bl.ConnectionString);
                              actions.SendOrder(order, null);
                              // Runs only after SendOrder returns without throwing, and stores the
                              // id, buyer token and XML held on the order object.
                              bl.UpdateOrderDetails(order.ID_NORTAVEL_ORDERS_GLOBAL, Convert.ToInt32(order.ORDER_ID),
                                  order.TOKEN_BUYER, order.ORDER_XML);
                          }
                          catch (Exception ex)
                          {
                              Logger.Error("Произошла ошибка при  заказе в Здравсити:" + Environment.NewLine + ex.ToString());
                          }
                      }
                  });

            var unAcked = bl.GetUnAckedOrders();
            Task.Factory.StartNew(() =>
            {
                foreach (NortavelBL.NortavelOrder order in unAcked)
                {
                    try
                    {
                        Logger.Info("Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: " +
                                    order.ORDER_ID);
                        var api = new NortavelWebApi(new NortavelSettings(""));
                        // ORDER_ID must parse as an int here. A non-numeric id throws, is logged
                        // below, and leaves the bind date unset for that order.
                        api.UpdateOrderState((long)(int.Parse(order.ORDER_ID)), 5, "");
                        Logger.Info("Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: " +
                                    order.ORDER_ID + " - Успешно");
                        bl.UpdateBindDate(order.ID_NORTAVEL_ORDERS_GLOBAL);
                    }

                    catch (Exception ex)
                    {
                        Logger.Error("Произошла ошибка при смене статуса интернет-заказа:" + Environment.NewLine + ex.ToString());
                    }
                }
            });
        }

        public void UpdateOrderStateTask(string orderNumber, int state, string logMessageAfterUpdate)
        {
            // Fire-and-forget: the task is not returned, and UpdateOrderState catches its own
            // exceptions, so the caller never sees a failure.
            Task.Factory.StartNew(() =>
            {
                NortavelBL.NortavelOrder order = new NortavelBL.NortavelOrder();
                order.ORDER_ID = orderNumber;
                UpdateOrderState(order, state, logMessageAfterUpdate);
            });
        }

        public void UpdateOrderState(NortavelBL.NortavelOrder item, int state, string logMessageAfterUpdate)
        {
            try
            {
                Logger.Info(
                    $"Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: {item.ORDER_ID}");
                var api = new NortavelWebApi(new NortavelSettings(""));
                api.UpdateOrderState(api.ParseTaltaliaOrder(item.ORDER_ID), state, "");

                if (!string.IsNullOrEmpty(logMessageAfterUpdate))
                {
                    Logger.Info($"{logMessageAfterUpdate} Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: {item.ORDER_ID} - Успешно");
                }
                Logger.Info(
                    $"Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: {item.ORDER_ID} - Успешно");
                // When the global id is Guid.Empty, the row is looked up by ORDER_ID instead. If
                // that lookup finds nothing, the state change has still been sent but no bind date
                // is written.
                if (item.ID_NORTAVEL_ORDERS_GLOBAL != Guid.Empty)
                {
                    bl.UpdateBindDate(item.ID_NORTAVEL_ORDERS_GLOBAL);
                }
                else
                {
                    var id = bl.IdOrderGlobalByOrderId(item.ORDER_ID);

                    if (id.HasValue) bl.UpdateBindDate(id.Value);
                }
            }

            catch (Exception ex)
            {
                Logger.Error("Произошла ошибка при смене статуса интернет-заказа:" + Environment.NewLine + ex);
            }
        }

        /// <summary>
        /// Runs one item after another on the calling thread. Each item's errors are caught inside
        /// the single-item overload, so one failure does not stop the rest.
        /// </summary>
        public void UpdateOrderState(IEnumerable<NortavelBL.NortavelOrder> items, int state, string logMessageAfterUpdate)
        {
            foreach (NortavelBL.NortavelOrder item in items)
            {
                UpdateOrderState(item, state, logMessageAfterUpdate);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
           return row != null;
        }
    }
}
