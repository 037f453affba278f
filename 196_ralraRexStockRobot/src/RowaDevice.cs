/*
 * Drives a Rowa stock robot over TCP. Public calls build Rowa commands, and a background send
 * thread serializes them one at a time onto an AsyncTcpClient, waiting for the write callback
 * before it sends the next. Incoming text is split into <WaWi> messages in OnDataReaded, filtered
 * by requester number and queued. A background receive thread passes each message to Check, which
 * either wakes a caller blocked on a ManualResetEvent (diagnostic, quantity, lot quantity, pick
 * order) or answers the robot directly with a new command, mostly during stock-input sessions. A
 * 15-second timer retries the connection while disconnected and is stopped once the client reports
 * a connection, and ActiveOrders holds pick orders that are still waiting for the robot's answer.
 */
namespace ralraRex.StockRobot
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;
    using System.Threading;
    using Common;
    using Common.Data.Base;
    using Common.Data.Business;
    using Common.Enum;
    using Common.Events;
    using Common.Exceptions;
    using Common.Interfaces;
    using Common.Result;
    using CommonEx;
    using CommonEx.Series.New.BusinessObject;
    using CommonEx.Series.New.Server;
    using Kiz.Extensions;
    using Rowa;
    using Rowa.Base;
    using Rowa.Commands;
    using System.Timers;
    using ralraRex.StockRobot.Client;
    using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
    using ralraRex.StockRobot.Rowa.Messages;
    using ralraRex.StockRobot.Utils;

    /// <summary>
    /// The Rowa device.
    /// </summary>
    internal sealed class RowaDevice : IDevice
    {
        #region Constants

        /// <summary>
        /// The read buffer length.
        /// </summary>
        private const int DefaultClientReadBufferLength = 1048576;

        /// <summary>
        /// The type name.
        /// </summary>
        private const string TypeName = "ROWA";
        #endregion

        #region Fields

        /// <summary>
        /// Send clears this after each write, and OnDataWritted, OnClientWriteException or
        /// OnConnected set it again, so Send writes one command and then waits for one of those
        /// callbacks before it dequeues the next.
        /// </summary>
        private bool _canSend = true;

        /// <summary>
        /// OnElapsed clears this when it starts a connection attempt, and OnClientConnectException
        /// or OnDisconnected set it again, so a timer tick does not start a second attempt while
        /// one is still pending.
        /// </summary>
        private bool _canConnect = true;

        /// <summary>
        /// The address.
        /// </summary>
        private readonly IPAddress _address;

        /// <summary>
        /// The robot settings.
        /// </summary>
        private readonly IRobotSettings _robotSettings;

        /// <summary>
        /// The command queue.
        /// </summary>
        private readonly BlockingQueue<BaseCommand> _commands;

        /// <summary>
        /// The message queue.
        /// </summary>
        private readonly BlockingQueue<BaseMessage> _messages;

        /// <summary>
        /// The timer.
        /// </summary>
        private readonly System.Timers.Timer _timer;

        /// <summary>
        /// The Lot model object.
        /// </summary>
        private readonly LotModel _lotModel;

        /// <summary>
        /// The async wait event.
        /// </summary>
        private ManualResetEvent _aDialogResetEvent;

        /// <summary>
        /// The dialog.
        /// </summary>
        private IDialog _dialog;

        /// <summary>
        /// The async TCP client.
        /// </summary>
        private AsyncTcpClient _client;

        /// <summary>
        /// The connected.
        /// </summary>
        private bool _connected;

        /// <summary>
        /// The rowa robot class object.
        /// </summary>
        private readonly RowaDeviceBL _rowaDeviceBl;

        /// <summary>
        /// The dictionary of series like global id plus movement
        /// </summary>
        private readonly Dictionary<Guid, SERIES> _seriesDictionary;

        /// <summary>
        /// The active orders dictionary.
        /// </summary>
        private Dictionary<int, Document> _activeOrders;

        /// <summary>
        /// The received text after the last closing tag, kept until the next read.
        /// </summary>
        private string _readBuffer = string.Empty;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RowaDevice" /> class.
        /// </summary>
        /// <param name="robotSettings">
        /// The robot settings.
        /// </param>
        public RowaDevice(IRobotSettings robotSettings)
        {
            // ActiveOrders is assigned through its private setter. PickOrder,
            // GetAvailableItemsToUnload and the pick-order handler all lock on this dictionary
            // object when they change or enumerate it.
            ActiveOrders = new Dictionary<int, Document>();
            _robotSettings = robotSettings;
            _lotModel = new LotModel();
            _rowaDeviceBl = new RowaDeviceBL();
            // When UseIPAddress is set and the text parses, InitializeClient connects by _address.
            // If parsing fails, TryParse leaves _address null and the host name is used instead.
            if (robotSettings.UseIPAddress)
            {
                IPAddress.TryParse(robotSettings.IPAddress, out _address);
            }

            _commands = new BlockingQueue<BaseCommand>();
            _messages = new BlockingQueue<BaseMessage>();
            _seriesDictionary = new Dictionary<Guid, SERIES>();
            _timer = new System.Timers.Timer();
            // The reconnect interval is in milliseconds. While disconnected, every 15000 ms tick
            // calls OnElapsed, which starts a new attempt only if none is pending.
            _timer.Interval = 15000;
            _timer.Elapsed += OnElapsed;
            _timer.Start();

            // Both loops run forever on background threads and poll their queues every 100 ms, so
            // they end only when the process exits.
            var sendThread = new Thread(Send) { IsBackground = true };
            sendThread.Start();

            var reciveThread = new Thread(Recive) { IsBackground = true };
            reciveThread.Start();

            // Starts the first connection attempt at once instead of after the first timer tick.
            // The queues and worker threads already exist, so the client's callbacks can use them.
            OnElapsed(null, null);
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The connected event.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// The disconnected event.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// The progress event.
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// The progress articles event.
        /// </summary>
        public event ProgressEventHandler ProgressGetArticles;

        /// <summary>
        /// The get quantity event.
        /// </summary>
        private event ReadDialogEventHandler GetQuantityEvent;

        /// <summary>
        /// The get lots quantity event.
        /// </summary>
        private event ReadDialogEventHandler GetLotQuantityEvent;

        /// <summary>
        /// The get diagnostic event.
        /// </summary>
        private event ReadDialogEventHandler GetDiagnosticEvent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets IsConnected.
        /// </summary>
        bool IDevice.IsConnected
        {
            // Follows the last Connected or Disconnected callback from the TCP client. Every
            // request method checks it first and returns NotConnected without queueing anything
            // when it is false.
            get { return _connected; }
        }

        /// <summary>
        /// Gets the ActiveOrders.
        /// </summary>
        public Dictionary<int, Document> ActiveOrders
        {
            // Keys are the order numbers passed to PickOrder, and each value holds the document id
            // and the requested lots until the robot answers that order.
            get { return _activeOrders; }

            private set { _activeOrders = value; }
        }

        /// <summary>
        /// Gets the diagnostic.
        /// </summary>
        /// <returns>
        /// The <see cref="DiagnosticResult"/>.
        /// </returns>
        IDiagnosticResult IDevice.Diagnostic()
        {
            // Uses the request and response pattern shared with GetQuantity and GetLotQuantity. It
            // subscribes a handler to a private event, queues the command, then blocks the caller
            // until the receive thread raises the event through Check or the timeout passes.
            var result = new DiagnosticResult();
            if (!_connected)
            {
                result.ResultType = DiagnosticResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, "Diagnostic Not Connected");
                return result;
            }

            var resetEvent = new ManualResetEvent(false);
            IDialog dialog = null;
            // The handler runs on the receive thread, stores the reply in the captured local and
            // releases the waiting caller. Any SMessage answers it, because no field is compared.
            ReadDialogEventHandler handler =
                e =>
                    {
                        dialog = e.Dialog;
                        resetEvent.Set();
                    };
            // Subscribing before the command is queued means a reply that arrives quickly still
            // finds the handler.
            GetDiagnosticEvent += handler;
            var command = new SCommand
            {
                RequesterNumber = (int)RobotManager.Instance.RequesterNumber
            };
            _commands.Enqueue(command);
            // WaitOne returns false if no SMessage arrives within DiagnosticTimeout.
            var isSuccess = resetEvent.WaitOne(_robotSettings.DiagnosticTimeout);
            if (isSuccess)
            {
                var message = (SMessage)dialog;
                // The robot's State value is cast straight to DiagnosticResultType, so the result
                // is only meaningful while the two enumerations share numeric values.
                result.ResultType = (DiagnosticResultType)message.State;
                Raise.Event(Progress, this, message.State.ToString());
            }
            else
            {
                result.ResultType = DiagnosticResultType.NotReady;
                // A timeout is reported as NotReady and also raises Disconnected to listeners,
                // while _connected is left unchanged here.
                Raise.Event(Disconnected, this, EventArgs.Empty);
                Logger.Instance.Add(LogType.Info, "Diagnostic Timeout ");
            }

            // Unsubscribing keeps later replies from reaching a handler whose caller has already
            // returned.
            GetDiagnosticEvent -= handler;
            return result;
        }

        /// <summary>
        /// The get quantity.
        /// </summary>
        /// <param name="lot">
        /// The lot.
        /// </param>
        /// <returns>
        /// The <see cref="QuantityResult"/>.
        /// </returns>
        IQuantityResult IDevice.GetQuantity(ILot lot)
        {
            var result = new QuantityResult { Lot = lot };
            if (!_connected)
            {
                result.ResultType = QuantityResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, string.Format("GetQuantity Not Connected Barcode: {0}", lot.BarCode));
                return result;
            }

            var resetEvent = new ManualResetEvent(false);
            IDialog dialog = null;
            // Only a BMessage whose BarCode equals the requested lot's barcode releases this
            // caller, and replies for other barcodes are ignored. This lets concurrent GetQuantity
            // calls for different lots each wait for their own answer.
            ReadDialogEventHandler handler = e =>
                {
                    var message = (BMessage)e.Dialog;
                    if (message.BarCode != lot.BarCode)
                    {
                        return;
                    }

                    dialog = e.Dialog;
                    resetEvent.Set();
                };
            GetQuantityEvent += handler;
            var command = new BCommand
            {
                RequesterNumber = (int)RobotManager.Instance.RequesterNumber,
                BarCode = lot.BarCode
            };
            _commands.Enqueue(command);
            // Shares GetQuantityTimeout with GetLotQuantity.
            var isSuccess = resetEvent.WaitOne(_robotSettings.GetQuantityTimeout);
            if (isSuccess)
            {
                var message = (BMessage)dialog;
                // Quantity is taken from the robot's total, and each record becomes an item with
                // its own expiration date and quantity. For example, records (date A, 2) and (date
                // B, 3) give two items next to the message's total.
                result.ResultType = QuantityResultType.Valid;
                result.Quantity = message.Quantity;
                foreach (var liquid in message.Records)
                {
                    var item = new QuantityResultItem { ExpirationDate = liquid.Date, Quantity = liquid.Quantity };
                    result.Items.Add(item);
                }

                Logger.Instance.Add(LogType.Info, string.Format("{0}:{1}", result.Lot.GoodsName, result.Quantity));
            }
            else
            {
                result.ResultType = QuantityResultType.Timeout;
                Logger.Instance.Add(LogType.Info, string.Format("GetQuantity Timeout Barcode: {0}", lot.BarCode));
            }

            GetQuantityEvent -= handler;
            return result;
        }

        /// <summary>
        /// The get lot quantity.
        /// </summary>
        /// <param name="orderNumber">
        /// The order Number.
        /// </param>
        /// <param name="lot">
        /// The lot.
        /// </param>
        /// <returns>
        /// The <see cref="QuantityResult"/>.
        /// </returns>
        public IQuantityResult GetLotQuantity(int orderNumber, ILot lot)
        {
            var result = new QuantityResult { Lot = lot };
            if (!_connected)
            {
                result.ResultType = QuantityResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, string.Format("GetLotQuantity Not Connected Barcode: {0}", lot.BarCode));
                return result;
            }

            var resetEvent = new ManualResetEvent(false);
            IDialog dialog = null;
            // A VMessage releases this caller only when its OrderNumber equals the orderNumber
            // argument.
            ReadDialogEventHandler handler = e =>
                {
                    var message = (VMessage) e.Dialog;
                    if (message.OrderNumber != orderNumber)
                    {
                        return;
                    }
                    dialog = e.Dialog;
                    resetEvent.Set();
                };
            GetLotQuantityEvent += handler;
            // Batch number and external id are sent only for lots that use batch accounting.
            // Otherwise both are empty strings and the query goes by barcode alone.
            var command = new VCommand
            {
                RequesterNumber = (int)RobotManager.Instance.RequesterNumber,
                BarCode = lot.BarCode,
                BatchNumber = lot.UseBatchAccounting ? lot.DocumentCode : string.Empty,
                ExternalIdCode = lot.UseBatchAccounting ? lot.InternalBarcode : string.Empty                
            };
            _commands.Enqueue(command);
            var isSuccess = resetEvent.WaitOne(_robotSettings.GetQuantityTimeout);
            if (isSuccess)
            {
                var message = (VMessage)dialog;
                result.ResultType = QuantityResultType.Valid;
                // Quantity is recounted from the records, each of which counts as one pack with
                // quantity 1. Three records give Quantity 3, whatever totals the message holds.
                result.Quantity = 0;
                foreach (var liquid in message.Records)
                {
                    var item = new QuantityResultItem { ExpirationDate = liquid.Date, Quantity = 1 };
                    result.Items.Add(item);
                    result.Quantity ++;
                }

                Logger.Instance.Add(LogType.Info, string.Format("{0}:{1}", result.Lot.GoodsName, result.Quantity));
            }
            else
            {
                result.ResultType = QuantityResultType.Timeout;
                Logger.Instance.Add(LogType.Info, string.Format("GetLotQuantity Timeout Barcode: {0}", lot.BarCode));
            }

            GetLotQuantityEvent -= handler;
            return result;
        }

        /// <summary>
        /// The pick order.
        /// </summary>
        /// <param name="orderNumber">
        /// The order number.
        /// </param>
        /// <param name="outputNumber">
        /// The output number.
        /// </param>
        /// <param name="orders">
        /// The orders.
        /// </param>
        /// <param name="pickedLots">
        /// The picked lots.
        /// </param>
        /// <param name="idDocument">
        /// The idDocument.
        /// </param>
        /// <returns>
        /// The <see cref="PickOrderResult"/>.
        /// </returns>
        IPickOrderResult IDevice.PickOrder(int orderNumber, int outputNumber, List<ILot> orders, ref List<ILot> pickedLots, Guid idDocument)
        {
            // Unlike the other requests, this holds a lock on _robotSettings for the whole
            // exchange, so only one PickOrder call waits at a time. _aDialogResetEvent and _dialog
            // are single shared slots that RowaDevicePickOrderEvent fills.
            var result = new PickOrderResult();
            if (!_connected)
            {
                result.ResultType = PickOrderResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, "PickOrder Not Connected");
                return result;
            }

            // ReSharper disable InconsistentlySynchronizedField
            lock (_robotSettings)
            {
                // A new unsignaled event is created for each order, so this call waits for its own
                // completion signal.
                _aDialogResetEvent = new ManualResetEvent(false);
                var document = new Document { IdDocument = idDocument, Orders = orders };
                lock (ActiveOrders)
                {
                    // The order is registered before the command is queued so that
                    // RowaDevicePickOrderEvent can find it by order number. Add throws
                    // ArgumentException if the same order number is already active.
                    ActiveOrders.Add(orderNumber, document);
                } 
                var command = new ACommand();
                command.RequesterNumber = ((int)RobotManager.Instance.RequesterNumber);
                command.OrderNumber = orderNumber;
                command.OutputNumber = outputNumber;
                command.Priority = ACommandPriority.Medium;
                var records = new List<ACommandRecord>();
                foreach (var lot in orders)
                {
                    var record = new ACommandRecord();
                    // Records carry no barcode. The quantity is converted to int, and the batch
                    // number and external id are filled only for batch-accounted lots.
                    record.BarCode = null;
                    record.Quantity = Convert.ToInt32(lot.Quantity);
                    record.BatchNumber = lot.UseBatchAccounting ? lot.DocumentCode : string.Empty;
                    record.ExternalIdCode = lot.UseBatchAccounting ? lot.InternalBarcode : string.Empty;
                    records.Add(record);
                }

                command.Records = records;
                _commands.Enqueue(command);
                // Listeners are told the pick has started once the command is queued, before any
                // answer arrives.
                StockRobotEvents.Instance.OnStockRobotPickStartEvent(new StockRobotPickStartEventArgs(orders));
                // Blocks with no timeout until RowaDevicePickOrderEvent stores the answer in
                // _dialog and sets this event.
                var isSuccess = _aDialogResetEvent.WaitOne();
                if (isSuccess)
                {
                    var message = (AMessage)_dialog;
                    switch (message.OrderState)
                    {
                        case AMessageState.OrderCompleted:
                            // pickedLots, a ref parameter, is replaced only on OrderCompleted. For
                            // the other states the caller's list is left as it was.
                            pickedLots = new List<ILot>();
                            foreach (var record in message.Records)
                            {
                                var lot = new Lot();
                                lot.InternalBarcode = record.ExternalIdCode;
                                lot.Quantity = record.Quantity;
                                lot.DocumentCode = record.BatchNumber;
                                lot.OrderNumber = orderNumber;
                                pickedLots.Add(lot);
                            }

                            // An empty record list means the robot completed the order without
                            // delivering anything. Otherwise CheckPickedAll compares the requested
                            // lots with the delivered ones to choose between Partial and OK.
                            if (message.Records.Count != 0)
                            {
                                var isSuccessPick = CommonBL.CheckPickedAll(orders, pickedLots, StockRobotSetting.RobotType.ROWA);
                                if (!isSuccessPick)
                                {
                                    result.ResultType = PickOrderResultType.Partial;
                                    Logger.Instance.Add(LogType.Info, string.Format("Partial pick order {0}", orderNumber));
                                }
                                else
                                {
                                    result.ResultType = PickOrderResultType.OK;
                                    Logger.Instance.Add(LogType.Info, string.Format("OK Pick order {0}", orderNumber));
                                }
                            }
                            else
                            {
                                result.ResultType = PickOrderResultType.NoPicked;
                                Logger.Instance.Add(LogType.Info, string.Format("No picked orders {0}", orderNumber));
                            }

                            break;
                        case AMessageState.Canceled:
                            result.ResultType = PickOrderResultType.Canceled;
                            Logger.Instance.Add(LogType.Info, string.Format("Canceled Pick order {0}", orderNumber));
                            break;
                        case AMessageState.QueueFull:
                            result.ResultType = PickOrderResultType.QueueFull;
                            Logger.Instance.Add(LogType.Info, string.Format("QueueFull Pick order {0}", orderNumber));
                            break;
                    }
                }
                else
                {
                    result.ResultType = PickOrderResultType.Timeout;
                    Logger.Instance.Add(LogType.Info, string.Format("Pick order Timeout OrderNumber: {0}", orderNumber));
                }
            }
            // ReSharper restore InconsistentlySynchronizedField
            return result;
        }
        #endregion

        #region Public Methods And Operators

        /// <summary>
        /// The get articles.
        /// </summary>
        /// <returns>
        /// The <see cref="GetArticlesResult"/>.
        /// </returns>
        public IGetArticlesResult GetArticles()
        {
            // Not implemented for this device, so every call throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Возвращает доступные позиции/остатки для выгрузки.
        /// </summary>
        /// <param name="allLots">доступные для выгрузки позиции, выбранные пользователем для перемещения.</param>
        /// <returns>остатки позиций.</returns>
        public IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots)
        {
            // Subtracts the quantities already reserved by active pick orders from the lots the
            // user selected. For example, with 10 units of a lot selected and active orders
            // reserving 3 and 4 of the same InternalBarcode and DocumentCode, the reserved total
            // is 7 and a copy with quantity 3 is returned.
            var result = new List<ILot>();
            var takenLots = new List<Lot>();
            // Null or empty input returns an empty list without taking the lock.
            if (allLots == null || allLots.Count == 0)
            {
                return result;
            }

            // The lock keeps PickOrder and the pick-order handler from changing ActiveOrders while
            // it is enumerated.
            lock (ActiveOrders)
            {
                foreach (var document in ActiveOrders)
                {
                    // Each element is cast to Lot, so the orders must hold Lot instances. Lots are
                    // keyed by InternalBarcode together with DocumentCode. The first occurrence is
                    // added through Copy<Lot>(), and later occurrences add their quantity to that
                    // entry.
                    foreach (Lot order in document.Value.Orders)
                    {
                        var lot = takenLots.Find(l => l.InternalBarcode.Equals(order.InternalBarcode) && l.DocumentCode.Equals(order.DocumentCode));
                        if (lot != null)
                        {
                            lot.Quantity += order.Quantity;
                        }
                        else
                        {
                            takenLots.Add(order.Copy<Lot>());
                        }
                    }
                }
            }

            // Each selected lot is looked up in the reserved totals by the same key pair.
            foreach (Lot aLot in allLots)
            {
                var lot = takenLots.Find(l => l.InternalBarcode.Equals(aLot.InternalBarcode) && l.DocumentCode.Equals(aLot.DocumentCode));
                if (lot == null)
                {
                    result.Add(aLot); //мест нет, возвращаем все
                }
                else
                {
                    // A lot whose reserved total covers the requested quantity is left out.
                    // Otherwise the quantity left after the reserved total is returned.
                    if (lot.Quantity < aLot.Quantity)
                    {
                        var rest = aLot.Copy<Lot>();
                        rest.Quantity = aLot.Quantity - lot.Quantity;
                        result.Add(rest);
                    }
                }
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The initialize client.
        /// </summary>
        private void InitializeClient()
        {
            // clean up
            if (_client != null)
            {
                // Handlers are detached from the previous client before it is replaced, so its
                // callbacks no longer change this device's state.
                _client.Connected -= OnConnected;
                _client.Disconnected -= OnDisconnected;
                _client.DataReaded -= OnDataReaded;
                _client.DataWritted -= OnDataWritted;
                _client.ClientConnectException -= OnClientConnectException;
                _client.ClientWriteException -= OnClientWriteException;
            }

            // A parsed IP address takes precedence, otherwise HostName is used. Both paths use
            // UTF-8 and a read buffer of 1048576 bytes (1 MiB).
            _client = _address != null
                          ? new AsyncTcpClient(_address, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength)
                          : new AsyncTcpClient(_robotSettings.HostName, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength);
            _client.Connected += OnConnected;
            _client.Disconnected += OnDisconnected;
            _client.DataReaded += OnDataReaded;
            _client.DataWritted += OnDataWritted;
            _client.ClientConnectException += OnClientConnectException;
            _client.ClientWriteException += OnClientWriteException;
            // Connect reports its outcome through the Connected or ClientConnectException
            // handlers, which is why they are attached first.
            _client.Connect();
        }

        /// <summary>
        /// The send.
        /// </summary>
        private void Send()
        {
            // Runs on the background send thread. Each pass writes at most one command, and only
            // when the previous write has been acknowledged (_canSend), the queue is not empty and
            // the client is connected. Otherwise the command stays queued for a later pass.
            BaseCommand command;
            string message;
            while (true)
            {
                try
                {
                    lock (_commands)
                    {
                        if (_canSend)
                        {
                            if (_commands.Count != 0 && _connected)
                            {
                                command = _commands.Dequeue();

                                // _canSend is cleared before the write, so a DataWritted callback
                                // that fires during Write sets it back instead of being
                                // overwritten afterwards.
                                _canSend = false;
                                message = RowaSerialization.Serialize(command);
                                _client.Write(message);
                                Logger.Instance.Add(LogType.Sent, message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing serialize or write is logged and the loop continues. The dequeued
                    // command is not requeued, and _canSend stays false until a write callback or
                    // a reconnection sets it.
                    Logger.Instance.Add(LogType.Error, ex.ToString());
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The receive.
        /// </summary>
        private void Recive()
        {
            // Runs on the background receive thread and handles one queued message per 100 ms
            // pass. All of Check, including the handlers of waiting callers, therefore runs here
            // rather than on the socket callback.
            while (true)
            {
                try
                {
                    lock (_messages)
                    {
                        if (_messages.Count != 0)
                        {
                            // An exception from Check is logged and that message is dropped, and
                            // the loop keeps running.
                            Check(_messages.Dequeue());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Add(LogType.Error, ex.ToString());
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The check.
        /// </summary>
        /// <param name="dialog">
        /// The dialog.
        /// </param>
        private void Check(BaseMessage dialog)
        {
            // Dispatches by concrete message type, and the first matching type handles the message
            // and returns. Replies to pending requests are raised on their private events, while
            // PMessage and IMessage are answered here by queueing commands for the send thread.
            if (dialog is SMessage)
            {
                Raise.Event(GetDiagnosticEvent, (IDialog)dialog);
                return;
            }

            if (dialog is BMessage)
            {
                Raise.Event(GetQuantityEvent, (IDialog)dialog);
                return;
            }

            if (dialog is VMessage)
            {
                Raise.Event(GetLotQuantityEvent, (IDialog)dialog);
                return;
            }

            if (dialog is AMessage)
            {
                var message = (AMessage)dialog;
                // Only these four order states are forwarded, and any other AMessage state is
                // dropped.
                if (message.OrderState == AMessageState.OrderCompleted || message.OrderState == AMessageState.Canceled
                    || message.OrderState == AMessageState.QueueFull || message.OrderState == AMessageState.ChangeOfQuantity)
                {
                    RowaDevicePickOrderEvent(new ReadDialogArgs(dialog));
                }

                return;
            }

            if (dialog is PMessage)
            {
                var message = (PMessage)dialog;
                // When LotModel.GetByBarcode finds no item, the robot gets no reply to this
                // message.
                var item = LotModel.GetByBarcode(message.BarCode);
                if (item != null)
                {
                    // The reply carries the requester number from the incoming message and the
                    // item's internal barcode, name, type and unit, with EAN13 as the code type.
                    var command = new PCommand
                    {
                        RequesterNumber = message.RequesterNumber,
                        BarCode = item.InternalBarcode,
                        ItemName = item.GoodsName,
                        ItemType = item.ItemType,
                        ItemUnit = item.ItemUnit,
                        EAN = EANType.EAN13
                    };
                    _commands.Enqueue(command);
                }

                return;
            }

            if (dialog is IMessage)
            {
                var message = (IMessage)dialog;
                // The length rule is skipped for the literal delivery number "Ruecklaeufer" and
                // for stock-return requests. Otherwise the number, after Ч, then Д, then
                // whitespace are trimmed from both ends, must be 3 to 9 characters long. For
                // example, "Д12" trims to "12", which has length 2 and is refused.
                if (message.DeliveryNumber != "Ruecklaeufer" && message.State != IMessageState.StockInputRequestStockReturn)
                {
                    if (message.DeliveryNumber.Trim('Ч').Trim('Д').Trim().Length < 3 || message.DeliveryNumber.Trim('Ч').Trim('Д').Trim().Length > 9)
                    {
                        var command = new ICommand(message)
                        {
                            State = ICommandState.ArticleMayNotToBeInput,
                            Text = "Некорректное количество введенных символов для номера документа. От 3 до 9 символов."
                        };
                        _commands.Enqueue(command);
                        return;
                    }
                }
                // When all three lookups return -1 and the number is not "Ruecklaeufer", the
                // message is refused before any state-specific handling.
                var incomingMovementInfo = CommonBL.GetIdMovementByDeliveryNumber(message.DeliveryNumber);
                var idMovementInfo = incomingMovementInfo.KvPair;
                var idCheque = CommonBL.GetIdChequeByDeliveryNumber(message.DeliveryNumber);
                var idActReturn = CommonBL.GetIdActReturnByDeliveryNumber(message.DeliveryNumber);
                if (idCheque == -1 && idActReturn == -1 && idMovementInfo.Key == -1 && message.DeliveryNumber != "Ruecklaeufer")
                {
                        var command = new ICommand(message)
                        {
                            State = ICommandState.ArticleMayNotToBeInput,
                            Text = "Не найден документ. Введите полный номер документа"
                        };
                        _commands.Enqueue(command);
                        return;
                }

                // Delivery numbers prefixed with Д that carry an article go to act-return
                // handling. The prefix is removed before GetActReturnInfo looks up the barcode.
                if (message.DeliveryNumber.StartsWith("Д") && message.State == IMessageState.StockInputArticle)
                {
                    var command = new ICommand(message);
                    var info = _lotModel.GetActReturnInfo(message.DeliveryNumber.Substring(1), message.BarCode);
                    // The helpers are passed _commands, and when either returns false this method
                    // returns without queueing its own command.
                    if (!RowaDeviceBL.CheckNullBarcodeCommand(command, info.InternalBarcode, _commands))
                    {
                        return;
                    }

                    if (!RowaDeviceBL.CheckNullDateCommand(command, info.BestBefore, _commands))
                    {
                        return;
                    }

                    var count = CommonBL.GetInputLotsCount(message.DeliveryNumber, message.ExternalIdCode,
                        idMovementInfo, idActReturn, idCheque);
                    // Refused when the packs already input for this external id reach the act's
                    // quantity (for example, quantity 2 with 2 already counted), or when no
                    // act-return id was found.
                    if (count >= info.Quantity || idActReturn == -1)
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Все товары с таким ШК по этому акту возврата уже загружены.";
                        _commands.Enqueue(command);
                        return;
                    }

                    // On acceptance the robot receives the lot's internal barcode as external id,
                    // its mnemocode as batch number and its best-before date.
                    if (!string.IsNullOrEmpty(info.InternalBarcode) && info.BestBefore != null)
                    {
                        command.State = ICommandState.ArticleMayBeInput;
                        command.ExternalIdCode = info.InternalBarcode;
                        command.BatchNumber = info.Mnemocode;
                        command.Text = string.Empty;
                        command.Date = info.BestBefore.Value;
                    }
                    else
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Товар с заданным ШК не найден в указанном акте возврата, либо превышено количество товара.";
                    }

                    _commands.Enqueue(command);
                    return;
                }

                // Same sequence as the Д branch, for Ч-prefixed cheque returns, with the cheque id
                // checked in place of the act-return id.
                if (message.DeliveryNumber.StartsWith("Ч") && message.State == IMessageState.StockInputArticle)
                {
                    var command = new ICommand(message);
                    var info = _lotModel.GetChequeReturnInfo(message.DeliveryNumber.Substring(1), message.BarCode);
                    if (!RowaDeviceBL.CheckNullBarcodeCommand(command, info.InternalBarcode, _commands))
                    {
                        return;
                    }

                    if (!RowaDeviceBL.CheckNullDateCommand(command, info.BestBefore, _commands))
                    {
                        return;
                    }

                    var count = CommonBL.GetInputLotsCount(message.DeliveryNumber, message.ExternalIdCode,
                        idMovementInfo, idActReturn, idCheque);
                    if (count >= info.Quantity || idCheque == -1)
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Все товары с таким ШК по этому чеку возврата уже загружены.";
                        _commands.Enqueue(command);
                        return;
                    }

                    if (!string.IsNullOrEmpty(info.InternalBarcode) && info.BestBefore != null)
                    {
                        command.State = ICommandState.ArticleMayBeInput;
                        command.ExternalIdCode = info.InternalBarcode;
                        command.BatchNumber = info.Mnemocode;
                        command.Text = string.Empty;
                        command.Date = info.BestBefore.Value;
                    }
                    else
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Товар с заданным ШК не найден в указанном чеке.";
                    }

                    _commands.Enqueue(command);
                    return;
                }

                //обработка возврата выданных заказов. на случай если мы сделали возврат, но не пересигнализировали.
                if (message.State == IMessageState.StockInputRequestStockReturn)
                {
                    // Stock-return requests are answered from the robot pick-order info for the
                    // scanned barcode, with no count check.
                    var command = new ICommand(message);
                    var info = _lotModel.GetRobotPickOrderInfo(message.BarCode);
                    if (!RowaDeviceBL.CheckNullBarcodeCommand(command, info.InternalBarcode, _commands))
                    {
                        return;
                    }

                    if (!RowaDeviceBL.CheckNullDateCommand(command, info.BestBefore, _commands))
                    {
                        return;
                    }

                    if (!string.IsNullOrEmpty(info.InternalBarcode) && info.BestBefore != null)
                    {
                        command.State = ICommandState.ArticleMayBeInput;
                        command.ExternalIdCode = info.InternalBarcode;
                        command.BatchNumber = info.Mnemocode;
                        command.Text = string.Empty;
                        command.Date = info.BestBefore.Value;
                    }
                    else
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Товар с заданным ШК не найден в списке выгруженных товаров.";
                    }

                    _commands.Enqueue(command);
                    return;
                }

                if (!RowaDeviceBL.RobotCheckDocumentStore(idMovementInfo.Key, _robotSettings.IdStore) && message.State == IMessageState.StockInputRequestStockReturn)
                    {
                        var command = new ICommand(message)
                        {
                            State = ICommandState.ArticleMayNotToBeInput,
                            Text = "Выбранный документ не соответствует складу робота."
                        };
                        _commands.Enqueue(command);
                        return;
                    }

                // A new delivery runs all three input-session preparations and flushes the series
                // dictionary before the code decides whether the session may open.
                if (message.State == IMessageState.StartNewDelivery)
                {
                    CommonBL.PrepareInputSessionForMovement();
                    CommonBL.PrepareInputSessionForActReturn();
                    CommonBL.PrepareInputSessionForChequeReturn();
                    CommonBL.SafeAndCleanSeriesDictionary(_seriesDictionary);
                    var command = new ICommand(message);
                    // Movement ids -1 and -2 both count as no movement, and cheque and act-return
                    // ids of -1 become null.
                    var movementData= idMovementInfo.Key != -1 && idMovementInfo.Key != -2 ? (KeyValuePair<long?, Guid>?)new KeyValuePair<long?, Guid>(idMovementInfo.Key, idMovementInfo.Value) : null;
                    long? chequeId = idCheque == -1 ? null : (long?)idCheque;
                    long? actReturnId = idActReturn == -1 ? null : (long?)idActReturn;
                    if (movementData != null || chequeId != null || actReturnId != null)
                    {
                        command.State = ICommandState.ArticleMayBeInput;
                        command.Text = "Сессия загрузки открыта.";
                    }

                    // When neither a cheque nor an act return matched, the movement id alone
                    // decides and overrides the state set above. -1 and -2 refuse with their own
                    // texts, and any other id opens the session.
                    if (idCheque == -1 && idActReturn == -1)
                    {
                        switch (idMovementInfo.Key)
                        {
                            case -1:
                                command.State = ICommandState.ArticleMayNotToBeInput;
                                command.Text = "Не найден документ. Введите полный номер документа";
                                break;
                            case -2:
                                command.State = ICommandState.ArticleMayNotToBeInput;
                                command.Text = "Перемещение не на склад робота. В начале загрузки отказано.";
                                break;
                            default:
                                command.State = ICommandState.ArticleMayBeInput;
                                command.Text = "Сессия загрузки открыта.";
                                break;
                        }
                    }
                        

                    if (movementData != null || chequeId != null || actReturnId != null)
                    {
                        // The input session is updated only when at least one document id was
                        // found. The raw movement key is passed, while cheque and act-return ids
                        // go as nullable values.
                        CommonBL.RobotUpdateInputSession(idMovementInfo.Key, chequeId, actReturnId, true);
                    }

                    // The reply echoes the message's barcode as the external id.
                    command.ExternalIdCode = ((IMessage)dialog).BarCode;
                    _commands.Enqueue(command);
                }

                // For article input on a movement, the lot is found by delivery number and
                // barcode. A DocumentLockedException is answered with a refusal that names the
                // locking user.
                if (message.State == IMessageState.StockInputArticle)
                {
                    ILot lot = null;
                    try
                    {
                        lot = _lotModel.GetByBarcodeAndDelivery(message.DeliveryNumber, message.BarCode,
                                                                StockRobotSetting.RobotType.ROWA);
                    }
                    catch (DocumentLockedException exception)
                    {
                        var commandLocked = new ICommand(message);
                        commandLocked.State = ICommandState.ArticleMayNotToBeInput;
                        commandLocked.Text = "Документ заблокирован пользователем " +

                                       exception.UserName;
                        _commands.Enqueue(commandLocked);
                        return;
                    }
                    if (lot != null)
                    {
                        // The message barcode is replaced with the lot's barcode before the reply
                        // is built from the message.
                        message.BarCode = lot.BarCode;
                    }

                    var command = new ICommand(message);
                    if (lot == null)
                    {
                        command.State = ICommandState.ArticleMayNotToBeInput;
                        command.Text = "Не найден товар по ШК";
                    }
                    else
                    {
                        // If the lot has no expiry date (null, MinValue or RowaSettings.ZeroDate),
                        // the robot's date is used and a series is created for it. If the robot
                        // also sent none, ZeroDate is sent. A lot's own date always takes
                        // precedence over the robot's.
                        if (lot.ExpireDate == null || lot.ExpireDate == DateTime.MinValue
                            || lot.ExpireDate == RowaSettings.ZeroDate)
                        {
                            if (string.IsNullOrEmpty(message.Date) || message.Date == RowaSettings.ZeroDate.ToShortDateString() || message.ExpiryDate == RowaSettings.ZeroDate)
                            {
                                message.ExpiryDate = RowaSettings.ZeroDate;
                                command.Date = RowaSettings.ZeroDate;
                            }
                            else
                            {
                                CreateSeriesForMovement(lot, message.ExpiryDate);
                                command.Date = message.ExpiryDate;
                            }
                        }
                        else
                        {
                            message.ExpiryDate = lot.ExpireDate.GetValueOrDefault(DateTime.MinValue);
                            command.Date = lot.ExpireDate.GetValueOrDefault(DateTime.MinValue);
                        }

                        // Refused when the robot reports more than the lot's quantity, or when the
                        // count already input for the lot's internal barcode has reached that
                        // quantity. For example, lot quantity 5 with 5 already counted is refused
                        // even for a single pack.
                        if (lot.Quantity < message.Quantity ||
                            lot.Quantity <= CommonBL.GetInputLotsCount(message.DeliveryNumber, lot.InternalBarcode,
                                                                        idMovementInfo, idActReturn, idCheque))
                        {
                            command.State = ICommandState.ArticleMayNotToBeInput;
                            command.Text = "В системе нет такого кол-ва товара";
                        }
                        else 
                        {
                            // A lot that requires an expiry date but ended up with ZeroDate gets a
                            // state asking the robot for the date instead of an acceptance.
                            if (lot.UseExpireDate && message.ExpiryDate == RowaSettings.ZeroDate)
                            {
                                command.State = ICommandState.ArticleMustBeInputWithExpirationDate;
                                command.Text = "Должен быть указан срок годности";
                            }
                            else
                            {
                                // Refrigerated lots are accepted with the refrigerator state and
                                // text, and all others with the plain accept state.
                                command.State = lot.UseRefrigerated ? ICommandState.ArticleMayBeInputWithRefrigerators : ICommandState.ArticleMayBeInput;
                                command.Text = lot.UseRefrigerated ? "Разместить в холодильнике" : "Размещение разрешено";
                                if (lot.UseBatchAccounting)
                                {
                                    var code = lot.DocumentCode;
                                    // Sends only the last 8 characters of DocumentCode, or the
                                    // whole code when it is shorter than 8 characters.
                                    command.BatchNumber = code.Length > 8 ? code.Substring(code.Length - 8) : code;
                                    command.ExternalIdCode = lot.InternalBarcode;
                                }
                            }
                        }
                    }

                    _commands.Enqueue(command);
                }

                // A confirmed pack updates the counter for the document ids found above, along
                // with the message's batch number, external id and quantity.
                if (message.State == IMessageState.PackWasInput)
                {
                    CommonBL.RobotUpdateCounter(idMovementInfo.Key, idCheque, idActReturn, message.DeliveryNumber, message.BatchNumber, message.ExternalIdCode, message.Quantity);
                }

                // The end of a delivery runs the same preparations and series flush as its start,
                // and always answers with an accept state.
                if (message.State == IMessageState.EndNewDelivery)
                {
                    CommonBL.PrepareInputSessionForMovement();
                    CommonBL.PrepareInputSessionForActReturn();
                    CommonBL.PrepareInputSessionForChequeReturn();
                    CommonBL.SafeAndCleanSeriesDictionary(_seriesDictionary);
                    var command = new ICommand(message);
                    command.State = ICommandState.ArticleMayBeInput;
                    command.Text = "Конец сессии загрузки";
                    _commands.Enqueue(command);
                }
            }
        }

        /// <summary>
        /// Creates and saves at most one series per lot global id, with the robot's date as
        /// best-before. Later calls for the same lot do nothing, even with a different date, until
        /// SafeAndCleanSeriesDictionary flushes the dictionary at the start or end of a delivery.
        /// </summary>
        private void CreateSeriesForMovement(ILot lot, DateTime date)
        {
            if (!_seriesDictionary.ContainsKey(lot.IdLotGlobal))
            {
                var series = new SERIES { BEST_BEFORE = date, ID_GOODS = lot.IdGoods, ID_SERIES_GLOBAL = Guid.NewGuid() };
                var seriesBl = new SERIES_BL(MultiServerBL.GetDataService());
                seriesBl.Save(series, false, lot.IdLotGlobal);
                _seriesDictionary.Add(lot.IdLotGlobal, series);
            }
        }

        /// <summary>
        /// The on elapsed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event.
        /// </param>
        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            // Called on timer ticks, which run on thread-pool threads, and once from the
            // constructor with null arguments. A new client is created only while disconnected and
            // with no attempt pending.
            if (_canConnect && !_connected)
            {
                _canConnect = false;
                Raise.Event(Progress, this, "Попытка подключения");
                InitializeClient();
            }
        }

        /// <summary>
        /// The on client write exception.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnClientWriteException(object sender, ExceptionEventArgs e)
        {
            // A failed write still re-enables sending, so Send moves on to the next queued
            // command. The failed command is not sent again.
            _canSend = true;
        }

        /// <summary>
        /// The on data write.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnDataWritted(object sender, DataWriteEventArgs e)
        {
            // A finished write lets Send dequeue the next command.
            _canSend = true;
        }

        /// <summary>
        /// The on data read.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnDataReaded(object sender, DataReadEventArgs e)
        {
            MetaData.Core.Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
            Logger.Instance.Add(LogType.Received, e.Data);
            var sep = new[] { "<WaWi>" };
            // One read may hold several <WaWi> messages, or trailing fragments. Text after the
            // last closing tag is kept and joined to the next read. Each piece is cut back to its
            // closing tag before it is deserialized.
            var data = _readBuffer + e.Data;
            var end = data.LastIndexOf("</WaWi>", StringComparison.Ordinal);
            // When no closing tag is present, end becomes 0, so nothing is parsed and the whole
            // text waits in _readBuffer. For example, "<WaWi>a</WaWi><WaWi>b" parses the first
            // message and keeps "<WaWi>b".
            end = end < 0 ? 0 : end + "</WaWi>".Length;
            _readBuffer = data.Substring(end);
            // Splitting on the opening tag with RemoveEmptyEntries leaves pieces such as
            // "a</WaWi>", and any text before the first opening tag becomes a piece of its own.
            var debragers = data.Substring(0, end).Split(sep, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                foreach (var debrager in debragers)
                {
                    if (debrager.Length > 1)
                    {
                        // Each piece is cut just after its first closing tag and given its opening
                        // tag back, so any text after that tag within the piece is dropped.
                        var message = string.Format("{0}{1}", "<WaWi>", debrager.Substring(0, "</WaWi>".Length + debrager.IndexOf("</WaWi>", StringComparison.Ordinal)));
                        var messageObj = (BaseMessage)RowaSerialization.Deserialize(message);
                        // Only messages whose RequesterNumber matches this application's requester
                        // number are queued. Parsed messages for other requesters are dropped
                        // silently, and ones that deserialize to null are logged as errors.
                        if (messageObj != null && messageObj.RequesterNumber == (int)RobotManager.Instance.RequesterNumber)
                        {
                            Logger.Instance.Add(LogType.Received, message);
                            _messages.Enqueue(messageObj);
                        }
                        else if (messageObj == null)
                        {
                            MetaData.Core.Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
                            Logger.Instance.Add(LogType.Error, e.Data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MetaData.Core.Logger.ErrorException(string.Format("{2}:{0} {1}", LogType.Error, e.Data, TypeName), ex);
                Logger.Instance.Add(LogType.Error, e.Data);
                // The exception is logged and rethrown to the client's read callback. _readBuffer
                // was already updated, so the failed text is not parsed again.
                throw;
            }
        }

        /// <summary>
        /// The on client connect exception.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnClientConnectException(object sender, ExceptionEventArgs e)
        {
            // Lets the next timer tick try again. The timer is still running here, because only a
            // successful connection stops it.
            _canConnect = true;
            Raise.Event(Progress, this, "Попытка подключения не удалась");
        }

        /// <summary>
        /// The on disconnect.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnDisconnected(object sender, EventArgs e)
        {
            // Restarting the timer and setting _canConnect lets the next tick reconnect. Clearing
            // _connected makes Send and the request methods stop using the client.
            _timer.Start();
            _connected = false;
            _canConnect = true;
            _client.Disconnect();
            Raise.Event(Disconnected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Нет связи с устройством");
        }

        /// <summary>
        /// The on connect.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void OnConnected(object sender, EventArgs e)
        {
            // The timer stops while connected. _canSend is reset so a write left unacknowledged on
            // the old connection does not hold back Send, and leftover partial text from before is
            // discarded.
            _timer.Stop();
            _connected = true;
            _canSend = true;
            _readBuffer = string.Empty;
            Raise.Event(Connected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Устройство подключено");
        }

        /// <summary>
        /// Called from Check on the receive thread for completed, canceled, queue-full and
        /// change-of-quantity answers. A message with requester number 999 and order number 0 is
        /// saved without a document, while other completed messages are saved only when their order
        /// number is in ActiveOrders.
        /// </summary>
        private void RowaDevicePickOrderEvent(ReadDialogArgs e)
        {
            var message = (AMessage)e.Dialog;
            var rowaOrderNumber = 0;

            // Because && binds tighter than ||, this reads as (requester 999 and order 0) or
            // OrderCompleted. A message with requester 999 and order 0 therefore reaches
            // SavePickedOrders whatever its state.
            if (message.RequesterNumber == 999 && message.OrderNumber == 0 || message.OrderState == AMessageState.OrderCompleted)
            {
                if (message.RequesterNumber == 999 && message.OrderNumber == 0)
                {
                    RowaDeviceBL.SavePickedOrders(message, null, Guid.Empty);
                }
                else
                {
                    if (ActiveOrders.ContainsKey(message.OrderNumber))
                    {
                        rowaOrderNumber = message.OrderNumber;
                        var document = ActiveOrders[message.OrderNumber];
                        RowaDeviceBL.SavePickedOrders(message, document.Orders, document.IdDocument);
                    }
                }
            }

            // rowaOrderNumber stays 0 unless a matching active order was saved. So this only wakes
            // the waiting PickOrder for a completed order that was found, for a completed
            // message whose order number is 0, or for a Canceled or QueueFull answer to an active
            // order. ChangeOfQuantity never sets the event.
            if ((message.OrderNumber == rowaOrderNumber && message.OrderState == AMessageState.OrderCompleted)
                || ((message.OrderState == AMessageState.Canceled || message.OrderState == AMessageState.QueueFull)
                    && ActiveOrders.ContainsKey(message.OrderNumber)))
            {
                lock (ActiveOrders)
                {
                    ActiveOrders.Remove(message.OrderNumber);
                }
                // _dialog is stored before the event is set, so PickOrder reads this answer when
                // it wakes.
                _dialog = e.Dialog;
                _aDialogResetEvent.Set();
            }
        }
        #endregion
    }
}
