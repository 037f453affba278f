/*
 * Turns stored incoming exchange payloads into orders and pushes them onto a message queue.
 * Process takes the records the manager returns, parses each into orders, stamps every order with
 * its record's Id, pushes it, and then marks the record. A record stays unmarked only when an
 * exception escapes ProcessIncomingData or UpdateStatus. For push errors this happens only with
 * SQL errors. Parse errors and other push errors are logged and the record is still marked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models.IncomingData;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.EShop.ImportExport.Models.Orders;
using ralraRex.EShop.Interfaces.Interfaces;
using NLog;

namespace ralraRex.EShop.ImportExport
{
    public class IncomingDataProcessor
    {
        private readonly IIncomingDataManager _incomingDataManager;
        private readonly IQueue<IOrder> _messageQueue;
        private readonly IXmlBitrixParser _parser;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public IncomingDataProcessor(
            IQueue<IOrder> messageQueue,
            IIncomingDataManager incomingDataManager,
            IXmlBitrixParser parser
        )
        {
            if (messageQueue == null)
                throw new ArgumentNullException("messageQueue");
            if (incomingDataManager == null)
                throw new ArgumentNullException("incomingDataManager");
            if (parser == null)
                throw new ArgumentNullException("parser");
            _messageQueue = messageQueue;
            _incomingDataManager = incomingDataManager;
            _parser = parser;
        }

        public void Process()
        {
            var incomingData = _incomingDataManager.GetData();
            foreach (var data in incomingData)
            {
                try
                {
                    ProcessIncomingData(data);
                    // Runs only if processing did not throw. With IncomingDataManager, an unmarked
                    // record is returned again by the next GetData call.
                    _incomingDataManager.UpdateStatus(data.Id);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Обработка incomingData завершилась с ошибками. IdIncomingData = '{data.Id}'");
                }
            }
        }

        private void ProcessIncomingData(IncomingData incomingData)
        {
            IList<Order> orders;

            try
            {
                // A payload that fails to parse is logged and the method returns normally, so the
                // caller still marks the record and it is not retried.
                orders = _parser.Parse(incomingData.Data);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return;
            }

            foreach (var order in orders)
            {
                try
                {
                    order.IdIncomingData = incomingData.Id;
                    _messageQueue.Push(order);
                }
                catch (SqlException e)
                {
                    Logger.Error(e, $"Ошибка при messageQueue.Push. EXTERNAL_ID = '{order.Id}'");
                    throw;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Ошибка при messageQueue.Push. EXTERNAL_ID = '{order.Id}'");
                }
            }
        }
    }
}
