/*
 * Runs a robot over one TCP connection, using two queues and two background loops. A 15-second
 * timer retries the connection until it succeeds. Queued commands are written one at a time, and
 * the next waits until the client reports the previous write done or failed. Incoming text is
 * deserialized into messages and handled on a second thread: request messages get reply commands,
 * placement results update input sessions, and diagnostic and pick replies go to waiting callers.
 * PickOrder blocks until enough pick replies arrive, sharing ActiveOrders,
 * TransactionToActiveOrders, _docMessages, _counterLots and _addedLots with the reply handler.
 */
namespace ralraRex.StockRobot
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Series.New.BusinessObject;
    using ralraRex.CommonEx.Series.New.Server;
    using ralraRex.MetaData.Core;
    using ralraRex.StockRobot.Client;
    using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
    using ralraRex.StockRobot.Common;
    using ralraRex.StockRobot.Common.Data.Base;
    using ralraRex.StockRobot.Common.Data.Business;
    using ralraRex.StockRobot.Common.Enum;
    using ralraRex.StockRobot.Common.Events;
    using ralraRex.StockRobot.Common.Interfaces;
    using ralraRex.StockRobot.Common.Result;
    using ralraRex.StockRobot.Newico;
    using ralraRex.StockRobot.Newico.Commands;
    using ralraRex.StockRobot.Newico.Messages;
    using ralraRex.StockRobot.Utils;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using Logger = ralraRex.StockRobot.Utils.Logger;

    public sealed class NewicoDevice : IDevice
    {
        /// <summary>
        /// Read buffer length passed to every AsyncTcpClient created in InitializeClient; 0x100000
        /// is 1,048,576.
        /// </summary>
        private const int DefaultClientReadBufferLength = 0x100000;
        /// <summary>
        /// ROBOT_LOT records saved from OK pick replies during the current pick.
        /// NewicoDevicePickOrderEvent merges new records into this list through SearchLot.
        /// PickOrder matches them to reply entries, zeroing QUANTITY on each match so a record is
        /// used once. PickOrderCollectionsClear empties the whole list, not just one document's
        /// records.
        /// </summary>
        private List<ralraRex.StockRobot.Newico.ROBOT_LOT> _addedLots = new List<ralraRex.StockRobot.Newico.ROBOT_LOT>();
        /// <summary>
        /// Set only when the settings ask for an IP address. IPAddress.TryParse leaves it null on a
        /// parse failure, and InitializeClient then falls back to the host name.
        /// </summary>
        private readonly IPAddress _address;
        /// <summary>
        /// Created anew by each PickOrder call and waited on there. NewicoDevicePickOrderEvent sets
        /// it when enough replies are recorded, and OnDisconnected sets it when the link drops.
        /// </summary>
        private ManualResetEvent _aDialogResetEvent;
        /// <summary>
        /// Gate that stops the timer from starting a second connect while one is pending. OnElapsed
        /// clears it before connecting. A connect failure or a disconnect sets it again, so the
        /// next tick can retry.
        /// </summary>
        private bool _canConnect = true;
        /// <summary>
        /// Remaining quantity per pick order line, keyed by the ILot objects handed to PickOrder.
        /// PickOrder seeds it with each line's quantity, NewicoDevicePickOrderEvent subtracts
        /// picked amounts, and IsAddedAllOrders reads it. PickOrderCollectionsClear removes the
        /// keys of one document.
        /// </summary>
        private Dictionary<ILot, int> _counterLots = new Dictionary<ILot, int>();
        /// <summary>
        /// Allows only one write in flight. Send clears it before each write. OnDataWritted and
        /// OnClientWriteException set it again, and OnConnected resets it for a new connection.
        /// </summary>
        private bool _canSend = true;
        /// <summary>
        /// Replaced on every connection attempt. InitializeClient unhooks the old instance's events
        /// before creating the new one.
        /// </summary>
        private ralraRex.StockRobot.Common.AsyncTcpClient _client;
        /// <summary>
        /// Outgoing queue. Check, Diagnostic, PickOrder and WriteToQueue add to it; only the Send
        /// thread removes from it, and only while connected.
        /// </summary>
        private readonly BlockingQueue<BaseCommand> _commands;
        /// <summary>
        /// Written by OnConnected and OnDisconnected, and read by the send loop, OnElapsed,
        /// Diagnostic and PickOrder.
        /// </summary>
        private bool _connected;
        /// <summary>
        /// Pick replies (AMessage) collected per Document of a running pick. The entry is created
        /// in PickOrder before the order becomes active and removed in PickOrderCollectionsClear.
        /// The list length is what releases the PickOrder wait.
        /// </summary>
        private Dictionary<Document, List<AMessage>> _docMessages = new Dictionary<Document, List<AMessage>>();
        private IDialog _dialog;
        /// <summary>
        /// Incoming queue. OnDataReaded fills it on the client's callback thread, and the Recive
        /// thread drains it.
        /// </summary>
        private readonly BlockingQueue<BaseMessage> _messages;
        private readonly NewicoDeviceBL _rowaDeviceBl;
        private readonly IRobotSettings _robotSettings;
        /// <summary>
        /// Cache of SERIES keyed by IdLotGlobal, so CreateSeriesForMovement saves at most one
        /// series per lot.
        /// </summary>
        private readonly Dictionary<Guid, SERIES> _seriesDictionary;
        /// <summary>
        /// Reconnect timer. It runs while disconnected, OnConnected stops it, and OnDisconnected
        /// restarts it.
        /// </summary>
        private readonly System.Timers.Timer _timer;
        /// <summary>
        /// Prefix put in front of every line written to MetaData.Core.Logger by OnDataReaded.
        /// </summary>
        private const string TypeName = "NEWICO";
        /// <summary>
        /// Order number to Document for picks in progress. Code that adds or removes entries under
        /// the lock takes the lock on this dictionary.
        /// </summary>
        private Dictionary<int, Document> _activeOrders;
        /// <summary>
        /// Maps the TransactionID sent in an ACommand back to its order number, so a reply can be
        /// routed to its Document.
        /// </summary>
        private Dictionary<Guid, int> _transactionToACtiveOrders;
        private readonly LotModel _lotModel;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        /// <summary>
        /// Receives short status texts on connection attempts, failures, connect and disconnect,
        /// and the diagnostic result type.
        /// </summary>
        public event ProgressEventHandler Progress;

        public event ProgressEventHandler ProgressGetArticles;

        private event ReadDialogEventHandler GetQuantityEvent;

        private event ReadDialogEventHandler GetLotQuantityEvent;

        /// <summary>
        /// Raised by Check for every SMessage. Diagnostic subscribes only for the length of one
        /// request.
        /// </summary>
        private event ReadDialogEventHandler GetDiagnosticEvent;

        /// <summary>
        /// Returns the lots whose quantity is not fully covered by active pick orders. Active order
        /// lines are first summed per internal barcode and document code. A lot with no matching
        /// active line is returned as is. A lot whose total differs from the active total is
        /// replaced by the summed copy. A lot with an equal total is left out. A null or empty
        /// input gives an empty list.
        /// </summary>
        /// <summary>
        /// The Newico exchange has no dialog listing the robot's articles (as with Rowa and the
        /// dispenser).
        /// </summary>
        public IGetArticlesResult GetArticles()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Matching uses both InternalBarcode and DocumentCode through Equals. Example: active
        /// lines of 2 and 3 units for the same pair are summed to 5. An input lot of 5 is dropped,
        /// while an input lot of 4 is replaced by the summed entry carrying 5.
        /// </summary>
        public IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots)
        {
            var result = new List<ILot>();
            var docLots = new List<Lot>();
            if ((allLots == null) || (allLots.Count == 0))
            {
                return result;
            }
            // Takes the same lock PickOrder and NewicoDevicePickOrderEvent use when they add or
            // remove orders, so the sum is built from one consistent set of active documents.
            lock (ActiveOrders)
            {
                foreach (var doc in ActiveOrders)
                {
                    // The foreach casts each ILot to Lot, so an order line of another ILot type
                    // throws InvalidCastException here.
                    foreach (Lot order in doc.Value.Orders)
                    {
                        var existingOrder =
                            docLots.Find(lot => lot.InternalBarcode.Equals(order.InternalBarcode) && lot.DocumentCode.Equals(order.DocumentCode));

                        if (existingOrder != null)
                        {
                            // Adds onto the entry already in docLots for this barcode and document
                            // pair, so docLots holds one entry per pair with the total of all
                            // active documents.
                            existingOrder.Quantity += order.Quantity;
                        }
                        else
                        {
                            docLots.Add(order.Copy());
                        }
                    }
                }
            }
            // Each input lot is compared with the summed totals only; the input lots themselves
            // are never summed with one another.
            foreach (Lot aLot in allLots)
            {
                Lot docItem =
                    docLots.Find(lot => (lot.InternalBarcode.Equals(aLot.InternalBarcode)) && (lot.DocumentCode.Equals(aLot.DocumentCode)));

                if (docItem == null)
                {
                    result.Add(aLot);
                }
                else if (docItem.Quantity != aLot.Quantity)
                {
                    // The returned entry is the docLots entry with the active total, not the
                    // caller's lot, so the quantity reported is the one ordered across active
                    // picks.
                    result.Add(docItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Same flag as the explicit IDevice implementation below; both return _connected as
        /// written by the connection callbacks.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _connected;
            }
        }

        bool IDevice.IsConnected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Callers get the live dictionary, not a snapshot; anyone iterating it while a pick runs
        /// should lock on it as this class does.
        /// </summary>
        public Dictionary<int, Document> ActiveOrders
        {
            get { return _activeOrders; }
            private set { _activeOrders = value; }
        }

        public Dictionary<Guid, int> TransactionToActiveOrders
        {
            get { return _transactionToACtiveOrders; }
            private set { _transactionToACtiveOrders = value; }
        }

        public event EventHandler ReadHandlerProc;

        /// <summary>
        /// Order matters here: the collections and queues must exist before the timer and the two
        /// loops start, because those threads touch them at once. The send loop idles until
        /// _connected turns true.
        /// </summary>
        public NewicoDevice(IRobotSettings robotSettings)
        {
            ActiveOrders = new Dictionary<int, Document>();
            TransactionToActiveOrders = new Dictionary<Guid, int>();
            _robotSettings = robotSettings;
            _lotModel = new LotModel();
            _rowaDeviceBl = new NewicoDeviceBL();
            if (robotSettings.UseIPAddress)
            {
                // The Boolean result is ignored. An unparsable address leaves _address null, which
                // makes InitializeClient connect by host name.
                IPAddress.TryParse(robotSettings.IPAddress, out _address);
            }
            _commands = new BlockingQueue<BaseCommand>();
            _messages = new BlockingQueue<BaseMessage>();
            _seriesDictionary = new Dictionary<Guid, SERIES>();

            // 15000 ms means a new connect attempt every 15 seconds while the device is not
            // connected and no attempt is pending.
            _timer = new System.Timers.Timer { Interval = 15000 };
            _timer.Elapsed += OnElapsed;
            _timer.Start();
            // Background threads do not keep the process alive. Each loop runs for the lifetime of
            // the process with a 100 ms pause per pass.
            var th = new Thread(Send) { IsBackground = true };
            th.Start();
            var thr = new Thread(Recive) { IsBackground = true };
            thr.Start();

            // Makes the first connect attempt at once instead of after the first 15-second tick;
            // it runs synchronously on the constructing thread.
            OnElapsed(null, null);
        }

        /// <summary>
        /// Called only from OnElapsed, after _canConnect has been cleared, so at most one client is
        /// connecting at a time.
        /// </summary>
        private void InitializeClient()
        {
            // Detaching the old client's handlers keeps late callbacks from a dropped connection
            // from changing this device's flags or queues.
            if (_client != null)
            {
                _client.Connected -= OnConnected;
                _client.Disconnected -= OnDisconnected;
                _client.DataReaded -= OnDataReaded;
                _client.DataWritted -= OnDataWritted;
                _client.ClientConnectException -= OnClientConnectException;
                _client.ClientWriteException -= OnClientWriteException;
            }
            var ipAddress = IPAddress.Parse("127.0.0.1");
            // A missing RobotNewIcoPort setting becomes "0" and thus 0. A non-numeric value makes
            // Convert.ToInt32 throw FormatException out of this method.
            var newicoPort = Convert.ToInt32(ConfigurationManager.AppSettings["RobotNewIcoPort"] ?? "0");
            _client = newicoPort > 0
                          ? new ralraRex.StockRobot.Common.AsyncTcpClient(ipAddress, newicoPort, Encoding.UTF8, DefaultClientReadBufferLength)
                          : _address != null
                                ? new ralraRex.StockRobot.Common.AsyncTcpClient(_address, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength)
                                : new ralraRex.StockRobot.Common.AsyncTcpClient(_robotSettings.HostName, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength);

            // Handlers are attached before Connect so a connection that completes quickly still
            // reaches OnConnected.
            _client.Connected += OnConnected;
            _client.Disconnected += OnDisconnected;
            _client.DataReaded += OnDataReaded;
            _client.DataWritted += OnDataWritted;
            _client.ClientConnectException += OnClientConnectException;
            _client.ClientWriteException += OnClientWriteException;
            _client.Connect();
        }

        /// <summary>
        /// A command is taken only when three things hold at once: a command is queued, no write is
        /// outstanding, and the link is up. Otherwise it stays queued, so commands made while
        /// offline go out after reconnecting, in queue order.
        /// </summary>
        private void Send()
        {
            while (true)
            {
                try
                {
                    // Count and Dequeue run under one lock on the queue object, so the command
                    // counted is the one removed.
                    lock (_commands)
                    {
                        if (_canSend && _commands.Count != 0)
                        {
                            if (_connected)
                            {
                                BaseCommand command = _commands.Dequeue();
                                // Cleared before the write, so the next pass waits for
                                // OnDataWritted or OnClientWriteException; this keeps one command
                                // on the wire at a time.
                                _canSend = false;
                                if (command is ThrowDataCommand)
                                {
                                    // Raw data from WriteToQueue is written as is, without
                                    // NewicoSerialization.
                                    var throwDataCommand = (ThrowDataCommand) command;
                                    _client.Write(throwDataCommand.Data);
                                    Logger.Instance.Add(LogType.Sent, "ThrowDataCommand");
                                }
                                else
                                {
                                    // Every other command is turned into wire text by
                                    // NewicoSerialization, and only the command type name is
                                    // logged.
                                    var content = NewicoSerialization.Serialize(command);
                                    _client.Write(content);
                                    Logger.Instance.Add(LogType.Sent, command.GetType().Name);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A command whose serialization or write throws has already been dequeued, so
                    // it is logged and not sent again; the loop keeps running.
                    Logger.Instance.Add(LogType.Error, e.ToString());
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Handles at most one message per 100 ms pass. Check runs here, so database work and reply
        /// building for one message delay the next one.
        /// </summary>
        private void Recive()
        {
            while (true)
            {
                try
                {
                    lock (_messages)
                    {
                        // The message is dequeued before Check runs, so if Check throws, the
                        // exception is logged and that message is not retried.
                        if (_messages.Count != 0)
                        {
                            Check(_messages.Dequeue());
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Add(LogType.Error, e.ToString());
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Dispatches on the message's runtime type. SMessage goes to the diagnostic waiter and
        /// AMessage to pick handling. LMessage, DMessage, PMessage and ZMessage are each answered
        /// by queuing a reply command built from the request. XMessage updates the input session or
        /// the counter and queues nothing.
        /// </summary>
        private void Check(BaseMessage dialog)
        {
            if (dialog is SMessage)
            {
                // Only a Diagnostic call currently subscribed sees this reply; otherwise
                // GetDiagnosticEvent has no handlers.
                Raise.Event(GetDiagnosticEvent, dialog);
                return;
            }
            if (dialog is AMessage)
            {
                var message = (AMessage) dialog;
                var mesage = message;
                Logger.Instance.Add(LogType.Info, "Выгрузка товара if (dialog is LMessage) if (dialog is AMessage)");
                // In this dump and in every other message or command dump in the class, the
                // Password field is written as "***" instead of its value.
                Logger.Instance.Add(LogType.Info,
                                    string.Format(@"message._RequesterNumber={0},
                            message.Barcode={1},
                            message.Code={2},
                            message.Country={3},
                            message.MessageId={4},
                            message.Method={5},
                            message.OutputNumber={6},
                            message.Password={7},
                            message.Priority={8},
                            message.Quantities.Count={9},
                            message.Quantity={10},
                            message.RequesterNumber={11},
                            message.RobotID={12},
                            message.StatusCode={13},
                            message.StorageID={14},
                            message.TransactionID={15},
                            message.Username={16},
                            message.Version={17}",
                                                  mesage._RequesterNumber
                                                  , mesage.Barcode
                                                  , mesage.Code
                                                  , mesage.Country
                                                  , mesage.MessageId
                                                  , mesage.Method
                                                  , mesage.OutputNumber
                                                  , "***"
                                                  , mesage.Priority
                                                  , mesage.Quantities.Count
                                                  , mesage.Quantity
                                                  , mesage.RequesterNumber
                                                  , mesage.RobotID
                                                  , mesage.StatusCode
                                                  , mesage.StorageID
                                                  , mesage.TransactionID
                                                  , mesage.Username
                                                  , mesage.Version
                                    ));

                // Only these four status codes reach NewicoDevicePickOrderEvent, and there all
                // four are counted toward releasing PickOrder. Replies with any other code are
                // logged here and dropped.
                if ((message.StatusCode == 200) || (message.StatusCode == 704) || (message.StatusCode == 901) ||
                    (message.StatusCode == 902))
                {
                    NewicoDevicePickOrderEvent(new ReadDialogArgs(dialog));
                }
            }
            else if (dialog is LMessage)
            {
                Logger.Instance.Add(LogType.Info, "пришел запрос списке доступных документов перемещения if (dialog is LMessage)");

                var message = (LMessage) dialog;

                Logger.Instance.Add(LogType.Info, string.Format(@"Lmessage._RequesterNumber={0},
                                Lmessage.ArrivalDate={1},
                                Lmessage.MessageId={2},
                                Lmessage.Method={3},
                                Lmessage.Password={4},
                                Lmessage.RequesterNumber={5},
                                Lmessage.RobotID={6},
                                Lmessage.StorageID={7},
                                Lmessage.TransactionID={8},
                                Lmessage.Username={9},
                                Lmessage.Version={10}",
                                                            message._RequesterNumber
                                                            , message.ArrivalDate
                                                            , message.MessageId
                                                            , message.Method
                                                            , "***"
                                                            , message.RequesterNumber
                                                            , message.RobotID
                                                            , message.StorageID
                                                            , message.TransactionID
                                                            , message.Username
                                                            , message.Version
                                    ));

                // ArrivalDate must be exactly eight digits in yyyyMMdd order under the invariant
                // culture. Any other form, or a null string, makes TryParseExact return false, so
                // date stays null and GetAvailableDocuments is called without a date.
                var dateString = DateTime.MinValue;
                DateTime? date = null;
                if (DateTime.TryParseExact(message.ArrivalDate, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateString))
                {
                    date = dateString;
                }
                // Documents are looked up for the Newico robot type and this device's robot and
                // storage ids from settings, not the ids in the message.
                var documents = DocumentModel.GetAvailableDocuments(date, StockRobotSetting.RobotType.Newico, _robotSettings.Robot_Id, _robotSettings.Storage_Id);

                Logger.Instance.Add(LogType.Info, @"пришел запрос списке доступных документов перемещения if (dialog is LMessage) получены документы documents");

                // A null result is only logged; the reply below is still built and queued with
                // that null list.
                if (documents != null)
                {
                    Logger.Instance.Add(LogType.Info, documents.Aggregate(string.Empty, (s, document) =>
                              s + string.Format(@"document.Date={0},
                                        document.Id={1},
                                        document.IdDocument={2},
                                        document.idDocumentBase={3},
                                        document.Mnemocode={4}",
                              document.Date
                            , document.Id
                            , document.IdDocument
                            , document.idDocumentBase
                            , document.Mnemocode
                              )));
                }
                else
                {
                    Logger.Instance.Add(LogType.Info, "documents=null");
                }

                // The reply starts from the request's fields, then its RobotID and StorageID are
                // overwritten with the local settings before the document list is attached.
                var command = new LCommand(message);
                command.RobotID = _robotSettings.Robot_Id;
                command.StorageID = _robotSettings.Storage_Id;
                command.SetOrderIdentifiers(documents);

                Logger.Instance.Add(LogType.Info, @"пришел запрос списке доступных документов перемещения if (dialog is LMessage) Отправляем LCommand");

                Logger.Instance.Add(LogType.Info, string.Format(@"LCommand._RequesterNumber={0},
                                        LCommand.ArrivalDate={1},
                                        LCommand.MessageId={2},
                                        LCommand.Method={3},
                                        LCommand.Password={4},
                                        LCommand.RequesterNumber={5},
                                        LCommand.RobotID={6},
                                        LCommand.StorageID={7},
                                        LCommand.TransactionID={8},
                                        LCommand.Username={9},
                                        LCommand.Version={10}",
                                                            command._RequesterNumber
                                                            , command.ArrivalDate
                                                            , command.MessageId
                                                            , command.Method
                                                            , "***"
                                                            , command.RequesterNumber
                                                            , command.RobotID
                                                            , command.StorageID
                                                            , command.TransactionID
                                                            , command.Username
                                                            , command.Version
                                    ));
                Logger.Instance.Add(LogType.Info, command.OrderIdentifiers.Aggregate(string.Empty, (s, OrderIdentifier) =>
                              s + string.Format(@"OrderIdentifier.ArrivalDate={0},
                OrderIdentifier.Details={1},
                OrderIdentifier.OrderIdentifier={2}",
                                  OrderIdentifier.ArrivalDate
                                , OrderIdentifier.Details
                                , OrderIdentifier.OrderIdentifier
                                  )));

                // The reply is only queued here; the Send thread writes it when connected and no
                // other write is pending.
                _commands.Enqueue(command);
                return;
            }
            else if (dialog is DMessage)
            {
                Logger.Instance.Add(LogType.Info, "пришел запрос детальной информации по документу if (dialog is DMessage)");

                var message = (DMessage) dialog;
                Logger.Instance.Add(LogType.Info, string.Format(@"DMessage._RequesterNumber={0},
                                    DMessage.MessageId={1},
                                    DMessage.Method={2},
                                    DMessage.OrderIdentifier={3},
                                    DMessage.Password={4},
                                    DMessage.RequesterNumber={5},
                                    DMessage.RobotID={6},
                                    DMessage.StorageID={7},
                                    DMessage.TransactionID={8},
                                    DMessage.Username={9},
                                    DMessage.Version={10}",
                                                            message._RequesterNumber
                                                            , message.MessageId
                                                            , message.Method
                                                            , message.OrderIdentifier
                                                            , "***"
                                                            , message.RequesterNumber
                                                            , message.RobotID
                                                            , message.StorageID
                                                            , message.TransactionID
                                                            , message.Username
                                                            , message.Version
                                    ));

                // The order identifier is turned into a numeric movement id, and CommonBL maps
                // that to the movement's GUID used by DocumentModel.
                var idMovement = message.OrderIdentifier.GetLong();
                Guid idMovementGlobal = CommonBL.GetGuidByIdMovement(idMovement);
                Logger.Instance.Add(LogType.Info, string.Format(@"idMovement={0},
                                      idMovementGlobal={1}", idMovement, idMovementGlobal));
                // The document is loaded by GUID for the Newico robot type. The dump below reads
                // doc's fields directly, so it expects GetDocument to return a document.
                var doc = DocumentModel.GetDocument(idMovementGlobal, StockRobotSetting.RobotType.Newico);
                // DCommand is built from the request and the loaded document; its Products are
                // what the dump after it lists.
                var command = new DCommand(message, doc);

                Logger.Instance.Add(LogType.Info, @"пришел запрос детальной информации по документу if (dialog is DMessage) Отправляем DCommand");
                Logger.Instance.Add(LogType.Info, string.Format(@"doc.Date={0},
                                    doc.Id={1},
                                    doc.IdDocument={2},
                                    doc.idDocumentBase={3},
                                    doc.Mnemocode={4}",
                                                          doc.Date
                                                        , doc.Id
                                                        , doc.IdDocument
                                                        , doc.idDocumentBase
                                                        , doc.Mnemocode
                                          ));
                Logger.Instance.Add(LogType.Info, string.Format(@"DCommand._RequesterNumber={0},
                                            DCommand.MessageId={1},
                                            DCommand.Method={2},
                                            DCommand.OrderIdentifier={3},
                                            DCommand.OwnerIdentifier={4},
                                            DCommand.Password={5},
                                            DCommand.RequesterNumber={6},
                                            DCommand.RobotID={7},
                                            DCommand.StorageID={8},
                                            DCommand.TransactionID={9},
                                            DCommand.Username={10},
                                            DCommand.Version={11}",
                                                            command._RequesterNumber
                                                            , command.MessageId
                                                            , command.Method
                                                            , command.OrderIdentifier
                                                            , command.OwnerIdentifier
                                                            , "***"
                                                            , command.RequesterNumber
                                                            , command.RobotID
                                                            , command.StorageID
                                                            , command.TransactionID
                                                            , command.Username
                                                            , command.Version
                                    ));
                Logger.Instance.Add(LogType.Info, command.Products.Aggregate(string.Empty, (s, commandProduct) =>
                              s + string.Format(@"DCommandProduct.BarCode={0},
                                            DCommandProduct.DeliveredQuantity={1},
                                            DCommandProduct.DeliveredQuantityUnitCode={2},
                                            DCommandProduct.EndDate={3},
                                            DCommandProduct.GoodsCode={4},
                                            DCommandProduct.GoodsName={5},
                                            DCommandProduct.Id={6},
                                            DCommandProduct.OrderedQuantity={7},
                                            DCommandProduct.OrderedQuantityUnitCode={8},
                                            DCommandProduct.SeriesName={9}",
                                                            commandProduct.BarCode, commandProduct.DeliveredQuantity, commandProduct.DeliveredQuantityUnitCode, commandProduct.EndDate, commandProduct.GoodsCode, commandProduct.GoodsName, commandProduct.Id, commandProduct.OrderedQuantity, commandProduct.OrderedQuantityUnitCode, commandProduct.SeriesName
                                                            )));
                _commands.Enqueue(command);
            }
            else if (dialog is PMessage)
            {
                Logger.Instance.Add(LogType.Info, "пришел запрос детальной информации о товаре if (dialog is ralraRex.StockRobot.Newico.Messages.PMessage)");

                var message = (PMessage) dialog;
                Logger.Instance.Add(LogType.Info, string.Format(@"PMessage._RequesterNumber={0},
                                        PMessage.Barcode={1},
                                        PMessage.BarcodeOrigin={2},
                                        PMessage.Code={3},
                                        PMessage.Country={4},
                                        PMessage.Datamatrix={5},
                                        PMessage.MessageId={6},
                                        PMessage.Method={7},
                                        PMessage.OrderIdentifier={8},
                                        PMessage.Password={9},
                                        PMessage.RequesterNumber={10},
                                        PMessage.RobotID={11},
                                        PMessage.StorageID={12},
                                        PMessage.TransactionID={13},
                                        PMessage.Username={14},
                                        PMessage.Version={15}",
                                                            message._RequesterNumber
                                                            , message.Barcode
                                                            , message.BarcodeOrigin
                                                            , message.Code
                                                            , message.Country
                                                            , message.Datamatrix
                                                            , message.MessageId
                                                            , message.Method
                                                            , message.OrderIdentifier
                                                            , "***"
                                                            , message.RequesterNumber
                                                            , message.RobotID
                                                            , message.StorageID
                                                            , message.TransactionID
                                                            , message.Username
                                                            , message.Version
                                    ));

                // Same id conversion as for DMessage: numeric movement id first, then its GUID for
                // the lot lookup.
                var idMovement = message.OrderIdentifier.GetLong();
                Guid idMovementGlobal = CommonBL.GetGuidByIdMovement(idMovement);
                Logger.Instance.Add(LogType.Info, string.Format(@"idMovement={0},
                                          idMovementGlobal={1}", idMovement, idMovementGlobal));

                // Called for every PMessage before the product lookup, whatever that lookup later
                // returns, with zeros for the two numeric arguments and true for the last.
                CommonBL.RobotUpdateInputSession(idMovement, 0, 0, true);

                // kiz comes from the Datamatrix text through CommonUtils.GetGtinSgtin and may be
                // null, as the log line after it shows. The lookup receives both the scanned
                // barcode and kiz.
                string kiz = CommonUtils.GetGtinSgtin(message.Datamatrix);
                var lot = LotModel.GetProductInfo(idMovementGlobal, message.Barcode, kiz, StockRobotSetting.RobotType.Newico);
                // PCommand is built whether or not a lot was found; the null case is only told
                // apart in the log branch below.
                var command = new PCommand(message, lot);

                Logger.Instance.Add(LogType.Info, @"пришел запрос детальной информации о товаре if (dialog is ralraRex.StockRobot.Newico.Messages.PMessage) Отправляем PCommand");
                Logger.Instance.Add(LogType.Info, string.Format(@"kiz={0}", kiz ?? "null"));
                if (lot != null)
                {
                    Logger.Instance.Add(LogType.Info, string.Format(@"lot.Adresses={0},
                                        lot.BarCode={1},
                                        lot.Counter={2},
                                        lot.Country={3},
                                        lot.DocumentCode={4},
                                        lot.ExpireDate={5},
                                        lot.GoodsCode={6},
                                        lot.GoodsName={7},
                                        lot.GtinSgtin={8},
                                        lot.IdBarcode={9},
                                        lot.IdDocumentItem={10},
                                        lot.IdGoods={11},
                                        lot.IdLotGlobal={12},
                                        lot.IdStore={13},
                                        lot.InternalBarcode={14},
                                        lot.IsKiz={15},
                                        lot.ItemName={16},
                                        lot.ItemType={17},
                                        lot.ItemUnit={18},
                                        lot.MaxQuantity={19},
                                        lot.OrderNumber={20},
                                        lot.Quantity={21},
                                        lot.SeriesName={22},
                                        lot.UseBatchAccounting={23},
                                        lot.UseExpireDate={24},
                                        lot.UseRefrigerated={25}",
                                                                lot.Adresses, lot.BarCode, lot.Counter, lot.Country, lot.DocumentCode, lot.ExpireDate, lot.GoodsCode, lot.GoodsName, lot.GtinSgtin, lot.IdBarcode, lot.IdDocumentItem, lot.IdGoods, lot.IdLotGlobal, lot.IdStore, lot.InternalBarcode, lot.IsKiz, lot.ItemName, lot.ItemType, lot.ItemUnit, lot.MaxQuantity, lot.OrderNumber, lot.Quantity, lot.SeriesName, lot.UseBatchAccounting, lot.UseExpireDate, lot.UseRefrigerated
                                                                ));
                }
                else
                {
                    Logger.Instance.Add(LogType.Info, string.Format(@"lot=null"));
                }
                Logger.Instance.Add(LogType.Info, string.Format(@"PCommand._RequesterNumber={0},
                                                PCommand.Barcode={1},
                                                PCommand.Code={2},
                                                PCommand.Country={3},
                                                PCommand.DatamatrixRequired={4},
                                                PCommand.EndDate={5},
                                                PCommand.ItemName={6},
                                                PCommand.ItemType={7},
                                                PCommand.ItemUnit={8},
                                                PCommand.MessageId={9},
                                                PCommand.Method={10},
                                                PCommand.OrderIdentifier={11},
                                                PCommand.Password={12},
                                                PCommand.ProductCode={13},
                                                PCommand.RequesterNumber={14},
                                                PCommand.RobotID={15},
                                                PCommand.RowManufacturerIdentifier={16},
                                                PCommand.StatusCode={17},
                                                PCommand.StorageID={18},
                                                PCommand.TransactionID={19},
                                                PCommand.Username={20},
                                                PCommand.Version={21}",
                                                                command._RequesterNumber
                                                                , command.Barcode
                                                                , command.Code
                                                                , command.Country
                                                                , command.DatamatrixRequired
                                                                , command.EndDate
                                                                , command.ItemName
                                                                , command.ItemType
                                                                , command.ItemUnit
                                                                , command.MessageId
                                                                , command.Method
                                                                , command.OrderIdentifier
                                                                , "***"
                                                                , command.ProductCode
                                                                , command.RequesterNumber
                                                                , command.RobotID
                                                                , command.RowManufacturerIdentifier
                                                                , command.StatusCode
                                                                , command.StorageID
                                                                , command.TransactionID
                                                                , command.Username
                                                                , command.Version
                                        ));

                // The product reply goes out through the send queue like every other reply.
                _commands.Enqueue(command);
            }
            else if (dialog is ZMessage)
            {
                Logger.Instance.Add(LogType.Info, "пришел запрос разрешения загрузки в робот if (dialog is ZMessage)");

                var message = (ZMessage) dialog;
                Logger.Instance.Add(LogType.Info, string.Format(@"ZMessage._RequesterNumber={0},
                                        ZMessage.Barcode={1},
                                        ZMessage.BarcodeOrigin={2},
                                        ZMessage.Code={3},
                                        ZMessage.Datamatrix={4},
                                        ZMessage.MessageId={5},
                                        ZMessage.MessageID={6},
                                        ZMessage.Method={7},
                                        ZMessage.OrderIdentifier={8},
                                        ZMessage.OrderType={9},
                                        ZMessage.Password={10},
                                        ZMessage.QuantityInRobot={11},
                                        ZMessage.RequesterNumber={12},
                                        ZMessage.RobotID={13},
                                        ZMessage.StorageID={14},
                                        ZMessage.TransactionID={15},
                                        ZMessage.Username={16},
                                        ZMessage.Version={17}",
                                                            message._RequesterNumber
                                                            , message.Barcode
                                                            , message.BarcodeOrigin
                                                            , message.Code
                                                            , message.Datamatrix
                                                            , message.MessageId
                                                            , message.MessageID
                                                            , message.Method
                                                            , message.OrderIdentifier
                                                            , message.OrderType
                                                            , "***"
                                                            , message.QuantityInRobot
                                                            , message.RequesterNumber
                                                            , message.RobotID
                                                            , message.StorageID
                                                            , message.TransactionID
                                                            , message.Username
                                                            , message.Version
                                    ));

                // The movement id and GUID are needed in both branches below, for the lot lookup
                // and for the input session counter calls.
                var idMovement = message.OrderIdentifier.GetLong();
                Guid idMovementGlobal = CommonBL.GetGuidByIdMovement(idMovement);
                Logger.Instance.Add(LogType.Info, string.Format(@"idMovement={0},
                                          idMovementGlobal={1}", idMovement, idMovementGlobal));
                // lot and kiz stay null unless the order type is Input, and ZCommand then receives
                // nulls for both.
                ILot lot = null;
                string kiz = null;
                if (message.OrderType == (int) StockRobotSetting.TypeofMovement.Input)
                {
                    Logger.Instance.Add(LogType.Info, "пришел запрос разрешения загрузки в робот if (message.OrderType == (int)EOrderType.NewDelivery)");

                    // Same kiz extraction and lot lookup as the PMessage branch, done only for
                    // Input order types.
                    kiz = CommonUtils.GetGtinSgtin(message.Datamatrix);
                    lot = LotModel.GetProductInfo(idMovementGlobal, message.Barcode, kiz, StockRobotSetting.RobotType.Newico);

                    Logger.Instance.Add(LogType.Info, string.Format(@"kiz={0}", kiz ?? "null"));
                    if (lot != null)
                    {
                        Logger.Instance.Add(LogType.Info, string.Format(@"lot.Adresses={0},
                                        lot.BarCode={1},
                                        lot.Counter={2},
                                        lot.Country={3},
                                        lot.DocumentCode={4},
                                        lot.ExpireDate={5},
                                        lot.GoodsCode={6},
                                        lot.GoodsName={7},
                                        lot.GtinSgtin={8},
                                        lot.IdBarcode={9},
                                        lot.IdDocumentItem={10},
                                        lot.IdGoods={11},
                                        lot.IdLotGlobal={12},
                                        lot.IdStore={13},
                                        lot.InternalBarcode={14},
                                        lot.IsKiz={15},
                                        lot.ItemName={16},
                                        lot.ItemType={17},
                                        lot.ItemUnit={18},
                                        lot.MaxQuantity={19},
                                        lot.OrderNumber={20},
                                        lot.Quantity={21},
                                        lot.SeriesName={22},
                                        lot.UseBatchAccounting={23},
                                        lot.UseExpireDate={24},
                                        lot.UseRefrigerated={25}",
                                                                lot.Adresses, lot.BarCode, lot.Counter, lot.Country, lot.DocumentCode, lot.ExpireDate, lot.GoodsCode, lot.GoodsName, lot.GtinSgtin, lot.IdBarcode, lot.IdDocumentItem, lot.IdGoods, lot.IdLotGlobal, lot.IdStore, lot.InternalBarcode, lot.IsKiz, lot.ItemName, lot.ItemType, lot.ItemUnit, lot.MaxQuantity, lot.OrderNumber, lot.Quantity, lot.SeriesName, lot.UseBatchAccounting, lot.UseExpireDate, lot.UseRefrigerated
                                                                ));
                    }
                    else
                    {
                        Logger.Instance.Add(LogType.Info, string.Format(@"lot=null"));
                    }
                }
                int quantitySavedSuccessed = 0;
                // A closed session skips the counter update and the count query.
                // quantitySavedSuccessed then stays 0, and sessionClosed = true goes into the
                // ZCommand.
                bool sessionClosed = CommonBL.IsInputSessionClosed(idMovement);
                if (!sessionClosed)
                {
                    // Adds 1 for this barcode before the robot reports the placement. An XMessage
                    // with a non-OK status later takes that 1 back.
                    CommonBL.RobotNewicoUpdateCounter(idMovement, 0, 0, String.Empty, String.Empty, message.Barcode, 1);

                    Logger.Instance.Add(LogType.Info, @"пришел запрос разрешения загрузки в робот if (dialog is ZMessage) if (lot != null && !sessionClosed)");


                    KeyValuePair<long, Guid> key = new KeyValuePair<long, Guid>(idMovement, idMovementGlobal);
                    // The count is read after the increment above, so it includes the item being
                    // asked about. The key pairs the numeric movement id with its GUID.
                    quantitySavedSuccessed = (int) CommonBL.GetInputLotsCount(null, message.Barcode, key);

                    Logger.Instance.Add(LogType.Info, string.Format(@"пришел запрос разрешения загрузки в робот if (dialog is ZMessage) if (lot != null && !sessionClosed) 
                                                            quantitySavedSuccessed={0}", quantitySavedSuccessed));
                }
                // ZCommand receives the lot, kiz, saved count and closed flag, and its StatusCode
                // decides whether the movement barcode is updated.
                var command = new ZCommand(message, lot, kiz, quantitySavedSuccessed, sessionClosed);
                // Only when ZCommand allows storing to the robot is the movement barcode updated.
                // That branch reads lot.IdDocumentItem and lot.IdBarcode, so it depends on lot
                // having been found.
                if (command.StatusCode == (int) Newico.Messages.EState.StoreToRobotAllowed)
                {
                    // kizGtin is the message's BarcodeOrigin when CommonUtils.ExistsKiz accepts
                    // the message and kiz, and null otherwise; that value is stored on the
                    // movement barcode.
                    string kizGtin = CommonUtils.ExistsKiz(message, kiz) ? message.BarcodeOrigin : null;

                    Logger.Instance.Add(LogType.Info, string.Format(@"пришел запрос разрешения загрузки в робот if (dialog is ZMessage) if (command.StatusCode == (int)EState.StoreToRobotAllowed)
                                                            kizGtin={0}", kizGtin));
                    DocumentModel.UpdateMovementBarcode(lot.IdDocumentItem, lot.IdBarcode, kizGtin);
                }

                Logger.Instance.Add(LogType.Info, @"пришел запрос разрешения загрузки в робот if (dialog is ZMessage) Отправляем ZCommand");

                Logger.Instance.Add(LogType.Info, string.Format(@"ZCommand._RequesterNumber={0},
                                            ZCommand.DatamatrixValid={1},
                                            ZCommand.MessageId={2},
                                            ZCommand.MessageID={3},
                                            ZCommand.Method={4},
                                            ZCommand.OrderIdentifier={5},
                                            ZCommand.OrderType={6},
                                            ZCommand.Password={7},
                                            ZCommand.PISCode={8},
                                            ZCommand.RequesterNumber={9},
                                            ZCommand.RobotID={10},
                                            ZCommand.StatusCode={11},
                                            ZCommand.StorageID={12},
                                            ZCommand.TransactionID={13},
                                            ZCommand.Username={14},
                                            ZCommand.Version={15}",
                                                                command._RequesterNumber,
                                                                command.DatamatrixValid,
                                                                command.MessageId
                                                                , command.MessageID
                                                                , command.Method
                                                                , command.OrderIdentifier
                                                                , command.OrderType
                                                                , "***"
                                                                , command.PISCode
                                                                , command.RequesterNumber
                                                                , command.RobotID
                                                                , command.StatusCode
                                                                , command.StorageID
                                                                , command.TransactionID
                                                                , command.Username
                                                                , command.Version
                                        ));
                // The load reply is queued after any barcode update, so the database change comes
                // before the reply is written.
                _commands.Enqueue(command);
            }
            else if (dialog is XMessage)
            {
                Logger.Instance.Add(LogType.Info, "пришло сообщение о результате размещения товара в хранилище системы if (dialog is XMessage)");

                var message = (XMessage) dialog;
                Logger.Instance.Add(LogType.Info, string.Format(@"XMessage._RequesterNumber={0},
                                        XMessage.Barcode={1},
                                        XMessage.Code={2},
                                        XMessage.IsKiz={3},
                                        XMessage.MessageId={4},
                                        XMessage.Method={5},
                                        XMessage.OrderIdentifier={6},
                                        XMessage.OrderType={7},
                                        XMessage.Password={8},
                                        XMessage.PISCode={9},
                                        XMessage.RequesterNumber={10},
                                        XMessage.RobotID={11},
                                        XMessage.StatusCode={12},
                                        XMessage.StorageID={13},
                                        XMessage.TransactionID={14},
                                        XMessage.Username={15},
                                        XMessage.Version={16}",
                                                            message._RequesterNumber
                                                            , message.Barcode
                                                            , message.Code
                                                            , message.IsKiz
                                                            , message.MessageId
                                                            , message.Method
                                                            , message.OrderIdentifier
                                                            , message.OrderType
                                                            , "***"
                                                            , message.PISCode
                                                            , message.RequesterNumber
                                                            , message.RobotID
                                                            , message.StatusCode
                                                            , message.StorageID
                                                            , message.TransactionID
                                                            , message.Username
                                                            , message.Version
                                    ));

                // The placement result is tied back to its movement the same way as the load
                // request, through OrderIdentifier, the numeric id and its GUID.
                var idMovement = message.OrderIdentifier.GetLong();
                Guid idMovementGlobal = CommonBL.GetGuidByIdMovement(idMovement);

                Logger.Instance.Add(LogType.Info, string.Format(@"idMovement={0},
                                              idMovementGlobal={1}", idMovement, idMovementGlobal));

                // On OK, the session is prepared for the movement only while the input session is
                // still open and DocumentModel allows processing for the Newico robot type.
                if (message.StatusCode == (int) Newico.Messages.EState.OK)
                {
                    Logger.Instance.Add(LogType.Info, @"пришло сообщение о результате размещения товара в хранилище системы if (dialog is XMessage) if (message.StatusCode == (int)EState.OK)");

                    if (!CommonBL.IsInputSessionClosed(idMovement))
                    {
                        Logger.Instance.Add(LogType.Info, @"пришло сообщение о результате размещения товара в хранилище системы if (dialog is XMessage) if (message.StatusCode == (int)EState.OK) if (!CommonBL.IsInputSessionClosed(idMovement))");

                        if (DocumentModel.AllowProcess(idMovementGlobal, StockRobotSetting.RobotType.Newico))
                        {
                            Logger.Instance.Add(LogType.Info, @"пришло сообщение о результате размещения товара в хранилище системы if (dialog is XMessage) if (message.StatusCode == (int)EState.OK) if (!CommonBL.IsInputSessionClosed(idMovement)) if (DocumentModel.AllowProcess(idMovementGlobal, RobotType.Newico))");

                            // Called with false as the first argument and the movement GUID;
                            // nothing is queued back to the robot for an XMessage.
                            CommonBL.PrepareInputSessionForMovement(false, idMovementGlobal);
                        }
                    }
                }
                else
                {
                    Logger.Instance.Add(LogType.Info, @"пришло сообщение о результате размещения товара в хранилище системы if (dialog is XMessage) if (message.StatusCode != (int)EState.OK)");

                    KeyValuePair<long, Guid> key = new KeyValuePair<long, Guid>(idMovement, idMovementGlobal);
                    // Read before any change, so it reflects the count including the item that
                    // failed.
                    int quantitySavedSuccessed = (int) CommonBL.GetInputLotsCount(null, message.Barcode, key);

                    Logger.Instance.Add(LogType.Info, string.Format(@"пришло сообщение о результате размещения товара в хранилище системы 
                                                                if (dialog is XMessage) if (message.StatusCode != (int)EState.OK)
                                                                quantitySavedSuccessed={0}", quantitySavedSuccessed));

                    // Undoes the +1 made when the matching ZMessage was allowed. Example: a
                    // positive count leads to one call with -1; a count of 0 leaves the counter
                    // alone.
                    if (quantitySavedSuccessed > 0)
                    {
                        CommonBL.RobotNewicoUpdateCounter(idMovement, 0, 0, String.Empty, String.Empty, message.Barcode, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Saves at most one SERIES per IdLotGlobal. A second call for the same lot does nothing,
        /// even with another date, because the cache entry from the first call is kept.
        /// </summary>
        private void CreateSeriesForMovement(ILot lot, DateTime date)
        {
            if (!_seriesDictionary.ContainsKey(lot.IdLotGlobal))
            {
                var series = new SERIES();
                series.BEST_BEFORE = date;
                series.ID_GOODS = lot.IdGoods;
                // Each new series gets a fresh GUID. SERIES_BL.Save receives the lot's IdLotGlobal
                // as its last argument and false as its second.
                series.ID_SERIES_GLOBAL = Guid.NewGuid();

                var serBl = new SERIES_BL(MultiServerBL.GetDataService());
                serBl.Save(series, false, lot.IdLotGlobal);
                _seriesDictionary.Add(lot.IdLotGlobal, series);
            }
        }

        /// <summary>
        /// Runs on each timer tick and once from the constructor. An attempt starts only when no
        /// connection exists and none is pending, and _canConnect stays false until the client
        /// reports a failure or a disconnect.
        /// </summary>
        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            if (_canConnect && !_connected)
            {
                _canConnect = false;
                Raise.Event(Progress, this, "Попытка подключения");
                InitializeClient();
            }
        }

        /// <summary>
        /// A failed write also reopens the send gate, so the queue does not stall behind a write
        /// that will never complete.
        /// </summary>
        private void OnClientWriteException(object sender, ExceptionEventArgs e)
        {
            _canSend = true;
        }

        /// <summary>
        /// Completion of the outstanding write lets the send loop take the next command on its next
        /// pass.
        /// </summary>
        private void OnDataWritted(object sender, DataWriteEventArgs e)
        {
            _canSend = true;
        }

        /// <summary>
        /// Runs on the client's read callback. Each read chunk is treated as one whole message and
        /// deserialized on its own.
        /// </summary>
        private void OnDataReaded(object sender, DataReadEventArgs e)
        {
            MetaData.Core.Logger.LogMessage(string.Format(@"{2}:{0} {1}", LogType.Received, e.Data, TypeName));
            Logger.Instance.Add(LogType.Received, e.Data);
            try
            {
                if (string.IsNullOrEmpty(e.Data))
                {
                    return;
                }

                // ReadHandlerProc gets every non-empty chunk before deserialization, including
                // chunks that later fail to parse.
                if (ReadHandlerProc != null)
                {
                    MetaData.Core.Logger.LogMessage("Call: locReadHandlerProc");
                    ReadHandlerProc(this, e);
                }

                // e.Data is checked again after ReadHandlerProc has run on the same args object.
                if (string.IsNullOrEmpty(e.Data))
                {
                    return;
                }

                string content = e.Data;
                // The result is cast to BaseMessage. A non-null result of another type throws
                // InvalidCastException, which the catch below logs and rethrows.
                var message = (BaseMessage) NewicoSerialization.Deserialize(content);
                // An EMessage is only written to the error log and never reaches the message queue
                // or Check.
                if (message is EMessage)
                {
                    Logger.Instance.Add(LogType.Error, ((EMessage)message).ToString());
                }
                else
                {
                    // A chunk that deserializes to null is logged as an error and dropped.
                    if (message == null)
                    {
                        MetaData.Core.Logger.LogMessage(string.Format(@"{2}:{0} {1}", LogType.Received, e.Data, TypeName));
                        Logger.Instance.Add(LogType.Error, e.Data);
                        return;
                    }
                    Logger.Instance.Add(LogType.Received, content);
                    // Handing the message to the queue keeps this callback short; Check later runs
                    // on the Recive thread.
                    _messages.Enqueue(message);
                }
            }
            catch (Exception e1)
            {
                MetaData.Core.Logger.ErrorException(string.Format(@"{2}:{0} {1}", LogType.Error, e.Data, TypeName), e1);
                Logger.Instance.Add(LogType.Error, e.Data);
                // The exception is rethrown to the AsyncTcpClient code that raised DataReaded,
                // after both loggers have recorded it.
                throw;
            }
        }

        /// <summary>
        /// The timer is still running after a failed attempt, since only OnConnected stops it, so
        /// setting _canConnect lets the next tick retry.
        /// </summary>
        private void OnClientConnectException(object sender, ExceptionEventArgs e)
        {
            _canConnect = true;
            Raise.Event(Progress, this, "Попытка подключения не удалась");
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            // Restarting the timer and resetting both flags lets OnElapsed open a new client
            // within 15 seconds.
            _timer.Start();
            _connected = false;
            _canConnect = true;
            // A pick order still waiting for A messages is released, since no more can arrive on
            // this connection.
            if (_aDialogResetEvent != null)
            {
                _aDialogResetEvent.Set();
            }
            // The dropped client is disconnected here, but its handlers stay attached until
            // InitializeClient replaces it.
            _client.Disconnect();
            Raise.Event(Disconnected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Нет связи с устройством");
        }

        private void OnConnected(object sender, EventArgs e)
        {
            // Stopping the timer ends reconnect attempts while the link is up.
            _timer.Stop();
            _connected = true;
            // Any write left outstanding on the previous connection no longer blocks the queue.
            _canSend = true;
            Raise.Event(Connected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Устройство подключено");
        }

        /// <summary>
        /// Sends one SCommand and waits up to DiagnosticTimeout for any SMessage. Ready requires
        /// the reply's TransactionID to equal the command's. A reply with another id gives
        /// NotConnected, and no reply gives NotReady.
        /// </summary>
        IDiagnosticResult IDevice.Diagnostic()
        {
            var result = new DiagnosticResult();
            if (!_connected)
            {
                result.ResultType = DiagnosticResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, "Diagnostic Not Connected");
                return result;
            }

            var resetEvent = new ManualResetEvent(false);
            IDialog dialog = null;
            // The handler only stores the reply and signals; it runs on the Recive thread while
            // this call waits.
            ReadDialogEventHandler dialogEvent = e =>
                                                     {
                                                         dialog = e.Dialog;
                                                         resetEvent.Set();
                                                     };
            // Subscribed before the command is queued, so a fast reply cannot arrive before anyone
            // listens.
            GetDiagnosticEvent += dialogEvent;
            var command = new SCommand();
            command.Username = _robotSettings.Login;
            command.Password = _robotSettings.Password;
            command.RobotID = _robotSettings.Robot_Id;
            command.StorageID = _robotSettings.Storage_Id;
            command.RequesterNumber = RobotManager.Instance.RequesterNumber;
            // The command waits in the queue behind earlier commands, and that time counts against
            // DiagnosticTimeout.
            _commands.Enqueue(command);
            if (resetEvent.WaitOne(_robotSettings.DiagnosticTimeout))
            {
                var message = (SMessage) dialog;
                // Starts as NotConnected, so an SMessage answering another request downgrades the
                // result instead of reporting Ready.
                DiagnosticResultType type = DiagnosticResultType.NotConnected;
                if (message.TransactionID == command.TransactionID)
                {
                    type = DiagnosticResultType.Ready;
                }
                result.ResultType = type;
                Raise.Event(Progress, this, type.ToString());
            }
            else
            {
                result.ResultType = DiagnosticResultType.NotReady;
                // On timeout, Disconnected is raised to subscribers although _connected and the
                // client are left as they are.
                Raise.Event(Disconnected, this, EventArgs.Empty);
                Logger.Instance.Add(LogType.Info, "Diagnostic Timeout ");
            }
            // Unsubscribed in both outcomes, so later SMessages no longer touch this call's
            // variables.
            GetDiagnosticEvent -= dialogEvent;
            return result;
        }

        /// <summary>
        /// Sends nothing to the robot and returns a QuantityResult with its initial values.
        /// </summary>
        IQuantityResult IDevice.GetQuantity(ILot lot)
        {
            var result = new QuantityResult();
            return result;
        }

        /// <summary>
        /// Like GetQuantity, it returns a fresh QuantityResult without contacting the device;
        /// orderNumber and lot are not read.
        /// </summary>
        public IQuantityResult GetLotQuantity(int orderNumber, ILot lot)
        {
            var result = new QuantityResult();
            return result;
        }

        /// <summary>
        /// orders must hold at least one line, since orders[0] is read. orderNumber must not
        /// already be active, and the order lines must not already be in _counterLots;
        /// Dictionary.Add throws ArgumentException on a duplicate key.
        /// </summary>
        IPickOrderResult IDevice.PickOrder(int orderNumber, int outputNumber, List<ILot> orders, ref List<ILot> pickedLots, Guid idDocument)
        {
            var result = new PickOrderResult();

            if (!_connected)
            {
                result.ResultType = PickOrderResultType.NotConnected;
                Logger.Instance.Add(LogType.Info, "PickOrder Not Connected");
                return result;
            }

            // Locking on the settings object makes PickOrder calls on this device run one at a
            // time, which the shared _aDialogResetEvent and _addedLots need. The lock is held
            // through the whole wait below.
            lock (_robotSettings)
            {
                _aDialogResetEvent = new ManualResetEvent(false);
                var doc = new Document();
                doc.IdDocument = idDocument;
                doc.Orders = orders;
                foreach (ILot order in doc.Orders)
                {
                    // Each line's counter starts at its quantity cast to int.
                    // NewicoDevicePickOrderEvent counts it down as picked lots arrive.
                    _counterLots.Add(order, (int) order.Quantity);
                }
                // The message list is registered before the order becomes active, so a reply
                // routed to this document always finds its list.
                _docMessages.Add(doc, new List<AMessage>());
                // A new TransactionID per pick lets NewicoDevicePickOrderEvent find the order
                // number from a reply's TransactionID.
                var transactionId = Guid.NewGuid();
                // Both maps change under the ActiveOrders lock, so GetAvailableItemsToUnload never
                // sees one without the other.
                lock (ActiveOrders)
                {
                    ActiveOrders.Add(orderNumber, doc);
                    TransactionToActiveOrders.Add(transactionId, orderNumber);
                }

                var command = new ACommand();
                command.Username = _robotSettings.Login;
                command.Password = _robotSettings.Password;
                command.RobotID = _robotSettings.Robot_Id;
                command.StorageID = _robotSettings.Storage_Id;
                command.TransactionID = transactionId;
                command.RequesterNumber = RobotManager.Instance.RequesterNumber;
                command.BranchID = 0;
                command.OutputNumber = outputNumber;
                command.Priority = 1;
                command.Country = "0";
                command.AckMe = 0;

                // The command carries the barcode and quantity of the first order line only; the
                // other lines are used only for counting and result building.
                command.Barcode = orders[0].BarCode;
                command.Code = "0";
                command.Quantity = Convert.ToInt32(orders[0].Quantity);
                _commands.Enqueue(command);
                // The pick-start event is raised after the command is queued and before the wait
                // begins.
                StockRobotEvents.Instance.OnStockRobotPickStartEvent(new StockRobotPickStartEventArgs(orders));
                // WaitOne blocks until NewicoDevicePickOrderEvent calls Set for this document, the
                // connection drops or the pick-order timeout passes. The lock on _robotSettings is
                // held for the whole wait.
                if (_aDialogResetEvent.WaitOne(_robotSettings.PickOrderTimeout))
                {
                    Logger.Instance.Add(LogType.Info, "PickOrder if (_aDialogResetEvent.WaitOne())");

                    // If the document's message list is gone, none of the result handling below
                    // runs and result keeps its initial type.
                    if (_docMessages.ContainsKey(doc))
                    {
                        // Only replies with status OK are used for picked lots; replies with the
                        // other forwarded codes count toward releasing the wait but add nothing
                        // here.
                        var docMessagesOK = _docMessages[doc].FindAll(m => m.StatusCode == (int) EState.OK);
                        if ((docMessagesOK != null) && (docMessagesOK.Count > 0))
                        {
                            Logger.Instance.Add(LogType.Info, @"PickOrder if (docMessagesOK != null && docMessagesOK.Count > 0)");

                            Logger.Instance.Add(LogType.Info, "PickOrder docMessagesOK");
                            Logger.Instance.Add(LogType.Info, docMessagesOK.Aggregate(string.Empty, (s, itemDoc) =>
                                      s + string.Format(@"itemDoc._RequesterNumber={0},
                                      itemDoc.Barcode={1},
                                      itemDoc.Code={2},
                                      itemDoc.MessageId={3},
                                      itemDoc.Method={4},
                                      itemDoc.OutputNumber={5},
                                      itemDoc.Quantity={6},
                                      itemDoc.RequesterNumber={7},
                                      itemDoc.RobotID={8},
                                      itemDoc.StatusCode={9},
                                      itemDoc.StorageID={10},
                                      itemDoc.TransactionID={11}",
                                          itemDoc._RequesterNumber
                                        , itemDoc.Barcode
                                        , itemDoc.Code
                                        , itemDoc.MessageId
                                        , itemDoc.Method
                                        , itemDoc.OutputNumber
                                        , itemDoc.Quantity
                                        , itemDoc.RequesterNumber
                                        , itemDoc.RobotID
                                        , itemDoc.StatusCode
                                        , itemDoc.StorageID
                                        , itemDoc.TransactionID
                                          )));

                            Logger.Instance.Add(LogType.Info, "PickOrder _addedLots");
                            Logger.Instance.Add(LogType.Info, _addedLots.Aggregate(string.Empty, (s, _addedLot) =>
                                      s + string.Format(@"_addedLot.BAR_CODE={0},
                                      _addedLot.GOODS_CODE={1},
                                      _addedLot.ID_LOT_GLOBAL={2},
                                      _addedLot.INTERNAL_BARCODE={3},
                                      _addedLot.KIZ={4},
                                      _addedLot.QUANTITY={5}",
                                          _addedLot.BAR_CODE
                                        , _addedLot.GOODS_CODE
                                        , _addedLot.ID_LOT_GLOBAL
                                        , _addedLot.INTERNAL_BARCODE
                                        , _addedLot.KIZ
                                        , _addedLot.QUANTITY
                                          )));

                            // Rebuilt from scratch, so any list the caller passed in by ref is
                            // replaced, even when no lot matches.
                            pickedLots = new List<ILot>();
                            foreach (AMessage msg in docMessagesOK)
                            {
                                // Each PISCode entry is matched to the first ROBOT_LOT that still
                                // has quantity. A non-KIZ entry matches on INTERNAL_BARCODE and a
                                // KIZ entry on KIZ. An entry with no match adds no lot.
                                foreach (PISCode dmsg in msg.Quantities)
                                {
                                    var lot = new Lot();
                                    lot.BarCode = msg.Barcode;
                                    lot.OrderNumber = orderNumber;
                                    lot.IsKiz = dmsg.IsKiz == 1;

                                    foreach (ROBOT_LOT addedLot in _addedLots)
                                    {
                                        if (addedLot.QUANTITY > 0)
                                        {
                                            if (((dmsg.IsKiz == 0) && (addedLot.INTERNAL_BARCODE == dmsg.ID)) ||
                                                ((dmsg.IsKiz == 1) && (addedLot.KIZ == dmsg.ID)))
                                            {
                                                lot.IdLotGlobal = addedLot.ID_LOT_GLOBAL;
                                                lot.InternalBarcode = addedLot.INTERNAL_BARCODE;
                                                // The whole remaining quantity of the matched record
                                                // is taken, not the entry's Amount. Example: two
                                                // non-KIZ entries with the same ID and one record of
                                                // 3 give one picked lot of 3, and the second entry
                                                // finds nothing.
                                                lot.Quantity = addedLot.QUANTITY;
                                                lot.GoodsCode = addedLot.GOODS_CODE;
                                                lot.GtinSgtin = dmsg.ID;

                                                // Zeroing marks the record as used, so the check on
                                                // QUANTITY > 0 skips it for every later entry.
                                                addedLot.QUANTITY = 0;
                                                pickedLots.Add(lot);
                                                break;
                                            }
                                        }
                                    }

                                    Logger.Instance.Add(LogType.Info, "PickOrder dmsg.Quantities");
                                    Logger.Instance.Add(LogType.Info, msg.Quantities.Aggregate(string.Empty, (s, msgQuantities) =>
                                              s + string.Format(@"msgQuantities.Amount={0},
                                      msgQuantities.ExpiryDates={1},
                                      msgQuantities.ID={2},
                                      msgQuantities.IsKiz={3}",
                                                  msgQuantities.Amount
                                                , msgQuantities.ExpiryDates
                                                , msgQuantities.ID
                                                , msgQuantities.IsKiz
                                                  )));
                                }
                            }

                            Logger.Instance.Add(LogType.Info, "PickOrder pickedLots");
                            Logger.Instance.Add(LogType.Info, pickedLots.Aggregate(string.Empty, (s, pickedLot) =>
                                      s + string.Format(@"pickedLot.Adresses={0},
                                      pickedLot.BarCode={1},
                                      pickedLot.Counter={2},
                                      pickedLot.Country={3},
                                      pickedLot.DocumentCode={4},
                                      pickedLot.ExpireDate={5},
                                        pickedLot.GoodsCode={6},
                                        pickedLot.GoodsName={7},
                                        pickedLot.IdBarcode={8},
                                        pickedLot.IdDocumentItem={9},
                                        pickedLot.IdGoods={10},
                                        pickedLot.IdLotGlobal={11},
                                        pickedLot.IdStore={12},
                                        pickedLot.InternalBarcode={13},
                                        pickedLot.IsKiz={14},
                                        pickedLot.ItemName={15},
                                        pickedLot.ItemType={16},
                                        pickedLot.ItemUnit={17},
                                        pickedLot.MaxQuantity={18},
                                        pickedLot.OrderNumber={19},
                                        pickedLot.Quantity={20},
                                        pickedLot.SeriesName={21},
                                        pickedLot.GtinSgtin={22}",
                                          pickedLot.Adresses, pickedLot.BarCode, pickedLot.Counter, pickedLot.Country, pickedLot.DocumentCode, pickedLot.ExpireDate, pickedLot.GoodsCode, pickedLot.GoodsName, pickedLot.IdBarcode, pickedLot.IdDocumentItem, pickedLot.IdGoods, pickedLot.IdLotGlobal, pickedLot.IdStore, pickedLot.InternalBarcode, pickedLot.IsKiz, pickedLot.ItemName, pickedLot.ItemType, pickedLot.ItemUnit, pickedLot.MaxQuantity, pickedLot.OrderNumber, pickedLot.Quantity, pickedLot.SeriesName, pickedLot.GtinSgtin
                                          )));

                            // CheckPickedAll compares the ordered lines with the picked lots for
                            // the Newico robot type; false makes the result Partial.
                            if (pickedLots.Count > 0)
                            {
                                bool allAdded = CommonBL.CheckPickedAll(orders, pickedLots, StockRobotSetting.RobotType.Newico);
                                if (!allAdded)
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
                        }
                        else
                        {
                            // Every reply for this document had a forwarded non-OK status, so
                            // nothing was picked.
                            result.ResultType = PickOrderResultType.Canceled;
                            Logger.Instance.Add(LogType.Info, string.Format("Canceled Pick order {0}", orderNumber));
                        }
                        // Counters, messages and the shared added-lot list are cleared before the
                        // order entries are removed, leaving the next pick a clean state.
                        PickOrderCollectionsClear(doc);

                        // NewicoDevicePickOrderEvent may have removed the entries already once
                        // every counter reached zero, so both removals check first.
                        if (ActiveOrders.ContainsKey(orderNumber))
                        {
                            ActiveOrders.Remove(orderNumber);
                        }
                        if (TransactionToActiveOrders.ContainsKey(transactionId))
                        {
                            TransactionToActiveOrders.Remove(transactionId);
                        }
                    }
                }
                else
                {
                    result.ResultType = PickOrderResultType.Timeout;
                    Logger.Instance.Add(LogType.Info, string.Format("Pick order Timeout OrderNumber: {0}", orderNumber));
                    // The missing A messages are given up, so the next pick can count its lots again.
                    PickOrderCollectionsClear(doc);
                    // Dictionary.Remove returns false for a missing key, so this is harmless if
                    // the reply handler already removed the order.
                    lock (ActiveOrders)
                    {
                        ActiveOrders.Remove(orderNumber);
                        TransactionToActiveOrders.Remove(transactionId);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// _addedLots is emptied completely, while _counterLots and _docMessages lose only the
        /// entries of this document.
        /// </summary>
        private void PickOrderCollectionsClear(Document doc)
        {
            if (_addedLots != null)
            {
                _addedLots.Clear();
            }
            if (doc.Orders != null)
            {
                for (int i = doc.Orders.Count - 1; i >= 0; i--)
                {
                    ILot order = doc.Orders[i];
                    // Lines are removed by the same ILot keys PickOrder used, so only this pick's
                    // counters go.
                    if (_counterLots.ContainsKey(order))
                    {
                        _counterLots.Remove(order);
                    }
                }
            }
            if (_docMessages.ContainsKey(doc))
            {
                _docMessages.Remove(doc);
            }
        }

        /// <summary>
        /// Handles one pick reply on the Recive thread. It routes the reply to its document by
        /// TransactionID and records it. For an OK reply it saves the picked lots, merges them into
        /// _addedLots and counts down the line counters. It removes the active order when all
        /// counters reach zero, then releases PickOrder when enough replies are recorded.
        /// </summary>
        private void NewicoDevicePickOrderEvent(ReadDialogArgs e)
        {
            var message = (AMessage) e.Dialog;
            // orderNumber is set only when an OK reply finds its document. -1 marks an unknown
            // transaction, and the new Document is a placeholder replaced when the order is found.
            int orderNumber = 0;
            int orderNumberByMessage = -1;
            bool foundDocument = false;
            Document doc = new Document();
            Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent TransactionToActiveOrders");

            Logger.Instance.Add(LogType.Info, TransactionToActiveOrders.Aggregate(string.Empty, (s, TransactionToActiveOrder) =>
                      s + string.Format(@"TransactionToActiveOrder.Key={0},
                      TransactionToActiveOrder.Value={1}",
                          TransactionToActiveOrder.Key
                        , TransactionToActiveOrder.Value
                          )));

            // A reply whose TransactionID is unknown keeps orderNumberByMessage at -1 and is only
            // logged.
            if (TransactionToActiveOrders.ContainsKey(message.TransactionID))
            {
                orderNumberByMessage = TransactionToActiveOrders[message.TransactionID];
                Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (TransactionToActiveOrders.ContainsKey(message.TransactionID)) 
                                    message.TransactionID={0}, 
                                    orderNumberByMessage={1}", message.TransactionID, orderNumberByMessage));
            }
            Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent ActiveOrders");
            Logger.Instance.Add(LogType.Info, ActiveOrders.Aggregate(string.Empty, (s, ActiveOrder) =>
                      s + string.Format(@"ActiveOrder.Key={0},
                      ActiveOrder.Value={1}",
                          ActiveOrder.Key
                        , ActiveOrder.Value
                          )));

            // -1 finds nothing unless a pick was started with order number -1, so unknown
            // transactions leave foundDocument false and skip every step below.
            foundDocument = ActiveOrders.ContainsKey(orderNumberByMessage);

            Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent _docMessages");
            foreach (var docMessageItem in _docMessages)
            {
                Logger.Instance.Add(LogType.Info, string.Format(@"docMessageItem.Key.Date={0},
                      docMessageItem.Key.Id={1},
                      docMessageItem.Key.IdDocument={2},
                      docMessageItem.Key.idDocumentBase={3},
                      docMessageItem.Key.Mnemocode={4},",
                                                                docMessageItem.Key.Date
                                                                , docMessageItem.Key.Id
                                                                , docMessageItem.Key.IdDocument
                                                                , docMessageItem.Key.idDocumentBase
                                                                , docMessageItem.Key.Mnemocode
                                          ));
                Logger.Instance.Add(LogType.Info, docMessageItem.Key.Orders.Aggregate(string.Empty, (s, docMessageItemKeyOrder) =>
                          s + string.Format(@"docMessageItemKeyOrder.Adresses={0},
        docMessageItemKeyOrder.BarCode={1},
        docMessageItemKeyOrder.Counter={2},
        docMessageItemKeyOrder.Country={3},
        docMessageItemKeyOrder.DocumentCode={4},
        docMessageItemKeyOrder.ExpireDate={5},
        docMessageItemKeyOrder.GoodsCode={6},
        docMessageItemKeyOrder.GoodsName={7},
        docMessageItemKeyOrder.GtinSgtin={8},
        docMessageItemKeyOrder.IdBarcode={9},
        docMessageItemKeyOrder.IdDocumentItem={10},
        docMessageItemKeyOrder.IdGoods={11},
        docMessageItemKeyOrder.IdLotGlobal={12},
        docMessageItemKeyOrder.IdStore={13},
        docMessageItemKeyOrder.InternalBarcode={14},
        docMessageItemKeyOrder.IsKiz={15},
        docMessageItemKeyOrder.ItemName={16},
        docMessageItemKeyOrder.ItemType={17},
        docMessageItemKeyOrder.ItemUnit={18},
        docMessageItemKeyOrder.MaxQuantity={19},
        docMessageItemKeyOrder.OrderNumber={20},
        docMessageItemKeyOrder.Quantity={21},
        docMessageItemKeyOrder.SeriesName={22},
        docMessageItemKeyOrder.UseBatchAccounting={23},
        docMessageItemKeyOrder.UseExpireDate={24},
        docMessageItemKeyOrder.UseRefrigerated={25}",
                              docMessageItemKeyOrder.Adresses
                            , docMessageItemKeyOrder.BarCode
                            , docMessageItemKeyOrder.Counter
                            , docMessageItemKeyOrder.Country
                            , docMessageItemKeyOrder.DocumentCode
                            , docMessageItemKeyOrder.ExpireDate
                            , docMessageItemKeyOrder.GoodsCode
                            , docMessageItemKeyOrder.GoodsName
                            , docMessageItemKeyOrder.GtinSgtin
                            , docMessageItemKeyOrder.IdBarcode
                            , docMessageItemKeyOrder.IdDocumentItem
                            , docMessageItemKeyOrder.IdGoods
                            , docMessageItemKeyOrder.IdLotGlobal
                            , docMessageItemKeyOrder.IdStore
                            , docMessageItemKeyOrder.InternalBarcode
                            , docMessageItemKeyOrder.IsKiz
                            , docMessageItemKeyOrder.ItemName
                            , docMessageItemKeyOrder.ItemType
                            , docMessageItemKeyOrder.ItemUnit
                            , docMessageItemKeyOrder.MaxQuantity
                            , docMessageItemKeyOrder.OrderNumber
                            , docMessageItemKeyOrder.Quantity
                            , docMessageItemKeyOrder.SeriesName
                            , docMessageItemKeyOrder.UseBatchAccounting
                            , docMessageItemKeyOrder.UseExpireDate
                            , docMessageItemKeyOrder.UseRefrigerated
                              )));
                foreach (var docMessageItemValueItem in docMessageItem.Value)
                {
                    Logger.Instance.Add(LogType.Info, string.Format(@"docMessageItemValueItem._RequesterNumber={0},
docMessageItemValueItem.Barcode={1},
docMessageItemValueItem.Code={2},
docMessageItemValueItem.Country={3},
docMessageItemValueItem.MessageId={4},
docMessageItemValueItem.Method={5},
docMessageItemValueItem.OutputNumber={6},
docMessageItemValueItem.Password={7},
docMessageItemValueItem.Priority={8},
docMessageItemValueItem.Quantity={9},
docMessageItemValueItem.RequesterNumber={10},
docMessageItemValueItem.RobotID={11},
docMessageItemValueItem.StatusCode={12},
docMessageItemValueItem.StorageID={13},
docMessageItemValueItem.TransactionID={14},
docMessageItemValueItem.Username={15},
docMessageItemValueItem.Version={16}",
                                                                        docMessageItemValueItem._RequesterNumber
                                                                        , docMessageItemValueItem.Barcode
                                                                        , docMessageItemValueItem.Code
                                                                        , docMessageItemValueItem.Country
                                                                        , docMessageItemValueItem.MessageId
                                                                        , docMessageItemValueItem.Method
                                                                        , docMessageItemValueItem.OutputNumber
                                                                        , "***"
                                                                        , docMessageItemValueItem.Priority
                                                                        , docMessageItemValueItem.Quantity
                                                                        , docMessageItemValueItem.RequesterNumber
                                                                        , docMessageItemValueItem.RobotID
                                                                        , docMessageItemValueItem.StatusCode
                                                                        , docMessageItemValueItem.StorageID
                                                                        , docMessageItemValueItem.TransactionID
                                                                        , docMessageItemValueItem.Username
                                                                        , docMessageItemValueItem.Version
                                        ));
                    Logger.Instance.Add(LogType.Info, docMessageItemValueItem.Quantities.Aggregate(string.Empty, (s, docMessageItemValueItemQuantitie) =>
                              s + string.Format(@"docMessageItemValueItemQuantitie.Amount={0},
                              docMessageItemValueItemQuantitie.ID={1},
                              docMessageItemValueItemQuantitie.IsKiz={2}",
                                  docMessageItemValueItemQuantitie.Amount
                                , docMessageItemValueItemQuantitie.ID
                                , docMessageItemValueItemQuantitie.IsKiz
                                  )));
                }
            }

            Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent before if (foundDocument) after foundDocument = ActiveOrders.ContainsKey(orderNumberByMessage);
                    foundDocument={0},
                    orderNumberByMessage={1}", foundDocument, orderNumberByMessage));

            if (foundDocument)
            {
                Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (foundDocument) before  if (_docMessages.ContainsKey(doc))"));

                // The document is the exact object PickOrder registered, so it finds the same
                // _docMessages entry and the same _counterLots keys.
                doc = ActiveOrders[orderNumberByMessage];
                if (_docMessages.ContainsKey(doc))
                {
                    // Every forwarded reply is recorded, whatever its status. This count is the
                    // one compared with the ordered quantity at the end.
                    _docMessages[doc].Add(message);

                    Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (foundDocument) if (_docMessages.ContainsKey(doc)) "));
                }
            }

            if (message.StatusCode == (int) Newico.Messages.EState.OK)
            {
                Logger.Instance.Add(LogType.Info, @"NewicoDevicePickOrderEvent if (message.StatusCode == (int)EState.OK)");

                if (foundDocument)
                {
                    Logger.Instance.Add(LogType.Info, @"NewicoDevicePickOrderEvent if (message.StatusCode == (int)EState.OK) if (foundDocument)");

                    orderNumber = orderNumberByMessage;
                    // NewicoDeviceBL.SavePickedOrders stores the reply against the document's
                    // lines and id and returns the ROBOT_LOT records to merge below.
                    List<ROBOT_LOT> addedLots = NewicoDeviceBL.SavePickedOrders(message, doc.Orders, doc.IdDocument);

                    Logger.Instance.Add(LogType.Info, @"NewicoDevicePickOrderEvent addedLots");

                    Logger.Instance.Add(LogType.Info, addedLots.Aggregate(string.Empty, (s, addedLot) =>
                              s + string.Format(@"addedLot.BAR_CODE={0},
                                      addedLot.GOODS_CODE={1},
                                      addedLot.ID_LOT_GLOBAL={2},
                                      addedLot.INTERNAL_BARCODE={3},
                                      addedLot.KIZ={4},
                                      addedLot.QUANTITY={5}",
                                  addedLot.BAR_CODE
                                , addedLot.GOODS_CODE
                                , addedLot.ID_LOT_GLOBAL
                                , addedLot.INTERNAL_BARCODE
                                , addedLot.KIZ
                                , addedLot.QUANTITY
                                    )));

                    List<ROBOT_LOT> groupedLots = new List<ROBOT_LOT>();
                    List<ROBOT_LOT> addedLotsNew = new List<ROBOT_LOT>();

                    //
                    //  Группируем один товар. Берем только товар без кизов
                    //
                    foreach (ROBOT_LOT newLot in addedLots)
                    {
                        ROBOT_LOT foundLot = SearchLot(newLot, _addedLots);
                        if (foundLot == null)
                        {
                            ROBOT_LOT foundAddedLot = SearchLot(foundLot, addedLotsNew);
                            if (foundAddedLot == null)
                            {
                                addedLotsNew.Add(newLot);
                                groupedLots.Add(newLot);
                            }
                        }
                        else
                        {
                            if (!newLot.IsKiz)
                            {
                                // Example: _addedLots holds a non-KIZ record of lot L with 2 units
                                // and this reply brings 1 more. The stored record becomes 3, while
                                // groupedLots holds only the new 1 for the counter step below.
                                foundLot.QUANTITY += newLot.QUANTITY;
                                groupedLots.Add(newLot);
                            }
                        }
                    }
                    // New records are appended only after the loop, so within one reply each is
                    // looked up against records from earlier replies.
                    _addedLots.AddRange(addedLotsNew);

                    Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent _counterLots before foreach (var order in doc.Orders)");

                    Logger.Instance.Add(LogType.Info, _counterLots.Aggregate(string.Empty, (s, _counterLot) =>
                              s + string.Format(@"_counterLot.Key.BarCode={0},
                            _counterLot.Key.IdLotGlobal={1},
                            _counterLot.Key.GetHashCode()={2},
                            _counterLot.Value={3}",
                                  _counterLot.Key.BarCode
                                , _counterLot.Key.IdLotGlobal
                                , _counterLot.Key.GetHashCode()
                                , _counterLot.Value
                                    )));

                    // Subtracts from each line the total of this reply's counted lots with the
                    // same barcode. List.FindAll never returns null, so no match gives a sum of 0.
                    // Lines sharing a barcode each lose the same sum.
                    foreach (ILot order in doc.Orders)
                    {
                        List<ROBOT_LOT> addedLot = groupedLots.FindAll(l => l.BAR_CODE == order.BarCode);
                        if (addedLot != null && _counterLots.ContainsKey(order))
                        {
                            int sumQuantity = addedLot.Sum(x => x.QUANTITY);
                            // The counter never goes below zero. Example: a counter of 3 and a sum
                            // of 2 leave 1, but a counter of 1 and a sum of 2 leave it at 1.
                            if (_counterLots[order] - sumQuantity >= 0)
                            {
                                _counterLots[order] -= sumQuantity;
                            }

                            Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent foreach (var order in doc.Orders) if (addedLot != null && _counterLots.ContainsKey(order))
                                order.OrderNumber={0},
                                order.IdBarcode={1},
                                order.IdDocumentItem={2},
                                order.IdGoods={3},
                                order.IdLotGlobal={4},
                                order.IdStore={5},
                                order.InternalBarcode={6},
                                order.IsKiz={7},
                                order.BarCode={8},
                                addedLot.Count={9},
                                _counterLots[order]={10}",
                                  order.OrderNumber, order.IdBarcode, order.IdDocumentItem, order.IdGoods, order.IdLotGlobal, order.IdStore, order.InternalBarcode, order.IsKiz, order.BarCode, addedLot.Count, _counterLots[order]));
                        }
                    }

                    Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent _counterLots after foreach (var order in doc.Orders)");

                    Logger.Instance.Add(LogType.Info, _counterLots.Aggregate(string.Empty, (s, _counterLot) =>
                              s + string.Format(@"_counterLot.Key.BarCode={0},
                            _counterLot.Key.IdLotGlobal={1},
                            _counterLot.Key.GetHashCode()={2},
                            _counterLot.Value={3}",
                                  _counterLot.Key.BarCode
                                , _counterLot.Key.IdLotGlobal
                                , _counterLot.Key.GetHashCode()
                                , _counterLot.Value
                                    )));

                    Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent _addedLots");
                    Logger.Instance.Add(LogType.Info, _addedLots.Aggregate(string.Empty, (s, _addedLot) =>
                              s + string.Format(@"_addedLot.BAR_CODE={0},
                                      _addedLot.GOODS_CODE={1},
                                      _addedLot.ID_LOT_GLOBAL={2},
                                      _addedLot.INTERNAL_BARCODE={3},
                                      _addedLot.KIZ={4},
                                      _addedLot.QUANTITY={5}",
                                  _addedLot.BAR_CODE
                                , _addedLot.GOODS_CODE
                                , _addedLot.ID_LOT_GLOBAL
                                , _addedLot.INTERNAL_BARCODE
                                , _addedLot.KIZ
                                , _addedLot.QUANTITY
                                    )));
                }
            }

            // orderNumber equals orderNumberByMessage after the assignment in the OK branch. The
            // inner foundDocument check covers the case where both are 0 without a matching order.
            if (orderNumberByMessage == orderNumber && message.StatusCode == (int) Newico.Messages.EState.OK)
            {
                Logger.Instance.Add(LogType.Info, @"NewicoDevicePickOrderEvent if (orderNumberByMessage == orderNumber && message.StatusCode == (int)EState.OK)");

                if (foundDocument)
                {
                    Logger.Instance.Add(LogType.Info, @"NewicoDevicePickOrderEvent if (orderNumberByMessage == orderNumber && message.StatusCode == (int)EState.OK) if (foundDocument)");

                    lock (ActiveOrders)
                    {
                        // When every counter is at zero, the order leaves ActiveOrders. Later
                        // replies with this TransactionID then find no document, so they are
                        // neither recorded nor counted.
                        if (IsAddedAllOrders(doc))
                        {
                            ActiveOrders.Remove(orderNumberByMessage);

                            Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent 
                                                if (orderNumberByMessage == orderNumber && message.StatusCode == (int)EState.OK) 
                                                if (foundDocument) 
                                                if (IsAddedAllOrders(doc)) 
                                                ActiveOrders.Remove(orderNumberByMessage); 
                                                orderNumberByMessage={0}", orderNumberByMessage));

                            if (TransactionToActiveOrders.ContainsKey(message.TransactionID))
                            {
                                TransactionToActiveOrders.Remove(message.TransactionID);

                                Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent 
                                                if (orderNumberByMessage == orderNumber && message.StatusCode == (int)EState.OK) 
                                                if (foundDocument) 
                                                if (IsAddedAllOrders(doc)) 
                                                if (TransactionToActiveOrders.ContainsKey(message.TransactionID))
                                                TransactionToActiveOrders.Remove(message.TransactionID); 
                                                message.TransactionID={0}", message.TransactionID));
                            }
                        }
                        else
                        {
                            Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent 
                                                if (orderNumberByMessage == orderNumber && message.StatusCode == (int)EState.OK) 
                                                if (foundDocument) 
                                                не выполнено if (IsAddedAllOrders(doc)"));
                        }
                    }
                }
            }

            if (foundDocument)
            {
                Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (foundDocument) before end NewicoDevicePickOrderEvent"));

                orderNumber = orderNumberByMessage;
                if (_docMessages.ContainsKey(doc))
                {
                    Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (foundDocument) if (_docMessages.ContainsKey(doc)) before foreach (var order in doc.Orders) before end NewicoDevicePickOrderEvent"));

                    // qty is the sum of the ordered quantities cast to int, not the number of
                    // order lines.
                    int qty = 0;

                    Logger.Instance.Add(LogType.Info, "NewicoDevicePickOrderEvent doc.Orders");

                    Logger.Instance.Add(LogType.Info, doc.Orders.Aggregate(string.Empty, (s, docOrder) =>
                              s + string.Format(@"docOrder.BarCode={0},
                            docOrder.IdBarcode={1},
                            docOrder.IdDocumentItem={2},
                            docOrder.IdGoods={3},
                            docOrder.IdLotGlobal={4},
                            docOrder.IdStore={5},
                            docOrder.InternalBarcode={6},
                            docOrder.IsKiz={7},
                            docOrder.Quantity={8}",
                                  docOrder.BarCode
                                , docOrder.IdBarcode
                                , docOrder.IdDocumentItem
                                , docOrder.IdGoods
                                , docOrder.IdLotGlobal
                                , docOrder.IdStore
                                , docOrder.InternalBarcode
                                , docOrder.IsKiz
                                , docOrder.Quantity
                                    )));

                    foreach (var order in doc.Orders)
                    {
                        qty += (int) order.Quantity;
                    }

                    Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent 
                                        _docMessages[doc].Count={0}, 
                                        Qty={1}", _docMessages[doc].Count, qty));

                    // Apart from a disconnect, this is what releases the PickOrder wait. Every A message for
                    // the document counts, whatever its status, because all four forwarded codes
                    // are added above. The total is compared with the sum of ordered quantities,
                    // not with the number of order lines. For example, lines of 2 and 3 units give
                    // qty 5, so the wait is released when the fifth message for this document is
                    // recorded. With a single line of 1 unit, the first message releases it.
                    if (_docMessages[doc].Count >= qty)
                    {
                        // Keeps the reply that released the wait.
                        _dialog = e.Dialog;

                        Logger.Instance.Add(LogType.Info, string.Format(@"NewicoDevicePickOrderEvent if (_docMessages[doc].Count >= Qty) _aDialogResetEvent.Set()"));

                        _aDialogResetEvent.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null lot or an empty or null list; otherwise the first match. A KIZ
        /// lot must match a KIZ record with the same ID_LOT_GLOBAL and KIZ. A non-KIZ lot matches
        /// any non-KIZ record with the same ID_LOT_GLOBAL.
        /// </summary>
        private ROBOT_LOT SearchLot(ROBOT_LOT newLot, List<ROBOT_LOT> addedLots)
        {
            ROBOT_LOT foundLot = null;
            if ((newLot != null) && (addedLots != null) && (addedLots.Count != 0))
            {
                foundLot = null;
                if (newLot.IsKiz)
                {
                    foundLot = addedLots.Find(lot =>
                            lot.IsKiz
                            && lot.ID_LOT_GLOBAL == newLot.ID_LOT_GLOBAL
                            && lot.KIZ == newLot.KIZ
                            );
                }
                else
                {
                    foundLot = addedLots.Find(lot =>
                            !lot.IsKiz
                            && lot.ID_LOT_GLOBAL == newLot.ID_LOT_GLOBAL
                            );
                }
            }
            return foundLot;
        }

        /// <summary>
        /// A line counts as done when its counter is zero or below. Lines absent from _counterLots
        /// are ignored, so a document whose counters were cleared, or one with no lines, returns
        /// true. Orders must not be null.
        /// </summary>
        public bool IsAddedAllOrders(Document document)
        {
            bool added = true;
            foreach (ILot order in document.Orders)
            {
                if (_counterLots.ContainsKey(order))
                {
                    // The first line with units still left settles the answer, so the loop stops
                    // there.
                    if (_counterLots[order] > 0)
                    {
                        added = false;
                        break;
                    }
                }
            }
            return added;
        }

        /// <summary>
        /// Queues aData as a ThrowDataCommand. The send loop writes it without serialization, after
        /// commands queued earlier and only while connected.
        /// </summary>
        public void WriteToQueue(byte[] aData, int aOffcet, int aLen)
        {
            var command = new ThrowDataCommand(aData);
            _commands.Enqueue(command);
        }
    }
}
