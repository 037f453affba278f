/*
 * Connects to a Consis robot over TCP and talks to it by queuing commands and handling its
 * answers. Public calls such as PickOrder, Diagnostic, GetAvailableOneSafe and GetArticles push
 * commands onto _commands. A background Send thread writes them one at a time. Replies from the
 * client are deserialized into _messages, and a background Receive thread routes each one through
 * Check to a per-type handler. Synchronous callers block on a ManualResetEvent until that handler
 * stores the answer in a shared field (_dialog, _bDialog) or raises GetDiagnosticEvent. A
 * System.Timers.Timer reconnects whenever the link is down. After each connect, an Open function
 * command is sent, and its answer triggers the R round trip that diagnostics wait for.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using ralraRex.StockRobot.Client;
using ralraRex.StockRobot.Common;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Events;
using ralraRex.StockRobot.Common.Exceptions;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Common.Result;
using ralraRex.StockRobot.Consis.Commands;
using ralraRex.StockRobot.Consis.Enums;
using ralraRex.StockRobot.Consis.Messages;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Utils;
using System.Xml;
using ralraRex.MetaData.Core;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.StockRobot.Consis
{
    internal sealed class ConsisDevice : IDevice
    {
        #region Fields
        /// <summary>
        /// Read buffer size handed to every AsyncTcpClient this device creates: 1048576 bytes,
        /// which is 1024 × 1024.
        /// </summary>
        private const int DefaultClientReadBufferLength = 1048576;

        // Consis settings
        private const string _supportedDialogs = "ASRIPB"; //"ESRIPB"; E - used to start an Order in waiting queue
        /// <summary>
        /// Sent in every R command together with _supportedDialogs, in PushRCommand.
        /// </summary>
        private const string _protocolVersion = "0114";

        // Каждые столько миллисекунд будут проверятся ответы на запросы статуса/заказа/распределения и т.д.
        private const int _waitForMessagePart = 200;

        // Задержка между попытками переподключения, в миллисекундах
        private const double ReconnectDelay = 15000;
        /// <summary>
        /// Used instead of ReconnectDelay after Reconnect(true), so the next connect attempt after
        /// a diagnostic reconnect comes about 100 ms later rather than 15 s later.
        /// </summary>
        private const double ReconnectDelayFast = 100;
        private const string TypeName = "Consis";

        /// <summary>
        /// Sent as the rejection text by CheckI when the trimmed batch number is shorter than 3 or
        /// longer than 9 characters.
        /// </summary>
        private const string IncorrectLength = "Incorrect Document number length. Can be from 3 to 9 symbols.";
        private const string DocumentNotFound = "Document not found. Please input full document number.";

        /// <summary>
        /// Lets the Send loop write only one command at a time. It is cleared when a command is
        /// written, and set again by OnDataWritten, OnClientWriteException, a send exception or a
        /// new connection.
        /// </summary>
        private bool _canSend = true;
        /// <summary>
        /// Keeps OnElapsed from starting a second connect attempt while one is pending. It is
        /// cleared when an attempt starts, and set again by a connect exception or by Reconnect.
        /// </summary>
        private bool _canConnect = true;
        /// <summary>
        /// Set when the robot answers an Open command. CheckR then treats the next R answer as the
        /// post-login recovery and raises GetDiagnosticEvent instead of answering with another R.
        /// </summary>
        private bool _firstRecoveryAtLogin = true;
        /// <summary>
        /// Pick orders sent to the robot but not yet finished, keyed by order number.
        /// PickOrderInner adds entries, and ConsisDevicePickOrderEvent removes them on completed,
        /// canceled or queue-full answers. Writes lock on the dictionary itself.
        /// </summary>
        public Dictionary<int, Document> ActiveOrders { get; private set; }

        /// <summary>
        /// These four flags are static, so every ConsisDevice instance shares them; the constructor
        /// resets all of them. PickOrderQuery and GetArticlesQuery mark a long operation in
        /// progress. DiagnosticReconnect makes OnDisconnected ignore one disconnect.
        /// _waitDiagnosticRecovery makes CheckR raise GetDiagnosticEvent for a requested R answer.
        /// </summary>
        private static bool PickOrderQuery = false;
        private static bool GetArticlesQuery = false;
        private static bool DiagnosticReconnect = false;
        private static bool _waitDiagnosticRecovery = false;

        private readonly IPAddress _address;
        private readonly IRobotSettings _robotSettings;
        private AsyncTcpClient _client;
        private string _clientUID;
        /// <summary>
        /// Outgoing commands. PushCommand fills this queue and only the Send thread drains it,
        /// while holding a lock on the queue.
        /// </summary>
        private readonly BlockingQueue<BaseCommand> _commands;
        private readonly BlockingQueue<BaseMessage> _messages;
        private readonly System.Timers.Timer _timer;
        /// <summary>
        /// Recreated by PickOrderInner for each pick. ConsisDevicePickOrderEvent sets it after
        /// storing the matching A answer in _dialog.
        /// </summary>
        private ManualResetEvent _aDialogResetEvent;
        private IDialog _dialog;
        /// <summary>
        /// The order number of the pick most recently started by PickOrderInner. Canceled or
        /// queue-full answers wake the waiting pick only when their order number equals this.
        /// </summary>
        private int _pickOrderNumber;
        /// <summary>
        /// Exists only while GetAvailableOneSafe waits for a B answer. CheckB stores the answer in
        /// _bDialog and sets this event, and the finally block of GetAvailableOneSafe disposes it
        /// and sets it back to null.
        /// </summary>
        private ManualResetEvent _bDialogResetEvent;
        private IDialog _bDialog;
        private Stopwatch _stopwatch;
        private readonly LotModel _lotModel;
        private bool _connected;
        /// <summary>
        /// Message sequence number passed to ConsisSerialization.Serialize. It is static, and
        /// SetClientId resets it to 0 whenever a device is created.
        /// </summary>
        private static long _writeMessagesCounter = 0;

        public long WriteMessagesCounterIncrement
        {
            // Pre-increments, so the first command after a reset is serialized with 1, the next
            // with 2, and so on.
            get { return ++_writeMessagesCounter; }
        }

        private void SetClientId()
        {
            // "Client" plus a 32-character hex Guid makes 38 characters. The Substring keeps the
            // first 32, so the id is "Client" followed by 26 hex digits.
            string uid = "Client" + Guid.NewGuid().ToString("N");
            _clientUID = uid.Substring(0, Math.Min(32, uid.Length));
            _writeMessagesCounter = 0;

            Logger.Debug("Создан ConsisDevice:"+ _clientUID);
        }

        /// <summary>
        /// Makes GetAvailableOneSafe calls run one at a time, because _bDialog and
        /// _bDialogResetEvent can hold only one pending B request.
        /// </summary>
        private readonly object _getAvailableItemsLock = new object();
        #endregion

        #region ctor
        public ConsisDevice(IRobotSettings robotSettings)
        {
            // Each new device gets a fresh client id and restarts the shared message counter
            // before any command is sent.
            SetClientId();
            PickOrderQuery = false;
            GetArticlesQuery = false;
            DiagnosticReconnect = false;
            _waitDiagnosticRecovery = false;

            ActiveOrders = new Dictionary<int, Document>();

            _robotSettings = robotSettings;

            _lotModel = new LotModel();

            // If UseIPAddress is set but the text does not parse, TryParse leaves _address null,
            // and InitializeClient then connects by HostName instead.
            if (robotSettings.UseIPAddress)
            {
                IPAddress.TryParse(robotSettings.IPAddress, out _address);
            }

            _commands = new BlockingQueue<BaseCommand>();
            _messages = new BlockingQueue<BaseMessage>();

            _stopwatch = new Stopwatch();
            // The timer fires every ReconnectDelay milliseconds (15 s) and only tries to connect
            // while the link is down and no attempt is pending. SetConsisConnected stops it, and
            // Reconnect restarts it.
            _timer = new System.Timers.Timer { Interval = ReconnectDelay };
            _timer.Elapsed += OnElapsed;
            _timer.Start();

            // Both loops run forever on background threads, so they do not keep the process alive
            // after the foreground threads end.
            Thread t = new Thread(Send) { IsBackground = true };
            t.Start();
            Thread r = new Thread(Receive) { IsBackground = true };
            r.Start();

            // Starts the first connect attempt right away instead of waiting for the first timer
            // tick.
            OnElapsed(null, null);
        }

        #endregion

        #region События клиента
        private void OnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // _canConnect stays false from here until OnClientConnectException or Reconnect sets
            // it again. A tick during a pending attempt therefore does nothing.
            if (_canConnect)
            {
                if (!IsConnected)
                {
                    _canConnect = false;
                    Raise.Event(Progress, this, "Попытка подключения");
                    InitializeClient();
                }
            }
        }

        private void UpdProgressGetArticles(int position, string text)
        {
            // The progress text has the form "position : text", for example "3 : " followed by the
            // barcode message for the third request.
            Raise.Event(ProgressGetArticles, this, String.Format("{0} : {1}", position, text));
        }

        private void OnConnected(object sender, EventArgs e)
        {
            // The link is marked usable before the Open command is queued. The Send loop writes
            // only while IsConnected is true, so the login command goes out on the next pass of
            // that loop.
            SetConsisConnected();
            TryLoginConsis();
        }

        private void SetConsisConnected()
        {
            // Stopping the timer ends reconnect attempts. The interval is reset to the slow delay,
            // because a diagnostic reconnect may have left it at 100 ms.
            _timer.Stop();
            _timer.Interval = ReconnectDelay;

            _connected = true;
            // Clears any block left by a command that was being written when the previous
            // connection dropped.
            _canSend = true;

            Raise.Event(Connected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Устройство подключено");
        }

        public void TryCloseLoginConsis()
        {
            PushCommand(new FuncCommandConsis(FunctionCode.Close) { RequesterNumber = RobotManager.Instance.RequesterNumber });
        }

        public void TryDelResponseConsis()
        {
            PushCommand(new FuncCommandConsis(FunctionCode.DeleteResponse) { RequesterNumber = RobotManager.Instance.RequesterNumber });
        }

        public void TryLoginConsis()
        {
            // The robot's answer to Open goes to CheckFunc, which sets _firstRecoveryAtLogin and
            // sends the R command that completes the login handshake.
            PushCommand(new FuncCommandConsis(FunctionCode.Open) { RequesterNumber = RobotManager.Instance.RequesterNumber });
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            // Reconnect(true) sets this flag before disconnecting the client. If the client then
            // raises Disconnected, the event is swallowed once here instead of starting a slow
            // Reconnect(false).
            if (DiagnosticReconnect)
            {
                DiagnosticReconnect = false;
                return;
            }

            Reconnect(false);
        }

        public void Reconnect(bool forDiagnostic)
        {
            // The flag is static and is read by OnDisconnected, so it must be set before
            // _client.Disconnect() is called.
            DiagnosticReconnect = forDiagnostic;

            // вызов метода AsyncTcpClient.Disconnect() данного объекта
            if (_client == null)
            {
                Utils.Logger.Instance.Add(LogType.Error, "Попытка обращения к null client Reconnect");
            }
            else
            {
                _client.Disconnect();
            }

            // A diagnostic reconnect does not raise Disconnected to subscribers, because the link
            // is expected back within a moment.
            if (!forDiagnostic)
            {
                Raise.Event(Disconnected, this, EventArgs.Empty);
            }

            _connected = false;
            // _connected false stops the Send loop from writing. _canConnect true lets the next
            // timer tick call InitializeClient.
            _canConnect = true;

            Raise.Event(Progress, this, forDiagnostic? "Обновление подключения" : "Нет связи с устройством");

            _timer.Stop();
            // Restarting the timer with the new interval schedules the next OnElapsed: 100 ms
            // after a diagnostic reconnect, 15 s otherwise.
            _timer.Interval = forDiagnostic ? ReconnectDelayFast : ReconnectDelay;
            _timer.Start();
        }

        private void OnClientConnectException(object sender, ExceptionEventArgs e)
        {
            // A failed attempt puts the timer back on the slow delay. Re-enabling _canConnect
            // makes the next tick try again.
            _timer.Interval = ReconnectDelay;
            Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Error, e.Exception.Message, TypeName));
            Utils.Logger.Instance.Add(LogType.Error, e.Exception.Message);
            _canConnect = true;

            Raise.Event(Progress, this, "Попытка подключения не удалась");
        }

        private void OnDataWritten(object sender, DataWriteEventArgs e)
        {
            // Frees the Send loop to write the next queued command.
            _canSend = true;
        }

        private void OnDataReaded(object sender, DataReadEventArgs e)
        {
            // Received text containing "ASRIP" is left out of Logger.LogMessage but still goes to
            // Utils.Logger below.
            if (e.Data != null && !e.Data.Contains("ASRIP"))
            {
                Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
            }
            Utils.Logger.Instance.Add(LogType.Received, e.Data);
            
            try
            {
                string message = e.Data;
                // One read may carry several dialogs. Each is queued on _messages for the Receive
                // thread rather than handled on the client's callback.
                IList<IDialog> incomingDialogs = ConsisSerialization.Deserialize(message);
                
                foreach (IDialog dialog in incomingDialogs)
                {
                    BaseMessage baseMsg = (BaseMessage)dialog;
                    // A null dialog is not queued. The raw data is logged again instead.
                    if (baseMsg != null)
                    {
                        _messages.Enqueue(baseMsg);
                    }
                    else if (baseMsg == null)
                    {
                        Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
                        Utils.Logger.Instance.Add(LogType.Received, e.Data);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("{2}:{0} {1}", LogType.Error, e.Data, TypeName), ex);
                Utils.Logger.Instance.Add(LogType.Error, e.Data);
                // After both logs, the exception is rethrown to whatever raised DataReaded.
                throw;
            }
        }

        private void OnClientWriteException(object sender, ExceptionEventArgs e)
        {
            _canSend = true;
        }

        private void InitializeClient()
        {
            // Unsubscribing the previous client's handlers keeps its late events from changing
            // this device's state after it is replaced.
            if (_client != null)
            {
                _client.Connected -= OnConnected;
                _client.Disconnected -= OnDisconnected;
                _client.DataReaded -= OnDataReaded;
                _client.DataWritted -= OnDataWritten;
                _client.ClientConnectException -= OnClientConnectException;
                _client.ClientWriteException -= OnClientWriteException;
            }

            // A parsed IP address takes priority over HostName. Both forms use UTF-8 and the 1 MiB
            // read buffer.
            _client = _address != null ? 
                new AsyncTcpClient(_address, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength) : 
                new AsyncTcpClient(_robotSettings.HostName, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength);

            _client.Connected += OnConnected;
            _client.Disconnected += OnDisconnected;
            _client.DataReaded += OnDataReaded;
            _client.DataWritted += OnDataWritten;
            _client.ClientConnectException += OnClientConnectException;
            _client.ClientWriteException += OnClientWriteException;

            _client.Connect();
        }

        #endregion

        private void PushCommand(BaseCommand command)
        {
            _commands.Enqueue(command);
        }

        private void PushRCommand()
        {
            // The R command carries the protocol version and supported dialog list. Its answer, in
            // CheckR, is how both login and diagnostics confirm the robot is responding.
            var command = new RCommandConsis() { RequesterNumber = RobotManager.Instance.RequesterNumber, ProtocolVersion = _protocolVersion, SupportedDialogs = _supportedDialogs, MessageId = 'R' };
            PushCommand(command);
        }

        private void Send()
        {
            while (true)
            {
                try
                {
                    // The Send loop locks _commands while it checks and dequeues, and PushCommand
                    // enqueues into the same queue. A command stays queued until all three hold:
                    // _canSend is true, the queue is non-empty and the link is connected.
                    lock (_commands)
                    {
                        if (_canSend)
                        {
                            if (_commands.Count != 0)
                            {
                                if (IsConnected)
                                {
                                    BaseCommand currentCommand = _commands.Dequeue();
                                    // Blocks further writes until the client reports this write
                                    // finished or failed.
                                    _canSend = false;

                                    // Each write takes the next sequence number and the client id.
                                    // A serialization failure drops the command in the catch
                                    // below.
                                    string serializedCommand = ConsisSerialization.Serialize(WriteMessagesCounterIncrement, currentCommand, _clientUID);
                                    _client.Write(serializedCommand);
                                    if (serializedCommand != null && !serializedCommand.Contains("ASRIP"))
                                    {
                                        Logger.LogMessage(string.Format("{2}:{0} {1}", LogType.Sent, serializedCommand, TypeName));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    string errorText = "Ошибка отправки сообщения:";
                    // ошибка при сериализации - просто пропускается команда
                    Logger.ErrorException(String.Format("{2}:{0} {1}", LogType.Error, errorText, TypeName), ex);
                    Utils.Logger.Instance.Add(Utils.LogType.Error, errorText);
                    // Re-enables sending so one bad command does not stall the queue.
                    _canSend = true;
                }

                // The queue is polled every 100 ms, so at most about ten commands per second are
                // written.
                Thread.Sleep(100);
            }
            // ReSharper disable once CSharpWarnings::CS0162
// ReSharper disable once FunctionNeverReturns
        }
        private void Receive()
        {
            while (true)
            {
                try
                {
                    // One message is handled per 100 ms pass. A handler that throws loses only
                    // that message, because the catch below logs it and the loop continues.
                    lock (_messages)
                    {
                        if (_messages.Count != 0)
                        {
                            Check(_messages.Dequeue());
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logger.ErrorException(ex.ToString(), ex);
                    Utils.Logger.Instance.Add(Utils.LogType.Error, ex.ToString());
                    // ошибка обработки сообщения - просто пропускается
                }
                Thread.Sleep(100);
            }
            // ReSharper disable once CSharpWarnings::CS0162
// ReSharper disable once FunctionNeverReturns
        }

        public bool IsConnected
        {
            get
            {
                // Set true only by SetConsisConnected and false only by Reconnect, so it follows
                // the connect and disconnect events rather than the socket itself.
                return _connected;
            }
        }

        #region Разбор команд
        public IQuantityResult GetQuantity(ILot lot)
        {
            return null;
        }

        public IQuantityResult GetLotQuantity(int orderNumber, ILot lot)
        {
            return null;
        }

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event ProgressEventHandler Progress;
        public event ProgressEventHandler ProgressGetArticles;
        private event ReadDialogEventHandler GetDiagnosticEvent;

        private void Check(BaseMessage dialog)
        {

            if (dialog == null)
            {
                // Both a null message and an unknown type throw. Receive logs and drops the
                // message in either case.
                throw new NoNullAllowedException("base message is null");
            }            
            
            // Status messages get no reply and are not routed to any waiting caller.
            if (dialog is SMessageConsis)
            {
                // Ничего не делаем со статусом
                return;
            }
            
            if (dialog is RMessageConsis)
            {
                CheckR((RMessageConsis)dialog);
                return;
            }

            if (dialog is AMessageConsis)
            {
                CheckA((AMessageConsis)dialog);
                return;
            }

            if (dialog is PMessageConsis)
            {
                CheckP((PMessageConsis)dialog);
                return;
            }

            if (dialog is IMessageConsis)
            {
                CheckI((IMessageConsis)dialog);
                return;
            }

            if (dialog is FuncMessageConsis)
            {
                CheckFunc((FuncMessageConsis)dialog);
                return;
            }

            if (dialog is BMessageConsis)
            {
                CheckB((BMessageConsis)dialog);
                return;
            }

            throw new NoNullAllowedException("BaseMessage unknown type");
        }

        private void CheckFunc(FuncMessageConsis msg)
        {
            // Only the answer to Open is acted on. Answers to Close or DeleteResponse are ignored.
            if (msg.FunctionCode == FunctionCode.Open)
            {
                _firstRecoveryAtLogin = true;
                PushRCommand();
            }
        }

        private void CheckR(RMessageConsis msg)
        {
            // Three cases, in priority order. The first R after login, and an R requested by
            // Diagnostic or PickOrderInner, raise GetDiagnosticEvent to wake the waiter. Any other
            // R from the robot is answered with our own R command.
            if (_firstRecoveryAtLogin)
            {
                _firstRecoveryAtLogin = false;
                Logger.Trace("Recognize _firstRecoveryAtLogin");
                Raise.Event(GetDiagnosticEvent, null);
            }
            else if (_waitDiagnosticRecovery)
            {
                _waitDiagnosticRecovery = false;
                Logger.Trace("Recognize _waitDiagnosticRecovery");
                
                Raise.Event(GetDiagnosticEvent, null);
            }
            else
            {
                Logger.Trace("Recognize recovery from CONSIS");
                PushRCommand();
            }
        }

        private void CheckB(BMessageConsis msg)
        {
            if (msg == null)
            {
                throw new NullReferenceException("BMessageConsis is null");
            }

            // The answer must be stored before the event is set, because GetAvailableOneSafe reads
            // _bDialog as soon as WaitOne returns.
            _bDialog = msg;
            _bDialogResetEvent.Set();
        }

        private void CheckA(AMessageConsis msg)
        {
            // Only these four order states reach the pick logic. Any other A answer is dropped
            // here.
            if (msg.OrderState == AMessageState.OrderCompleted || 
                msg.OrderState == AMessageState.Canceled ||
                msg.OrderState == AMessageState.QueueFull ||
                msg.OrderState == AMessageState.ChangeOfQuantity)
            {
                ConsisDevicePickOrderEvent(new ReadDialogArgs(msg));
            }
        }

        /// <summary>
        /// A completed order wakes the waiting pick only if its number is in ActiveOrders. A cancel
        /// or queue-full answer removes the order and wakes the pick only when it is the order
        /// being picked.
        /// </summary>
        private void ConsisDevicePickOrderEvent(ReadDialogArgs e)
        {
            AMessageConsis msg = (AMessageConsis)e.Dialog;

            int dictKeyToRemove = 0;
            bool isActiveOrder = false;

            // A message with requester 999 and order 0 is handled by saving picked orders,
            // whatever its state. Otherwise only OrderCompleted for a key in ActiveOrders marks
            // the order for removal. For example, OrderCompleted for order 15 while 15 is active
            // sets dictKeyToRemove to 15.
            if ((msg.RequesterNumber == 999 && msg.OrderNumber == 0) || msg.OrderState == AMessageState.OrderCompleted)
            {
                if (msg.RequesterNumber == 999 && msg.OrderNumber == 0)
                {
                    //Заказ отменён сбоем связи с CONSIS. Обновляем и отдаём доступный остаток
                    ConsisDeviceBL.SavePickedOrders(msg, null, Guid.Empty);
                }
                else
                {
                    if (ActiveOrders.ContainsKey(msg.OrderNumber))
                    {
                        dictKeyToRemove = msg.OrderNumber;
                        isActiveOrder = true;
                    }
                }
            }

            // dictKeyToRemove stays 0 when the order is not active; isActiveOrder keeps such an
            // order from passing this check.
            if (isActiveOrder && msg.OrderNumber == dictKeyToRemove && msg.OrderState == AMessageState.OrderCompleted)
            {
                lock (ActiveOrders)
                {
                    ActiveOrders.Remove(msg.OrderNumber);
                }
                // _dialog must be set before the event, because PickOrderInner casts it to
                // AMessageConsis right after WaitOne returns.
                _dialog = e.Dialog;
                _aDialogResetEvent.Set();
            }

            if (msg.OrderState == AMessageState.Canceled || msg.OrderState == AMessageState.QueueFull)
            {
                lock (ActiveOrders)
                {
                    // Canceled and queue-full orders leave ActiveOrders even when they are not the
                    // pick being waited on.
                    ActiveOrders.Remove(msg.OrderNumber);
                }
                if (_aDialogResetEvent != null && msg.OrderNumber == _pickOrderNumber)
                {
                    _dialog = e.Dialog;
                    _aDialogResetEvent.Set();
                }
            }
        }

        private void CheckP(PMessageConsis msg)
        {
            // A P request is answered only when the barcode maps to a known lot. The reply copies
            // the request and adds name, type and unit. An unknown barcode gets no reply.
            ILot lot = LotModel.GetByBarcode(msg.Barcode);
            if (lot != null)
            {
                PCommandConsis command = new PCommandConsis(msg);
                command.ItemName = lot.GoodsName;
                command.ItemType = lot.ItemType;
                command.ItemUnit = lot.ItemUnit;
                PushCommand(command);
            }
        }

        #endregion

        #region Диагностика
        private DiagnosticResult DiagnosticProgressResult(SMessageConsis message)
        {
            if (message == null)
            {
                // A null message, which the R-based diagnostic path passes when no status dialog
                // was captured, counts as Ready.
                DiagnosticResult resultOnNull = new DiagnosticResult { ResultType = DiagnosticResultType.Ready };
                Raise.Event(Progress, this, "Ready");
                return resultOnNull;
            }

            // The robot's numeric state is cast straight to DiagnosticResultType, so the two enums
            // must keep matching values.
            DiagnosticResult result = new DiagnosticResult { ResultType = (DiagnosticResultType)message.State };
            Raise.Event(Progress, this, message.State.ToString());
            return result;
        }

        private DiagnosticResult DiagnosticErrorResult(DiagnosticResultType resultType)
        {
            Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "DiagnosticErrorResult_" + resultType, TypeName));
            Utils.Logger.Instance.Add(Utils.LogType.Info, "DiagnosticErrorResult_" + resultType);

            DiagnosticResult result = new DiagnosticResult { ResultType = resultType };
            // Every failed diagnostic raises Disconnected to subscribers, even though this method
            // does not touch the connection itself.
            Raise.Event(Disconnected, this, EventArgs.Empty);
            return result;
        }

        public IDiagnosticResult Diagnostic()
        {
            ManualResetEvent sRecieveEvent = new ManualResetEvent(false);
            IDialog message = null;
            // The handler is attached to GetDiagnosticEvent only for this call and removed in
            // finally. The static _waitDiagnosticRecovery flag tells CheckR to raise the event for
            // the next R answer.
            ReadDialogEventHandler dialogEvent = (e => {
                message = e.Dialog;
                sRecieveEvent.Set();
            });

            try
            {
                if (IsConnected)
                {
                    _waitDiagnosticRecovery = true;
                    GetDiagnosticEvent += dialogEvent;
                    PushRCommand();

                    // The first wait covers the simple R round trip on a live link. Its result
                    // goes through DiagnosticProgressResult with whatever dialog the handler
                    // captured.
                    if (sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout))
                        return DiagnosticProgressResult((SMessageConsis)message);

                    _waitDiagnosticRecovery = false;
                    // During a pick or an article survey, the robot can be slow to answer R. A
                    // missed answer is then reported as a good result instead of forcing a
                    // reconnect.
                    if (PickOrderQuery || GetArticlesQuery)
                    {
                        return DiagnosticProgressResult((SMessageConsis)message); //Робот занят. Отдаём, что у нас все хорошо
                    }
                    // After Reconnect(true), the robot is logged in again: the Open answer sets
                    // _firstRecoveryAtLogin and sends an R, and its answer raises
                    // GetDiagnosticEvent, which the second wait catches. If that does not happen
                    // within DiagnosticTimeout, the result is NotReady.
                    Reconnect(true);
                    return sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout)
                        ? DiagnosticProgressResult((SMessageConsis)message)
                        : DiagnosticErrorResult(DiagnosticResultType.NotReady);
                }
                if (PickOrderQuery || GetArticlesQuery)
                {
                    return DiagnosticProgressResult((SMessageConsis)message); //Робот занят. Отдаём, что у нас все хорошо
                }
                Reconnect(true);
                // When the link was already down, a diagnostic triggers a fast reconnect and
                // reports NotConnected if nothing arrives within the timeout.
                return sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout) ? DiagnosticProgressResult((SMessageConsis)message) : DiagnosticErrorResult(DiagnosticResultType.NotConnected);
            }
            catch (Exception ex)
            {
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Error, "ConsisDevice_Diagnostic:" + ex.Message, TypeName));
            }
            finally
            {
                // Clearing the flag and removing the handler in every path keeps a later R answer
                // from being sent to a finished call.
                _waitDiagnosticRecovery = false;
                GetDiagnosticEvent -= dialogEvent;
            }

            // Reached only after an exception, which has already been logged.
            return DiagnosticErrorResult(DiagnosticResultType.NotConnected);
        }
        #endregion

        private string GenerateBarcodeForPick(string lotBarcode, string goodsGode, IList<DistributionMatrixArticle> articles)
        {
            // With no lot barcode and no matrix there is nothing to send, so null is returned.
            // With no lot barcode but a matrix, the matrix lookup below may still supply a
            // barcode.
            if (string.IsNullOrEmpty(lotBarcode))
            {
                if (articles == null || !articles.Any())
                {
                    return null;
                }
            }

            if (articles == null || !articles.Any()) { return lotBarcode; }

            DistributionMatrixArticle matrix = articles.FirstOrDefault(a => a.GoodsCode == goodsGode);
            if (matrix == null) { return lotBarcode; }

            if (matrix.Barcodes == null || !matrix.Barcodes.Any()) { return lotBarcode; }

            // The matrix barcode wins over the lot's own. For example, lot barcode "111" with a
            // matrix entry for the same goods code whose barcodes are "222","333" sends "222".
            return matrix.Barcodes.First();
        }

        public IPickOrderResult PickOrder(int orderNumber, int outputNumber, List<ILot> orders, ref List<ILot> pickedLots, Guid idDocument)
        {
            PickOrderResult result = new PickOrderResult();

            // PickOrderQuery and GetArticlesQuery are static, so one pick at a time runs across
            // all devices, and no pick runs while GetArticles is in progress. Either case returns
            // Canceled without contacting the robot.
            if (GetArticlesQuery)
            {
                result.ResultType = PickOrderResultType.Canceled;
                Logger.Trace("Pick Order Canceled:GetArticlesQuery");
                return result;
            }

            if (PickOrderQuery)
            {
                result.ResultType = PickOrderResultType.Canceled;
                Logger.Trace("Pick Order Canceled:PickOrderQuery");
                return result;
            }
                

            PickOrderQuery = true;

            try
            {
                // Any exception from the pick, including ActiveOrders.Add on an order number that
                // is already active, becomes NotConnected. The flag is always cleared in finally.
                return PickOrderInner(orderNumber, outputNumber, orders, ref pickedLots, idDocument);
            }
            catch (Exception)
            {
                result.ResultType = PickOrderResultType.NotConnected;
                Logger.Trace(String.Format("{2}:{0} PickOrder reconnect {1}", LogType.Error, orderNumber, TypeName));
                return result;
            }
            finally
            {
                PickOrderQuery = false;
            }
        }

        public IPickOrderResult PickOrderInner(int orderNumber, int outputNumber, List<ILot> orders, ref List<ILot> pickedLots, Guid idDocument)
        {
            PickOrderResult result = new PickOrderResult();
            
            ManualResetEvent sRecieveEvent = new ManualResetEvent(false);
            IDialog message = null;
            // The first phase proves the robot is answering by waiting for an R round trip, the
            // same way Diagnostic does, before any order is sent.
            ReadDialogEventHandler dialogEvent = (e => {
                message = e.Dialog;
                sRecieveEvent.Set();
            });
            try
            {
                if (IsConnected)
                {
                    Logger.Debug("Pick Order Connected");
                    _waitDiagnosticRecovery = true;
                    GetDiagnosticEvent += dialogEvent;
                    PushRCommand();

                    if (!sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout))
                    {
                        _waitDiagnosticRecovery = false;
                        Logger.Debug("Pick Order Recovery Timeout Fail Try Reconnect");
                        // When the first R goes unanswered, a fast reconnect gives one more
                        // DiagnosticTimeout for the post-login R to arrive. If it does not, the
                        // pick returns NotConnected.
                        Reconnect(true);
                        if (!sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout))
                        {
                            result.ResultType = PickOrderResultType.NotConnected;
                            Logger.Trace(string.Format("{2}:{0} {1}", LogType.Info, "PickOrder Not Connected", TypeName));
                            Logger.Debug("Pick Order Reconnect Fail");
                            return result;
                        }
                    }
                    else
                    {
                        Logger.Debug("Pick Order Recovery Command OK");
                    }
                }
                else
                {
                    Logger.Debug("Pick Order Not Connected Try Reconnect");
                    Reconnect(true);
                    if (!sRecieveEvent.WaitOne(_robotSettings.DiagnosticTimeout))
                    {
                        result.ResultType = PickOrderResultType.NotConnected;
                        Logger.Trace(String.Format("{2}:{0} {1}", LogType.Info, "PickOrder Not Connected", TypeName));
                        Logger.Debug("Pick Order Reconnect Fail");
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace(String.Format("{2}:{0} {1}", LogType.Error, "ConsisDevice_Diagnostic:" + ex.Message, TypeName));
                result.ResultType = PickOrderResultType.NotConnected;
                return result;
            }
            finally
            {
                _waitDiagnosticRecovery = false;
                GetDiagnosticEvent -= dialogEvent;
            }

            // The connection may have dropped while waiting for the R answer, so it is checked
            // again before committing the order.
            if (!IsConnected)
            {
                result.ResultType = PickOrderResultType.NotConnected;
                Logger.Trace(String.Format("{2}:{0} {1}", LogType.Info, "PickOrder Not Connected", TypeName));
                return result;
            }

            _pickOrderNumber = orderNumber;
            // The number and the event must be ready before the A command is queued. Otherwise a
            // quick answer could arrive with no event to set.
            _aDialogResetEvent = new ManualResetEvent(false);

            IList<DistributionMatrixArticle> articles = CommonBL.GetDistributionMatrixArticles(_robotSettings.IdStore);

            ACommandConsis Command = new ACommandConsis();
            Command.RequesterNumber = RobotManager.Instance.RequesterNumber;
            Command.OrderNumber = orderNumber;
            Command.OutputNumber = outputNumber;
            List<ACommandRecordConsis> records = new List<ACommandRecordConsis>();
            foreach (ILot order in orders)
            {
                ACommandRecordConsis record = new ACommandRecordConsis();
                record.Barcode = GenerateBarcodeForPick(order.BarCode, order.GoodsCode, articles);
                // The caller's lot is changed in place to the barcode actually sent. This lets the
                // picked-lot matching below compare barcodes, and it affects CheckPickedAll.
                order.BarCode = record.Barcode;
                record.Quantity = Convert.ToInt32(order.Quantity);
                records.Add(record);
            }
            Command.Records = records;


            Document document = new Document();
            document.IdDocument = idDocument;
            document.Orders = orders;

            lock (ActiveOrders)
            {
                // The order is registered before the command is queued, because
                // ConsisDevicePickOrderEvent wakes the waiter for a completed answer only when the
                // number is already in ActiveOrders.
                ActiveOrders.Add(orderNumber, document);
            }

            PushCommand(Command);
            StockRobotEvents.Instance.OnStockRobotPickStartEvent(new StockRobotPickStartEventArgs(orders));

            // Ждём этот слот Timeout

            if (_aDialogResetEvent.WaitOne(_robotSettings.PickOrderTimeout))
            {
                AMessageConsis msg = (AMessageConsis)_dialog;
                switch (msg.OrderState)
                {
                    case AMessageState.OrderCompleted:
                        // Each returned record becomes a Lot tagged with this order number. The A
                        // answer's Records describe what the robot actually dispensed.
                        pickedLots = msg.Records.Select(record => new Lot()
                        {
                            BarCode = record.Barcode,
                            Quantity = record.Quantity,
                            OrderNumber = orderNumber
                        }).Cast<ILot>().ToList();
                        //Добавляем IDLotGlobal
                        if (pickedLots.Any())
                        {
                            // Links picked lots back to ordered lots. Both sides are taken largest
                            // quantity first, and each ordered lot gives its IdLotGlobal to the
                            // first picked lot that has no id yet, has the same barcode and a
                            // quantity no larger than ordered. For example, ordered A×5 (id X) and
                            // A×3 (id Y) with picked A×3 gives the picked lot X, and A×3 gets no
                            // match.
                            IEnumerable<ILot> temp = pickedLots.Where(pi => pi.Quantity > 0).OrderByDescending(pi => pi.Quantity);
                            if (temp != null && temp.Count() != 0)
                            {
                                foreach (ILot orderItem in orders.OrderByDescending(orderItem => orderItem.Quantity))
                                {
                                    ILot temp2 =
                                        temp.FirstOrDefault(pi => pi.IdLotGlobal.Equals(Guid.Empty)
                                                                  && pi.BarCode.Equals(orderItem.BarCode) &&
                                                                  pi.Quantity <= orderItem.Quantity);
                                    if (temp2 != null)
                                    {
                                        temp2.IdLotGlobal = orderItem.IdLotGlobal;
                                    }

                                }
                            }

                            // Picked items are saved before the result type is decided, so partial
                            // picks are recorded too.
                            ConsisDeviceBL.SavePickedItems(msg.RequesterNumber, pickedLots, idDocument);

                            bool pickedAll = CommonBL.CheckPickedAll(orders, pickedLots, StockRobotSetting.RobotType.Consis);
                            if (!pickedAll)
                            {
                                result.ResultType = PickOrderResultType.Partial;
                                Logger.Trace(string.Format("{2}:{0} Partial pick order {1}", LogType.Info, orderNumber, TypeName));
                                Utils.Logger.Instance.Add(LogType.Info, string.Format("Partial pick order {0}", orderNumber));
                            }
                            else
                            {
                                result.ResultType = PickOrderResultType.OK;
                                Logger.Trace(string.Format("{2}:{0} OK Pick order {1}", LogType.Info, orderNumber, TypeName));
                                Utils.Logger.Instance.Add(LogType.Info, string.Format("OK Pick order {0}", orderNumber));
                            }
                        }
                        else
                        {
                            result.ResultType = PickOrderResultType.NoPicked;
                            Logger.Trace(string.Format("{2}:{0} No picked orders {1}", LogType.Info, orderNumber, TypeName));
                            Utils.Logger.Instance.Add(LogType.Info, string.Format("No picked orders {0}", orderNumber));
                        }

                        break;
                    case AMessageState.Canceled:
                        result.ResultType = PickOrderResultType.Canceled;
                        Logger.Trace(string.Format("{2}:{0} Canceled Pick order {1}", LogType.Info, orderNumber, TypeName));
                        Utils.Logger.Instance.Add(LogType.Info, string.Format("Canceled Pick order {0}", orderNumber));
                        break;
                    case AMessageState.QueueFull:
                        result.ResultType = PickOrderResultType.QueueFull;
                        Logger.Trace(string.Format("{2}:{0} QueueFull Pick order {1}", LogType.Info, orderNumber, TypeName));
                        Utils.Logger.Instance.Add(LogType.Info, string.Format("QueueFull Pick order {0}", orderNumber));
                        break;
                    default:
                        // Дефолт никак не устанавливаем.
                        break;
                }
            }
            else
            {
                // On timeout, the order stays in ActiveOrders until a later A answer for it
                // removes it.
                result.ResultType = PickOrderResultType.Timeout;

                Logger.Trace(String.Format("{2}:{0} Pick order Timeout OrderNumber {1}", LogType.Info, orderNumber, TypeName));
                Utils.Logger.Instance.Add(LogType.Info, String.Format("Pick order Timeout OrderNumber: {0}", orderNumber));
            }
            return result;
        }

        public IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots)
        {
            var result = new List<ILot>();
            if (allLots == null || allLots.Count == 0)
            {
                return result;
            }

            if (!IsConnected)
            {
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "GetAvailableItemsToUnload Not Connected", TypeName));
                Utils.Logger.Instance.Add(Utils.LogType.Info, "GetAvailableItemsToUnload Not Connected");
                return result;
            }

            // One B round trip per lot, run one after another through GetAvailableOneSafe. Lots
            // whose request times out or fails return null and are left out of the result.
            result.AddRange(allLots
                .Select(lot =>
                    GetAvailableOneSafe(lot.BarCode))
                .Where(lot => null != lot));

            return result;
        }

        /// <summary>
        /// Безопасный синхронный запрос остатка по штрихкоду
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public ILot GetAvailableOneSafe(string barcode)
        {
            lock (_getAvailableItemsLock)
            {
                // A new event for each request. CheckB sets it when the B answer arrives.
                _bDialogResetEvent = new ManualResetEvent(false);
                try
                {
                    BCommandConsis command = new BCommandConsis();
                    command.RequesterNumber = RobotManager.Instance.RequesterNumber;
                    command.Barcode = barcode;
                    PushCommand(command);

                    // WaitOne is bounded by the diagnostic timeout; with no B answer in that time
                    // the else branch logs the barcode and null is returned.
                    if (_bDialogResetEvent.WaitOne(_robotSettings.DiagnosticTimeout))
                    {
                        // ToLot turns the robot's B answer into the lot that is returned, in place
                        // of the caller's barcode.
                        return ((BMessageConsis)_bDialog).ToLot();
                    }
                    else
                    {
                        Logger.LogMessage(String.Format("{2}:{0} GetAvailableOne barcode {1}", LogType.Info, barcode, TypeName));
                        Utils.Logger.Instance.Add(Utils.LogType.Info, String.Format("GetAvailableOne barcode: {0}", barcode));
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogMessage(String.Format("{2}:{0} GetAvailableOne barcode {1}, exp {3}", LogType.Info, barcode, TypeName, ex.Message));
                    Utils.Logger.Instance.Add(Utils.LogType.Info, String.Format("GetAvailableOne barcode: {0}, exp {1}", barcode, ex.Message));
                }
                finally
                {
                    // Disposing the event and clearing both fields in finally leaves no stale
                    // answer for the next request.
                    _bDialogResetEvent.Dispose();
                    _bDialogResetEvent = null;
                    _bDialog = null;
                }

                return null;
            }

        }

        #region Закупка
        private void PushNoICommand(IMessageConsis msg, bool cutBatch, string text, string code)
        {
            ICommandConsis iCommand = new ICommandConsis(msg);
            if (cutBatch)
            {
                // When cutBatch is true, the batch number in the reply is shortened by
                // CutCommandBatchNumber. CheckI asks for this on length and not-found rejections.
                iCommand.BatchNumber = ConsisDeviceBL.CutCommandBatchNumber(iCommand.BatchNumber);
            }
            // The reply code is replaced only when one is given. Otherwise the code copied from
            // the message is kept.
            if (!string.IsNullOrEmpty(code))
            {
                iCommand.Code = code;
            }
            iCommand.State = ICommandState.ArticleMayNotToBeInput;
            iCommand.Text = text;
            PushCommand(iCommand);
        }
        private void PushYesICommand(IMessageConsis msg, string code, string text)
        {
            ICommandConsis iCommand = new ICommandConsis(msg);
            iCommand.State = ICommandState.ArticleMayBeInput;
            iCommand.Code = code;
            iCommand.Text = text;
            PushCommand(iCommand);
        }
        private void CheckActReturnInfo(IMessageConsis msg, long idActReturn)
        {
            // A null result means the code is not in the act return, and the rejection names the
            // code.
            var objReturnInfo = ConsisDeviceBL.GetConsisActReturnInfo(idActReturn, msg.Code);

            if (objReturnInfo == null)
            {
                PushNoICommand(msg, false, String.Format("Product was not found in document [Code = {0}].", msg.Code), string.Empty);
                return;
            }

            decimal documentQuantity = objReturnInfo.Value.Quantity;

            decimal alreadyIputLotsCount = ConsisDeviceBL.GetInputLotsCountAct(msg.Code, idActReturn);

            // The count of lots already input is compared with the document quantity. For example,
            // with 10 on the document, 7 already input and 4 offered, 7 + 4 = 11 > 10, so the
            // reply asks for 3 or less. With 10 already input, every further offer is refused.
            if (alreadyIputLotsCount >= documentQuantity)
            {
                PushNoICommand(msg, false, String.Format("All products with the code were input [Code = {0}].", msg.Code), string.Empty);
                return;
            }
            if (alreadyIputLotsCount + msg.Quantity > documentQuantity)
            {
                PushNoICommand(msg, false, String.Format("Wrong product quantity. Please input {0} or less to continue [Code = {1}].", (documentQuantity - alreadyIputLotsCount), msg.Code), string.Empty);
                return;
            }
            PushYesICommand(msg, msg.Code, string.Empty);
        }
        private void CheckChequeReturnInfo(IMessageConsis msg, long idCheque)
        {
            // Same quantity rules as CheckActReturnInfo, but against the cheque and its input
            // count.
            var objReturnInfo = ConsisDeviceBL.GetConsisChequeReturnInfo(idCheque, msg.Code);

            if (objReturnInfo == null)
            {
                PushNoICommand(msg, false, String.Format("Product was not found in document [Code = {0}].", msg.Code), string.Empty);
                return;
            }

            decimal documentQuantity = objReturnInfo.Value.Quantity;

            decimal alreadyIputLotsCount = ConsisDeviceBL.GetInputLotsCountCheque(msg.Code, idCheque);

            if (alreadyIputLotsCount >= documentQuantity)
            {
                PushNoICommand(msg, false, String.Format("All products with the code were input [Code = {0}].", msg.Code), string.Empty);
                return;
            }
            if (alreadyIputLotsCount + msg.Quantity > documentQuantity)
            {
                PushNoICommand(msg, false, String.Format("Wrong product quantity. Please input {0} or less to continue [Code = {1}].", (documentQuantity - alreadyIputLotsCount), msg.Code), string.Empty);
                return;
            }
            PushYesICommand(msg, msg.Code, string.Empty);
        }
        private void CheckUnsoldGoods(IMessageConsis msg)
        {
            // Если скомулированых кодов нет, то просто отдаем yes
            if (string.IsNullOrEmpty(msg.Code))
            {
                PushYesICommand(msg, string.Empty, string.Empty);
                return;
            }

            // The code is looked up through the lot model. An empty barcode list rejects the
            // input, and the reply code is the returned goods code.
            var returnInfo = _lotModel.GetRobotPickOrderInfo(msg.Code);
            // Если по коду не удалось получить список баркодов, мы отдадим no.
            // Если список есть то запоминаем его. Далее отдаем yes
            if (returnInfo.Barcodes != null && returnInfo.Barcodes.Any())
            {
                // The stored quantity must cover the offered quantity. When it does not, the
                // rejection carries the first known barcode as its code.
                if (returnInfo.Quantity < msg.Quantity)
                {
                    PushNoICommand(msg, false, "Wrong quantity.", returnInfo.Barcodes[0]);
                }
                else
                {
                    PushYesICommand(msg, msg.Code, string.Empty);
                }
            }
            else
            // Отдаем no
            {
                PushNoICommand(msg, false, "Good with listed code wasn't found", returnInfo.GoodsCode);
            }
        }
        private void CheckEndNewDelivery(IMessageConsis msg)
        {
            // All three input session kinds are prepared before the end-of-delivery reply is
            // pushed. The reply always accepts.
            CommonBL.PrepareInputSessionForMovement();
            CommonBL.PrepareInputSessionForActReturn();
            CommonBL.PrepareInputSessionForChequeReturn();

            ICommandConsis iCommand = new ICommandConsis(msg);
            iCommand.State = ICommandState.ArticleMayBeInput;
            iCommand.Text = "End delivery";

            PushCommand(iCommand);
        }


        private void CheckStartNewDelivery(IMessageConsis msg, MovementPair movePair, IdCheque idCheque, IdActReturn idActReturn)
        {
            CommonBL.PrepareInputSessionForMovement();
            CommonBL.PrepareInputSessionForActReturn();
            CommonBL.PrepareInputSessionForChequeReturn();

            ICommandConsis iCommand = new ICommandConsis(msg);

            // Act and cheque returns always open with a fixed accepting text. For movements, the
            // state and text come from the MovementPair lookup.
            if (idActReturn.IsFound || idCheque.IsFound)
            {
                iCommand.State = ICommandState.ArticleMayBeInput;
                iCommand.Text = "Input session is opened.";
            }
            else
            {
                iCommand.State = movePair.State;
                iCommand.Text = movePair.Text;
            }

            // The input session is updated for whichever documents were found, before the reply is
            // queued.
            if (movePair.IsFound || idCheque.IsFound || idActReturn.IsFound)
            {
                CommonBL.RobotUpdateInputSession(movePair.IdN, idCheque.ValueN, idActReturn.ValueN, true);
            }

            PushCommand(iCommand);
        }
        private void CheckStockInputRequestNewDelivery(IMessageConsis msg, long key)
        {
            ILot lot = null;
            try
            {
                // A locked document throws DocumentLockedException. That is answered with a
                // rejection naming the user who holds the lock.
                lot = _lotModel.GetByBarcodeAndDelivery(msg.BatchNumber, msg.Code, StockRobotSetting.RobotType.Consis);
            }
            catch (DocumentLockedException ex)
            {
                ICommandConsis iCommand = new ICommandConsis(msg);
                iCommand.State = ICommandState.ArticleMayNotToBeInput;
                iCommand.Text = "Document is blocked by user " + ex.UserName;

                PushCommand(iCommand);
                return;
            }

            ICommandConsis iComm = new ICommandConsis(msg);

            if (lot == null)
            {
                iComm.State = ICommandState.ArticleMayNotToBeInput;
                iComm.Text = "Article was not found by barcode";
            }
            else if (lot.Quantity < msg.Quantity || lot.Quantity < ConsisDeviceBL.GetInputLotsCountMovement(msg.Code, key) + msg.Quantity) // учет колличества разложенных продуктов
            {
                iComm.State = ICommandState.ArticleMayNotToBeInput;
                iComm.Text = "There is no available quantity";
            }
            else
            {
                iComm.State = lot.UseRefrigerated ? ICommandState.ArticleMayBeInputInRefrigerator : ICommandState.ArticleMayBeInput;
                iComm.Text = lot.UseRefrigerated ? "Разместить в холодильнике" : "Article can be put";
                // For batch-accounted lots, the reply carries the last 8 characters of
                // DocumentCode as the batch number and the lot's barcode as the code. DocumentCode
                // must be at least 8 characters long for Substring.
                if (lot.UseBatchAccounting)
                {
                    // Прописываем диапазон и шк для партионного
                    string val = lot.DocumentCode;

                    iComm.BatchNumber = val.Substring(val.Length - 8);
                    iComm.Code = lot.BarCode;
               }
            }

            PushCommand(iComm);
        }
        private void CheckI(IMessageConsis msg)
        {
            // Batch "R" and stock-return requests skip the length check. Others lose leading and
            // trailing 'S', then 'D', then whitespace before measuring. For example, "S12345"
            // gives "12345" (5, accepted) and "D12" gives "12" (2, rejected).
            if ((msg.BatchNumber != "R") && (msg.State != IMessageState.StockInputRequestStockReturn))
            {
                if (msg.BatchNumber.Trim(new char[] { 'S' }).Trim(new char[] { 'D' }).Trim().Length < 3 ||
                    msg.BatchNumber.Trim(new char[] { 'S' }).Trim(new char[] { 'D' }).Trim().Length > 9)
                {
                    PushNoICommand(msg, true, IncorrectLength, string.Empty);
                    return;
                }
            }
            // Проверяем, есть ли данный заказ (если длина >3)
            MovementPair idMove = CommonBL.GetIdMovementByDeliveryNumber(msg.BatchNumber);
            IdCheque idCheque = new IdCheque(CommonBL.GetIdChequeByDeliveryNumber(msg.BatchNumber));
            IdActReturn idActReturn = new IdActReturn(CommonBL.GetIdActReturnByDeliveryNumber(msg.BatchNumber));
            if (idMove.IsNotFound &&
                idCheque.IsNotFound &&
                idActReturn.IsNotFound &&
                msg.BatchNumber != "R")
            {
                PushNoICommand(msg, true, DocumentNotFound, string.Empty);
                return;
            }

            // Если номер доставки начинается с "D" или "S", значит это возврат
            // Проверь согласно [Code], той ли это доставки
            if ((msg.BatchNumber.StartsWith("D")) && (msg.State == IMessageState.StockInputRequestNewDelivery))
            {
                CheckActReturnInfo(msg, idActReturn.Value);
                return;
            }
            if ((msg.BatchNumber.StartsWith("S")) && (msg.State == IMessageState.StockInputRequestNewDelivery))
            {
                CheckChequeReturnInfo(msg, idCheque.Value);
                return;
            }
            if (msg.BatchNumber.StartsWith("R") && ((msg.State == IMessageState.StartNewDelivery) || (msg.State == IMessageState.StockInputRequestNewDelivery) || (msg.State == IMessageState.StockInputRequestStockReturn)))
            {
                CheckUnsoldGoods(msg);
                return;
            }
            if (msg.State == IMessageState.StartNewDelivery)
            {
                CheckStartNewDelivery(msg, idMove, idCheque, idActReturn);
                return;
            }
            if (msg.State == IMessageState.StockInputRequestNewDelivery)
            {
                CheckStockInputRequestNewDelivery(msg, idMove.Id);
                return;
            }
            if (msg.State == IMessageState.PackWasInput)
            {
                // A pack-was-input message only updates the counters. No reply is queued for it.
                CommonBL.RobotConsisUpdateCounter(idMove.Id, idCheque.Value, idActReturn.Value, msg.BatchNumber, msg.Code, msg.Quantity);
                return;
            }
            if (msg.State == IMessageState.EndNewDelivery)
            {
                CheckEndNewDelivery(msg);
                return;
            }
        }

        public IGetArticlesResult GetArticles()
        {
            // While this flag is set, PickOrder refuses to start, and Diagnostic reports a missed
            // R answer as a good result instead of reconnecting.
            GetArticlesQuery = true;

            try
            {

                return GetArticlesInner();
            }
            catch (Exception)
            {
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "GetArticles Not Connected", TypeName));
                Utils.Logger.Instance.Add(Utils.LogType.Info, "GetArticles Not Connected");
                return new GetArticlesResult { ResultType = GetArticlesResultType.NotConnected };
            }
            finally
            {
                GetArticlesQuery = false;
            }
        }

        public IGetArticlesResult GetArticlesInner()
        {
            UpdProgressGetArticles(0, "Инициализация");

            if (!IsConnected)
            {
                UpdProgressGetArticles(0, "Робот не успел подключиться");
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "GetArticles Not Connected", TypeName));
                Utils.Logger.Instance.Add(Utils.LogType.Info, "GetArticles Not Connected");
                return new GetArticlesResult { ResultType = GetArticlesResultType.NotConnected };
            }
            // Counts barcode requests for progress messages. The closing steps add one more each.
            int cursor = 0;
            IList<DistributionMatrixArticle> articles = CommonBL.GetDistributionMatrixArticles(_robotSettings.IdStore);

            if ((articles == null) || !articles.Any())
            {
                UpdProgressGetArticles(0, "Матрица распределения пуста");
                return new GetArticlesResult { ResultType = GetArticlesResultType.MatrixIsEmpty };
            }

            UpdProgressGetArticles(0, "Получена матрица распределения");
            XmlDocument doc = new XmlDocument();

            XmlNode xmlNode = MetaData.Core.Utils.AddNode(doc, "XML", null);
            bool recordFound = false;
            // Barcodes already queried for any earlier article are skipped. Each barcode is asked
            // about at most once per survey, even when several matrix articles list it.
            HashSet<string> barcodes = new HashSet<string>();

            foreach (DistributionMatrixArticle curArticle in articles)
            {
                string logMessage = "Try article " + curArticle;
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, logMessage, TypeName));
                Utils.Logger.Instance.Add(Utils.LogType.Info, logMessage);
                if ((curArticle.Barcodes != null) && curArticle.Barcodes.Any())
                {
                    bool found = false;
                    string storeAddresses = "";
                    string lotBarcodes = "";
                    int qnt = 0;
                    int qntExist = 0;
                    IEnumerable<string> articlesToGet = curArticle.Barcodes.Distinct();
                    foreach (string barcode in articlesToGet)
                    {
                        if (String.IsNullOrEmpty(barcode) || !barcodes.Add(barcode))
                        {
                            continue;
                        }

                        UpdProgressGetArticles(++cursor, "Запрос : " + barcode);

                        // A blocking B request bounded by DiagnosticTimeout. A null answer just
                        // skips the barcode.
                        ILot lot = GetAvailableOneSafe(barcode);

                        if (lot == null)
                        {
                            continue;
                        }
                        UpdProgressGetArticles(cursor, "Ответ   : " + lot.BarCode);

                        found = true;
                        recordFound = true;

                        // Addresses are joined with ';' and barcodes with ','. MaxQuantity and
                        // Quantity are summed over every barcode that answered. For example,
                        // answers with max 10 and 5 and current 4 and 1 give MAX 15 and CUR 5.
                        if (!String.IsNullOrEmpty(storeAddresses))
                        {
                            storeAddresses += ";";
                        }
                        storeAddresses += lot.Adresses;

                        if (!String.IsNullOrEmpty(lotBarcodes))
                        {
                            lotBarcodes += ",";
                        }
                        lotBarcodes += lot.BarCode;

                        qnt += (Convert.ToInt32(lot.MaxQuantity));
                        qntExist += (Convert.ToInt32(lot.Quantity));
                    }
                    // A ROW is written only for articles where at least one barcode answered. MIN
                    // is always "0" and STATUS is always "Active".
                    if (found)
                    {
                        XmlNode xmlROW = MetaData.Core.Utils.AddNode(xmlNode, "ROW", null);
                        MetaData.Core.Utils.AddNode(xmlROW, "ID_STORE_GLOBAL", curArticle.IdStoreGlobal); 
                        MetaData.Core.Utils.AddNode(xmlROW, "GCODE", curArticle.IdGoodsGlobal);
                        MetaData.Core.Utils.AddNode(xmlROW, "STATUS", "Active");
                        MetaData.Core.Utils.AddNode(xmlROW, "QP", null);
                        MetaData.Core.Utils.AddNode(xmlROW, "DOSE_DOTS1", null);
                        MetaData.Core.Utils.AddNode(xmlROW, "DOSE_COMMAS1", null);
                        MetaData.Core.Utils.AddNode(xmlROW, "MIN", "0");
                        MetaData.Core.Utils.AddNode(xmlROW, "MAX", qnt.ToString());
                        MetaData.Core.Utils.AddNode(xmlROW, "CUR", qntExist.ToString());
                        MetaData.Core.Utils.AddNode(xmlROW, "STORE_ADDRESS", storeAddresses);
                        MetaData.Core.Utils.AddNode(xmlROW, "BARCODES", lotBarcodes);
                    }
                }
            }

            // If no barcode in the whole matrix answered, nothing is saved and NothingFind is
            // returned.
            if (!recordFound)
            {
                UpdProgressGetArticles(++cursor, "Ничего не найдено");
                return new GetArticlesResult { ResultType = GetArticlesResultType.NothingFind };
            }

            UpdProgressGetArticles(++cursor, "Сохранение результатов");

            // The whole XML document is passed to the store as one string, and the returned
            // DataSet is written to the log file.
            DataSet ds = CommonBL.DistrMatrixConsisSave(doc.InnerXml);

            CommonBL.WriteDataSetLog(ds, "Матрица распределения робот.txt");

            UpdProgressGetArticles(++cursor, "Опрос завершен");
            return new GetArticlesResult { ResultType = GetArticlesResultType.Ok };
        }
        #endregion
    }
}
