/*
 * Drives a dispenser robot over TCP. A timer retries the connection every 15 seconds while the
 * device is disconnected, a send thread writes queued commands one at a time framed by STX and
 * ETX, and a receive thread passes each decoded answer to Check. Incoming chunks are rejoined into
 * whole frames by SplitMessages, deserialized, kept only if they carry this station's requester
 * number, and queued. Check answers I, P and R dialogs by queueing replies, and passes S and A
 * answers to callers that are waiting. PickOrder and Diagnostic block: each queues a command and
 * waits on an event that the receive path sets when the answer arrives, or stops waiting after a
 * configured timeout.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Timers;
using ralraRex.StockRobot.Common;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Events;
using ralraRex.StockRobot.Common.Exceptions;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Dispenser;
using ralraRex.StockRobot.Dispenser.Commands;
using ralraRex.StockRobot.Dispenser.Messages;
using ralraRex.StockRobot.Utils;
using Logger = ralraRex.MetaData.Core.Logger;
using ralraRex.StockRobot.Client;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Common.Result;

#endregion 0

namespace ralraRex.StockRobot.Dispenser {
    internal sealed class DispenserDevice : IDevice {
        #region Fields

        /// <summary>
        /// Read buffer size in bytes (1 MiB) passed to every AsyncTcpClient this class creates.
        /// </summary>
        private const int DefaultClientReadBufferLength = 1048576;
        /// <summary>
        /// Sent in every R reply; its letters are the same as the five dialog types that Check
        /// handles: A, I, P, R and S.
        /// </summary>
        private const string SupportedDialogs = "AIPRS";
        /// <summary>
        /// Protocol version string put into every R reply built by Check.
        /// </summary>
        private const string ProtocolVersion = "0220";
        /// <summary>
        /// Window in milliseconds, counted on _stopwatch from the moment a partial frame was
        /// buffered, during which a following chunk is still joined to that partial frame.
        /// </summary>
        private const int WaitForMessagePart = 200;
        /// <summary>
        /// Start-of-frame marker: Send puts it before each serialized command, and SplitMessages
        /// splits incoming data on it.
        /// </summary>
        private const char STX = '\u0002';
        /// <summary>
        /// End-of-frame marker: Send puts it after each serialized command, and SplitMessages uses
        /// it to find where a frame ends.
        /// </summary>
        private const char ETX = '\u0003';
        /// <summary>
        /// Prefix for every log line. The format "{2}:{0} {1}" gives TypeName, a colon, the log
        /// type, a space, then the text or data.
        /// </summary>
        private const string TypeName = "Dispenser";

        // vba: Protocol

        private readonly IPAddress _address;
        /// <summary>
        /// Supplies address, host name, port and the diagnostic and pick-order timeouts. PickOrder
        /// also locks on this object so that only one pick order runs at a time.
        /// </summary>
        private readonly IRobotSettings _robotSettings;
        /// <summary>
        /// Replaced by InitializeClient on every connection attempt. Only the current instance has
        /// this class's handlers attached.
        /// </summary>
        private AsyncTcpClient _client;

        // vba: RecQueue, SndQueue
        private readonly BlockingQueue<BaseCommand> _commands; // vba: CollectionSend
        /// <summary>
        /// Decoded answers meant for this requester. OnDataReaded adds to it, and the Recieve
        /// thread takes one answer per pass and passes it to Check.
        /// </summary>
        private readonly BlockingQueue<BaseMessage> _messages; // vba: CollectionReceive

        /// <summary>
        /// Reconnect timer with a 15-second interval. It runs only while disconnected: OnConnected
        /// stops it and OnDisconnected starts it again.
        /// </summary>
        private readonly System.Timers.Timer _timer;

        /// <summary>
        /// Replaced with a new, unset event in each PickOrder call. DispenserDevicePickOrderEvent
        /// sets it when a final answer arrives for an active order.
        /// </summary>
        private ManualResetEvent _aDialogResetEvent;

        /// <summary>
        /// The A answer that released PickOrder. It is written before the event is set, so
        /// PickOrder reads the answer that woke it.
        /// </summary>
        private IDialog _dialog;

        /// <summary>
        /// Holds an unfinished frame, the text after its STX, between calls to SplitMessages. If it
        /// is empty, a chunk that does not start with STX is dropped.
        /// </summary>
        private string _recievedMessage;
        /// <summary>
        /// Reset and started when a partial frame is buffered. Later chunks compare its elapsed
        /// time against WaitForMessagePart.
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// Instance lot model used for R-batch pick-order lookups and for barcode-plus-document
        /// lookups during preliminary input.
        /// </summary>
        private readonly LotModel _lotModel;

        /// <summary>
        /// Set only by OnConnected and cleared only by OnDisconnected. Send, Diagnostic and
        /// PickOrder check it before doing any work.
        /// </summary>
        private bool _connected;

        #endregion 

        #region Properties

        /// <summary>
        /// _canSend allows one write at a time: Send clears it, and a finished write, a failed
        /// write or a new connection sets it again. _canConnect stops a second connection attempt
        /// from starting while one is still pending.
        /// </summary>
        private bool _canSend = true, _canConnect = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets up the queues, timer and worker threads, then tries to connect at once. The worker
        /// threads are background threads, so they do not keep the process alive.
        /// </summary>
        public DispenserDevice(IRobotSettings robotSettings) {
            ActiveOrders = new Dictionary<int, Document>();
            _robotSettings = robotSettings;
            _lotModel = new LotModel();
            // When the address does not parse, TryParse leaves _address null, and InitializeClient
            // then falls back to the host name.
            if (robotSettings.UseIPAddress) {
                IPAddress.TryParse(robotSettings.IPAddress, out _address);
            }

            _commands = new BlockingQueue<BaseCommand>();
            _messages = new BlockingQueue<BaseMessage>();

            _stopwatch = new Stopwatch();
            _timer = new System.Timers.Timer() { Interval = 15000 };
            _timer.Elapsed += OnElapsed;
            _timer.Start();

            // The send and receive loops run for the life of the process and poll their queues
            // every 100 ms.
            var sendThread = new Thread(Send) { IsBackground = true };
            sendThread.Start();

            var receiveThread = new Thread(Recieve) { IsBackground = true };
            receiveThread.Start();
            // Called directly so that the first connection attempt happens now and not after the
            // first 15-second tick.
            OnElapsed(null, null);
        }

        #endregion

        #region Methods

        #region Events

        /// <summary>
        /// Starts a new attempt only when no attempt is pending and the device is not connected.
        /// Clearing _canConnect first keeps overlapping timer ticks from starting another attempt.
        /// </summary>
        private void OnElapsed(object sender, ElapsedEventArgs e) {
            if (_canConnect && !_connected) {
                _canConnect = false;
                Raise.Event(Progress, this, "Попытка подключения");
                InitializeClient();
            }
        }

        /// <summary>
        /// Stopping the timer ends reconnect attempts. _canSend is set again because a write that
        /// was pending on the old connection never reports completion.
        /// </summary>
        private void OnConnected(object sender, EventArgs e) {
            _timer.Stop();
            _connected = true;
            _canSend = true;
            Raise.Event(Connected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Устройство подключено");
        }

        /// <summary>
        /// Starts the timer again so the next tick reconnects. _canConnect is set again so that
        /// tick is allowed to start a new attempt.
        /// </summary>
        private void OnDisconnected(object sender, EventArgs e) {
            _timer.Start();
            _connected = false;
            _canConnect = true;
            _client.Disconnect();
            Raise.Event(Disconnected, this, EventArgs.Empty);
            Raise.Event(Progress, this, "Нет связи с устройством");
        }

        /// <summary>
        /// Allows the next timer tick to retry. The timer is still running because it is stopped
        /// only by OnConnected.
        /// </summary>
        private void OnClientConnectException(object sender, ExceptionEventArgs e) {
            _canConnect = true;
            Raise.Event(Progress, this, "Попытка подключения не удалась");
        }

        /// <summary>
        /// A finished write releases the Send loop, which may then send the next queued command.
        /// </summary>
        private void OnDataWritten(object sender, DataWriteEventArgs e) {
            _canSend = true;
        }

        /// <summary>
        /// A chunk can hold several frames or only part of one, so SplitMessages first turns it
        /// into whole payloads. Each payload is deserialized. Payloads whose RequesterNumber
        /// differs from RobotManager's are dropped without logging, and payloads that deserialize
        /// to null are logged again.
        /// </summary>
        private void OnDataReaded(object sender, DataReadEventArgs e) {
            Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
            Utils.Logger.Instance.Add(LogType.Received, e.Data);
            try {
                var messages = SplitMessages(e.Data);

                foreach (var message in messages) {
                    var dialog = (BaseMessage)DispenserSerialization.Deserialize(message);
                    if (dialog != null && dialog.RequesterNumber == RobotManager.Instance.RequesterNumber) {
                        _messages.Enqueue(dialog);
                    }
                    else if(dialog == null)
                    {
                        Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Received, e.Data, TypeName));
                        Utils.Logger.Instance.Add(LogType.Received, e.Data);
                    }
                }
            }
            catch (Exception ex) {
                Logger.ErrorException(String.Format("{2}:{0} {1}", LogType.Error, e.Data, TypeName), ex);
                Utils.Logger.Instance.Add(LogType.Error, e.Data);
                // The exception is logged and then thrown again to the client that raised the
                // event.
                throw;
            }

        }

        /// <summary>
        /// A failed write also sets _canSend again, so one failed write does not stop the Send
        /// loop. The command that failed is not queued again.
        /// </summary>
        private void OnClientWriteException(object sender, ExceptionEventArgs e) {
            _canSend = true;
        }

        #endregion
        
        /// <summary>
        /// Initializes the client.
        /// </summary>
        private void InitializeClient()
        {
            // Detaching from the old client stops its late events from changing this object's
            // connection flags.
            if (_client != null)
            {
                _client.Connected -= OnConnected;
                _client.Disconnected -= OnDisconnected;
                _client.DataReaded -= OnDataReaded;
                _client.DataWritted -= OnDataWritten;
                _client.ClientConnectException -= OnClientConnectException;
                _client.ClientWriteException -= OnClientWriteException;
            }

            // Uses the parsed IP address when there is one, otherwise the host name. Both use
            // UTF-8 and the 1 MiB read buffer.
            _client = _address != null
                          ? new AsyncTcpClient(_address, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength)
                          : new AsyncTcpClient(_robotSettings.HostName, _robotSettings.Port, Encoding.UTF8, DefaultClientReadBufferLength);

            _client.Connected += OnConnected;
            _client.Disconnected += OnDisconnected;
            _client.DataReaded += OnDataReaded;
            _client.DataWritted += OnDataWritten;
            _client.ClientConnectException += OnClientConnectException;
            _client.ClientWriteException += OnClientWriteException;

            // The result arrives later through OnConnected or OnClientConnectException, which set
            // the flags.
            _client.Connect();
        }

        /// <summary>
        /// Sends the message to device.
        /// </summary>
        private void Send()
        {
            // Sends at most one command every 100 ms. A command waits in the queue until the
            // previous write has finished and the device is connected.
            while (true)
            {
                try
                {
                    lock (_commands)
                    {
                        if (_canSend && _commands.Count != 0 && _connected)
                        {
                            var command = _commands.Dequeue(); //vba: .PopCollectionSend
                            // Cleared before the write, so the loop does not send again until
                            // OnDataWritten or OnClientWriteException sets it again.
                            _canSend = false;
                            var message = DispenserSerialization.Serialize(command);
                            // Frames the payload as STX + payload + ETX, the same framing
                            // SplitMessages takes off incoming data.
                            message = String.Concat(STX, message, ETX);
                            _client.Write(message);
                            Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Sent, message, TypeName));
                            Utils.Logger.Instance.Add(LogType.Sent, message);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged and the loop continues. A command that was already
                    // taken from the queue is lost.
                    var errorMessage = "Ошибка отправки сообщения:";
                    Logger.ErrorException(String.Format("{2}:{0} {1}", LogType.Error, errorMessage, TypeName), e);
                    Utils.Logger.Instance.Add(LogType.Error, errorMessage);
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Recieves the responce from device.
        /// </summary>
        private void Recieve()
        {
            // Handles one received message per 100 ms pass, so replies that Check queues are sent
            // in the same order the requests arrived.
            while (true)
            {
                try
                {
                    lock (_messages)
                    {
                        if (_messages.Count != 0)
                        {
                            // Check runs on this thread, so its business-layer calls and replies
                            // are handled one at a time, in arrival order.
                            Check(_messages.Dequeue()); //vba: PopCollectionRecieve, .CheckAnswer
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.ErrorException(e.ToString(), e);
                    Utils.Logger.Instance.Add(LogType.Error, e.ToString());
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Dispatches on the message's runtime type. A null message throws. A type other than the
        /// five handled here is ignored.
        /// </summary>
        private void Check(BaseMessage dialog)
        {
            if (dialog == null)
                throw new NoNullAllowedException("base message is null");

            if (dialog is SMessageDispenser)
            {
                // Wakes a Diagnostic call that is waiting, through its temporary handler. If no
                // call is waiting, the event has no subscribers.
                Raise.Event(GetDiagnosticEvent, dialog);
            }
            else if (dialog is RMessageDispenser)
            {
                var receivedDialog = (RMessageDispenser)dialog;
                var command = new RCommandDispenser
                                  {
                                      RequesterNumber = receivedDialog.RequesterNumber,
                                      ProtocolVersion = ProtocolVersion,
                                      SupportedDialogs = SupportedDialogs,
                                      MessageId = receivedDialog.MessageId == 'r' ? 'R' : 'r'
                                  };
                _commands.Enqueue(command); //.CloseStruct, .CreateCollectionSend
            }
            else if (dialog is AMessageDispenser)
            {
                var aMessageDispenser = (AMessageDispenser)dialog;
                // Only these four states reach the pick handler. Any other A state is ignored.
                if (aMessageDispenser.OrderState == AMessageState.OrderCompleted ||
                    aMessageDispenser.OrderState == AMessageState.Canceled ||
                    aMessageDispenser.OrderState == AMessageState.QueueFull ||
                    aMessageDispenser.OrderState == AMessageState.ChangeOfQuantity)
                {
                    DispenserDevicePickOrderEvent(new ReadDialogArgs(dialog));
                }
            }
            else if (dialog is PMessageDispenser)
            {
                var pMessage = (PMessageDispenser) dialog;
                // Uses the static LotModel lookup, not _lotModel. If the barcode is unknown, no
                // reply is queued.
                ILot lot = LotModel.GetByBarcode(pMessage.Barcode);

                if (lot != null)
                {
                    var command = new PCommandDispenser(pMessage) {ItemName = lot.GoodsName};
                    _commands.Enqueue(command);
                }
            }
            else if (dialog is IMessageDispenser)
            {
                var requestMessage = (IMessageDispenser)dialog;

                // A batch of exactly "R", or a stock-return request, skips the document-number
                // length check.
                if (requestMessage.BatchNumber != "R" && requestMessage.State != IMessageState.StockInputRequestStockReturn) //Не поштучная или перемещение из других стратегий
                {
                    // Checks the length left after taking S and D characters off both ends of the
                    // batch number and trimming spaces. For example, "S12" leaves "12", which is 2
                    // characters and is rejected; "SD1234" leaves "1234", which is 4 and passes.
                    // The limits are 3 to 9 characters.
                    if ((requestMessage.BatchNumber.Trim(new char[] { 'S' }).Trim(new char[] { 'D' }).Trim().Length < 3 || requestMessage.BatchNumber.Trim(new char[] { 'S' }).Trim(new char[] { 'D' }).Trim().Length > 9))
                    {
                        var iResponce = new ICommandDispenser(requestMessage);
                        // The reply's batch number is passed through CutCommandBatchNumber before
                        // it is sent back.
                        iResponce.BatchNumber = DispenserDeviceBL.CutCommandBatchNumber(iResponce.BatchNumber);
                        iResponce.State = ICommandState.ArticleMayNotToBeInput;
                        iResponce.Text = "Incorrect Document number length. Can be from 3 to 9 symbols.";
                        _commands.Enqueue(iResponce); //vba: .CreateCollectionSend(sCModel)  
                        return;
                    }
                }

                // Each of the three lookups returns -1 when the number is not found. The movement
                // lookup can also return -2, which StartNewDelivery handles below.
                var movement = CommonBL.GetIdMovementByDeliveryNumber(requestMessage.BatchNumber).KvPair;
                var cheaque = CommonBL.GetIdChequeByDeliveryNumber(requestMessage.BatchNumber);
                var actReturn = CommonBL.GetIdActReturnByDeliveryNumber(requestMessage.BatchNumber);

                // The request is rejected only when the number matches no movement, no cheque and
                // no act return. A batch of exactly "R" is exempt because it refers to no
                // document.
                if (movement.Key == -1 && cheaque == -1 && actReturn == -1 && requestMessage.BatchNumber != "R") //-1 == not found = неверный номер накладной 
                {
                    var iResponce = new ICommandDispenser(requestMessage);
                    iResponce.State = ICommandState.ArticleMayNotToBeInput;
                    iResponce.Text = "Document not found. Please input full document number.";
                    iResponce.BatchNumber = DispenserDeviceBL.CutCommandBatchNumber(iResponce.BatchNumber);
                    _commands.Enqueue(iResponce); //vba: .CreateCollectionSend(sCModel;  
                    return;
                }
                // A D-prefixed preliminary request is checked against the act-return document. The
                // reply is always a rejection unless the barcode is found and the quantity fits.
                if (requestMessage.BatchNumber.StartsWith("D") && requestMessage.State == IMessageState.PreliminaryMessage)
                {
                    var iResponce = new ICommandDispenser(requestMessage);
                    iResponce.State = ICommandState.ArticleMayNotToBeInput;
                    var curDocument = DispenserDeviceBL.GetDispenserActReturnInfo(actReturn, requestMessage.BarCode);
                    if (curDocument == null)
                    {
                        iResponce.Text = string.Format("Product was not found in document [Code = {0}].", requestMessage.BarCode);
                    }
                    else
                    {
                        var qttInDoc = curDocument.Value.Quantity;
                        var coutInDoc = DispenserDeviceBL.GetInputLotsCountAct(requestMessage.BarCode, actReturn);
                        // For example: the document lists 5, 3 have been input, and 3 are
                        // requested. 3 + 3 = 6 is more than 5, so the reply asks for 2 or less. A
                        // request for 2 gives 5, which is allowed.
                        if (coutInDoc >= qttInDoc)
                        {
                            iResponce.Text = string.Format("All products with the code were input [Code = {0}].", requestMessage.BarCode);
                        }
                        else
                        {
                            decimal tmp = coutInDoc + requestMessage.Quantity;
                            if (tmp > qttInDoc)
                            {
                                iResponce.Text = string.Format("Wrong product quantity. Please input {0} or less to continue [Code = {1}].", qttInDoc - coutInDoc, requestMessage.BarCode);
                            }
                            else
                            {
                                iResponce.State = ICommandState.ArticleMayBeInput;
                                // An accepted reply carries the document's goods code instead of
                                // the scanned barcode.
                                iResponce.BarCode = curDocument.Value.GoodsCode;
                                iResponce.Text = string.Empty;
                            }
                        }

                    }
                    _commands.Enqueue(iResponce);
                    return;
                }
                else if (requestMessage.BatchNumber.StartsWith("S") && requestMessage.State == IMessageState.PreliminaryMessage)
                {
                    var iResponce = new ICommandDispenser(requestMessage);
                    iResponce.State = ICommandState.ArticleMayNotToBeInput;
                    var curDocument = DispenserDeviceBL.GetDispenserChequeReturnInfo(cheaque, requestMessage.BarCode);
                    if (curDocument == null)
                    {
                        iResponce.Text = string.Format("Product was not found in document [Code = {0}].", requestMessage.BarCode);
                    }
                    else
                    {
                        var qttInDoc = curDocument.Value.Quantity;
                        var coutInDoc = DispenserDeviceBL.GetInputLotsCountCheque(requestMessage.BarCode, cheaque);
                        // For example: the cheque lists 4 and 4 have already been input, so any
                        // further scan of this code is rejected as fully input.
                        if (coutInDoc >= qttInDoc)
                        {
                            iResponce.Text = string.Format("All products with the code were input [Code = {0}].", requestMessage.BarCode);
                        }
                        else
                        {
                            decimal tmp = coutInDoc + requestMessage.Quantity;
                            if (tmp > qttInDoc)
                            {
                                iResponce.Text = string.Format("Wrong product quantity. Please input {0} or less to continue [Code = {1}].", qttInDoc - coutInDoc, requestMessage.BarCode);
                            }
                            else
                            {
                                iResponce.State = ICommandState.ArticleMayBeInput;
                                iResponce.BarCode = curDocument.Value.GoodsCode;
                                iResponce.Text = string.Empty;
                            }
                        }
                    }
                    _commands.Enqueue(iResponce);
                    return;
                }
                else if(requestMessage.BatchNumber.StartsWith("R"))
                {
                    if (requestMessage.State == IMessageState.StartNewDelivery || requestMessage.State == IMessageState.PreliminaryMessage || requestMessage.State == IMessageState.StockInputRequestStockReturn)
                    {
                        var iResponce = new ICommandDispenser(requestMessage);
                        // With no barcode there is nothing to look up, so input is allowed at
                        // once.
                        if (string.IsNullOrEmpty(requestMessage.BarCode))
                        {
                            iResponce.State = ICommandState.ArticleMayBeInput;
                            _commands.Enqueue(iResponce);
                            return;
                        }
                        var currOrderItem = _lotModel.GetDispenserRobotPickOrderInfo(requestMessage.BarCode);
                        iResponce.BarCode = currOrderItem.GoodsCode;
                        // For example: a picked order holds 4 of the code and 2 are requested, so
                        // input is allowed. A request for 5 falls to the next branch and gets
                        // "Wrong quantity."
                        if (!string.IsNullOrEmpty(currOrderItem.GoodsCode) && currOrderItem.Quantity >= requestMessage.Quantity) //находим подходящие скомплектованные заказы
                        {
                            iResponce.State = ICommandState.ArticleMayBeInput;
                            iResponce.Text = String.Empty;
                        }
                        else if (currOrderItem.Quantity < requestMessage.Quantity) //нужного кол-ва не хватает
                        {
                            iResponce.State = ICommandState.ArticleMayNotToBeInput;
                            iResponce.Text = "Wrong quantity.";
                        }
                        else
                        {
                            iResponce.State = ICommandState.ArticleMayNotToBeInput;
                            iResponce.Text = "Good with listed code wasn't found";
                        }
                        _commands.Enqueue(iResponce);
                        return;
                    }
                }

                // To get here, at least one of the three document lookups has found the number,
                // because an all-not-found non-R batch already returned and R batches are handled
                // above.
                if (requestMessage.State == IMessageState.StartNewDelivery)
                {
                    // The input sessions for all three document kinds are prepared again before a
                    // new one is locked.
                    CommonBL.PrepareInputSessionForMovement();
                    CommonBL.PrepareInputSessionForActReturn();
                    CommonBL.PrepareInputSessionForChequeReturn();

                    var iResponce = new ICommandDispenser(requestMessage);

                    // Movement ids -1 and -2 become a null key with an empty Guid. Each other id
                    // of -1 becomes null, so only documents that were found are locked.
                    var lockedSession = movement.Key != -1 && movement.Key != -2 ? new KeyValuePair<long?, Guid>(movement.Key, movement.Value) : new KeyValuePair<long?, Guid>(null, Guid.Empty);
                    var lockedActSession = cheaque == -1 ? (long?) null : cheaque;
                    var lockedChequeSession = actReturn == -1 ? (long?) null : actReturn;

                    if (lockedActSession != null || lockedChequeSession != null || lockedSession.Key != null)
                    {
                        iResponce.State = ICommandState.ArticleMayBeInput;
                        iResponce.Text = String.Format("Input session is opened.");
                    }

                    // When neither return document matched, the movement result alone decides the
                    // reply: -2 is a movement to a storage other than this one, -1 is not found,
                    // and any other id opens the session.
                    if (cheaque == -1 && actReturn == -1) {
                        switch (movement.Key) {
                            case -2:
                                iResponce.State = ICommandState.ArticleMayNotToBeInput;
                                iResponce.Text = String.Format("Movement not to Dispenser storage. Load denied.");
                                break;
                            case -1:
                                iResponce.State = ICommandState.ArticleMayNotToBeInput;
                                iResponce.Text = "Document not found. Input full document number.";
                                break;
                            default:
                                iResponce.State = ICommandState.ArticleMayBeInput;
                                iResponce.Text = String.Format("Input session is opened.");
                                break;
                        }
                    }

                    if (lockedActSession != null || lockedChequeSession != null || lockedSession.Key != null)
                    {
                        // The trailing true is passed together with the ids of the documents that
                        // were found.
                        CommonBL.RobotUpdateInputSession(movement.Key, lockedActSession, lockedChequeSession, true);
                    }

                    _commands.Enqueue(iResponce); //vba: .CreateCollectionSend(sCModel)
                }
                //данные со штрих-кода
                if (requestMessage.State == IMessageState.PreliminaryMessage)
                {

                    ILot lot;
                    try
                    {
                        // Looks the lot up by document number and barcode for the Dispenser robot
                        // type. A document locked by another user throws, and that is turned into
                        // a rejection.
                        lot = _lotModel.GetByBarcodeAndDelivery(requestMessage.BatchNumber, requestMessage.BarCode, StockRobot.Client.StockRobotSetting.RobotType.Dispenser);

                    }
                    catch (DocumentLockedException ex1)
                    {
                        var command = new ICommandDispenser(requestMessage)
                        {
                            State = ICommandState.ArticleMayNotToBeInput,
                            Text = "Document is blocked by user " + ex1.UserName
                        };
                        _commands.Enqueue(command);
                        return;
                    }
                    var iResponce = new ICommandDispenser(requestMessage);

                    if (lot == null)
                    {
                        //информация по штрих-коду не найдена
                        iResponce.State = ICommandState.ArticleMayNotToBeInput;
                        iResponce.Text = "Article was not found by barcode";
                    }
                    else if (lot.Quantity < requestMessage.Quantity || lot.Quantity < DispenserDeviceBL.GetInputLotsCountMovement(requestMessage.BarCode, movement.Key) + requestMessage.Quantity)
                    {
                        iResponce.State = ICommandState.ArticleMayNotToBeInput;
                        iResponce.Text = "There is no available quantity";
                    }
                    else
                    {
                        // A refrigerated lot gets a separate state telling the device to pass it
                        // to the cabinet, with a matching text.
                        iResponce.State = lot.UseRefrigerated ? ICommandState.ArticleMayNotToBeInputPassCabinet : ICommandState.ArticleMayBeInput;
                        iResponce.Text = lot.UseRefrigerated ? "Разместить в холодильнике" : "Article can be put";
                        if (lot.UseBatchAccounting)
                        {
                            var docNumber = lot.DocumentCode;
                            // Only the last 8 characters of the document code are sent as batch
                            // number; a code shorter than 8 is sent whole.
                            iResponce.BatchNumber = docNumber.Length > 8 ? docNumber.Substring(docNumber.Length - 8) : docNumber;
                            iResponce.BarCode = lot.BarCode;
                        }
                    }

                    _commands.Enqueue(iResponce); //vba: .CreateCollectionSend(sCModel)  
                }
                else if (requestMessage.State == IMessageState.PackWasInput)//PackWasIput
                {
                    CommonBL.RobotDispenserUpdateCounter(movement.Key, cheaque, actReturn,requestMessage.BatchNumber,requestMessage.BarCode,requestMessage.Quantity);
                }
                else if (requestMessage.State == IMessageState.EndNewDelivery)
                {
                    CommonBL.PrepareInputSessionForMovement();
                    CommonBL.PrepareInputSessionForActReturn();
                    CommonBL.PrepareInputSessionForChequeReturn();
                    //подтверждение приемки накладной
                    ICommandDispenser iResponce = new ICommandDispenser(requestMessage);
                    iResponce.State = ICommandState.ArticleMayBeInput;
                    iResponce.Text = "End delivery";
                    _commands.Enqueue(iResponce); //vba: .CreateCollectionSend(sCModel)  
                }
            }
        }

        /// <summary>
        /// Releases a waiting PickOrder only for a final answer. Along the way it may save
        /// robot-initiated picks, which come with requester 999 and order 0.
        /// </summary>
        private void DispenserDevicePickOrderEvent(ReadDialogArgs e) {
            var dialog = (AMessageDispenser)e.Dialog;
            var orderNumber = 0;

            // in order is picked by robot or cancel deviece via console
            if (dialog.RequesterNumber == 999 && dialog.OrderNumber == 0 ||
                dialog.OrderState == AMessageState.OrderCompleted)
            {
                // in order is picked by robot
                if (dialog.RequesterNumber == 999 && dialog.OrderNumber == 0) {
                    // Saved with no target document: a null argument and an empty Guid.
                    DispenserDeviceBL.SavePickedOrders(dialog, null, Guid.Empty);
                }
                else {
                    // A completed order releases the waiter only if PickOrder registered its
                    // number.
                    if (ActiveOrders.ContainsKey(dialog.OrderNumber)) {
                        orderNumber = dialog.OrderNumber;
                    }
                }
            }

            // orderNumber stays 0 unless the order is active, so only a completed active order (or
            // order 0), or a canceled or queue-full active order, releases the waiting PickOrder.
            if (dialog.OrderNumber == orderNumber && dialog.OrderState == AMessageState.OrderCompleted ||
                (dialog.OrderState == AMessageState.Canceled || dialog.OrderState == AMessageState.QueueFull) && ActiveOrders.ContainsKey(dialog.OrderNumber))
            {
                // ActiveOrders is locked on itself here and in PickOrder, because this runs on the
                // receive thread while PickOrder runs on the caller's thread.
                lock (ActiveOrders) {
                    ActiveOrders.Remove(dialog.OrderNumber);
                }
                // Written before Set so that the waiting PickOrder reads this answer and not an
                // earlier one.
                _dialog = e.Dialog;
                // A Canceled or QueueFull answer for an active order also sets this event, so
                // PickOrder can report it.
                _aDialogResetEvent.Set();
            }
        }
        /// <summary>
        /// Rebuilds whole frame payloads from a chunk, keeping an unfinished frame in
        /// _recievedMessage between calls. The returned array may be empty.
        /// </summary>
        private string[] SplitMessages(string message)
        {
            string[] messages;
            // A chunk that does not start with STX is either the rest of a buffered frame or data
            // that cannot be placed.
            if (message.IndexOf(STX) != 0)
            {
                // With nothing buffered, a chunk that does not start with STX cannot be placed, so
                // it is dropped.
                if (String.IsNullOrEmpty(_recievedMessage))
                {
                    return new string[0];
                }
                // A middle piece with no ETX is added to the buffer only inside the 200 ms window.
                // Otherwise the buffer is cleared and this piece is lost.
                if (message.IndexOf(ETX) < 0)
                {
                    _stopwatch.Stop();
                    if (_stopwatch.ElapsedMilliseconds < WaitForMessagePart)
                    {
                        _recievedMessage += message;
                    }
                    else
                    {
                        _recievedMessage = String.Empty;
                    }
                    // Start after Stop resumes counting, so the window is measured from the Reset
                    // at buffering time, not from the last chunk.
                    _stopwatch.Start();
                    return new string[0];
                }
                // A chunk that begins with ETX matches neither this branch nor the one above,
                // returns an empty array and leaves the buffer as it is.
                if (message.IndexOf(ETX) > 0)
                {
                    messages = message.Split(new[] { ETX }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.TrimStart(STX)).ToArray();
                    _stopwatch.Stop();
                    if (_stopwatch.ElapsedMilliseconds < WaitForMessagePart)
                    {
                        // Inside the window, the buffered head is put in front of the first part
                        // to complete the frame. Outside the window the parts are returned as
                        // split.
                        _recievedMessage += messages[0];
                        messages[0] = _recievedMessage;
                        // If the chunk does not end with ETX, its last part is an unfinished frame
                        // and becomes the new buffer.
                        if (message.LastIndexOf(ETX) != message.Length - 1)
                        {
                            _recievedMessage = messages[messages.Count() - 1];
                            messages = messages.Take(messages.Length - 1).ToArray();
                        }
                    }
                    _stopwatch.Start();
                    return messages;
                }
                
            }
            else
            {
                messages = message.Split(new[] { STX }, StringSplitOptions.RemoveEmptyEntries);
                // No ETX at the end means the last part is unfinished. It is buffered and the
                // fragment timer restarts from zero.
                if (message[message.Length - 1] != ETX && messages.Length > 0)
                {
                    _recievedMessage = messages[messages.Length - 1];
                    messages = messages.Take(messages.Length - 1).ToArray();
                    _stopwatch.Reset();
                    _stopwatch.Start();
                }
                for (int i = 0; i < messages.Count(); i++)
                {
                    // Here the ETX is replaced with a space rather than removed, so each payload
                    // from this branch ends with a space.
                    messages[i] = messages[i].Replace(ETX, ' ');
                }
                return messages;
            }

            // Reached only when the chunk does not start with STX but a buffer exists and the
            // chunk begins with ETX.
            return new string[0];
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// Connected and Disconnected are raised from the client callbacks. Disconnected is also
        /// raised by a Diagnostic timeout.
        /// </summary>
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event ProgressEventHandler Progress;
        public event ProgressEventHandler ProgressGetArticles;
        /// <summary>
        /// Reflects _connected, which only the client's Connected and Disconnected callbacks
        /// change.
        /// </summary>
        public bool IsConnected {
            get { return _connected; }
        }

        /// <summary>
        /// Not supported by this device; it always throws.
        /// </summary>
        public IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Not supported by this device; it always throws.
        /// </summary>
        public IGetArticlesResult GetArticles()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Sends an S command and blocks until the S answer arrives or DiagnosticTimeout passes. If
        /// the device is not connected, it returns NotConnected without sending.
        /// </summary>
        public IDiagnosticResult Diagnostic()
        {
            var result = new DiagnosticResult();
            if (!_connected)
            {
                result.ResultType = DiagnosticResultType.NotConnected;
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "Diagnostic Not Connected", TypeName));
                Utils.Logger.Instance.Add(LogType.Info, "Diagnostic Not Connected");
                return result;
            }
            var resetEvent = new ManualResetEvent(false);
            IDialog dialog = null;
            // A local handler captures the answer and sets a per-call event, so two Diagnostic
            // calls running together each get their own event.
            ReadDialogEventHandler handler = (ReadDialogArgs e) =>
                                                 {
                                                     dialog = e.Dialog;
                                                     resetEvent.Set();
                                                 };
            GetDiagnosticEvent += handler;
            var command = new SCommandDispenser();
            command.RequesterNumber = RobotManager.Instance.RequesterNumber;
            _commands.Enqueue(command);
            //vba: .CreateCollectionSend(sCModel)  
            if (resetEvent.WaitOne(_robotSettings.DiagnosticTimeout))
            {
                var message = (SMessageDispenser)dialog;
                // The device state is cast directly to DiagnosticResultType, so the two enums must
                // use the same numeric values.
                result.ResultType = (DiagnosticResultType)message.State;
                Raise.Event(Progress, this, message.State.ToString());
            }
            else
            {
                result.ResultType = DiagnosticResultType.NotReady;
                // A timeout raises Disconnected but leaves _connected and the reconnect timer as
                // they are.
                Raise.Event(Disconnected, this, EventArgs.Empty);
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "Diagnostic Timeout ", TypeName));
                Utils.Logger.Instance.Add(LogType.Info, "Diagnostic Timeout ");
            }

            // Detached on both paths, so later S answers do not reach this call's handler.
            GetDiagnosticEvent -= handler;
            return result;
        }

        /// <summary>
        /// Not supported by this device; it always throws.
        /// </summary>
        public IQuantityResult GetQuantity(ILot lot)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this device; it always throws.
        /// </summary>
        public IQuantityResult GetLotQuantity(int orderNumber, ILot lot)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Pick orders waiting for a final answer, keyed by order number. PickOrder adds them, and
        /// the pick handler or a PickOrder timeout removes them.
        /// </summary>
        public Dictionary<int, Document> ActiveOrders { get; private set; }
        /// <summary>
        /// Sends an A command for the lots and blocks until a final answer or PickOrderTimeout. On
        /// completion it matches the picked lots to the order lines and saves them. If the device
        /// is not connected, it returns NotConnected.
        /// </summary>
        public IPickOrderResult PickOrder(int orderNumber, int outputNumber, List<ILot> orders, ref List<ILot> pickedLots, Guid idDocument)
        {
            var result = new PickOrderResult();
            if (!_connected)
            {
                result.ResultType = PickOrderResultType.NotConnected;
                Logger.LogMessage(String.Format("{2}:{0} {1}", LogType.Info, "PickOrder Not Connected", TypeName));
                Utils.Logger.Instance.Add(LogType.Info, "PickOrder Not Connected");
                return result;
            }
            // Locking on the settings object lets only one pick order run at a time, because all
            // of them share _aDialogResetEvent and _dialog.
            lock (_robotSettings)
            {
                _aDialogResetEvent = new ManualResetEvent(false);

                var document = new Document()
                {
                    IdDocument = idDocument,
                    Orders = orders
                };

                lock (ActiveOrders)
                {
                    // Dictionary.Add throws if this order number is already active, before
                    // anything is sent.
                    ActiveOrders.Add(orderNumber, document);
                }

                var command = new ACommandDispenser();
                
                command.RequesterNumber = RobotManager.Instance.RequesterNumber;
                command.OrderNumber = orderNumber;
                command.OutputNumber = outputNumber;
                var records = new List<ACommandRecordDispenser>();
                foreach (var lot in orders) {
                    var record = new ACommandRecordDispenser();
                    record.Barcode7 = lot.GoodsCode;
                    // The device record takes an integer quantity, so each lot's quantity is
                    // converted to Int32.
                    record.Quantity = Convert.ToInt32(lot.Quantity);
                    records.Add(record);
                }
                command.Records = records;

                _commands.Enqueue(command);
                StockRobotEvents.Instance.OnStockRobotPickStartEvent(new StockRobotPickStartEventArgs(orders));
                // WaitOne blocks until a completed, canceled or queue-full answer arrives or the
                // pick-order timeout passes.
                if (_aDialogResetEvent.WaitOne(_robotSettings.PickOrderTimeout))
                {
                    var message = (AMessageDispenser)_dialog;
                    switch (message.OrderState)
                    {
                        case AMessageState.OrderCompleted:
                            {
                                // The answer's records become Lot objects that carry this order
                                // number, with IdLotGlobal still unassigned.
                                pickedLots = message.Records.Select(
                                    record => new Lot()
                                                  {
                                                      GoodsCode = record.Barcode7,
                                                      Quantity = record.Quantity,
                                                      OrderNumber = orderNumber
                                                  }).Cast<ILot>().ToList();
                                if (pickedLots.Any())
                                {
                                    // Larger order lines are served first. Each takes the largest
                                    // unassigned picked lot of the same goods code that does not
                                    // exceed the line. For example, lines A:5 and A:2 with picked
                                    // lots A:2 and A:5 give the 5 to the first line and the 2 to
                                    // the second.
                                    foreach (var orderItem in orders.OrderByDescending(orderItem => orderItem.Quantity))
                                    {
                                        var curPickedItem = pickedLots.Where(pi => pi.Quantity > 0).OrderByDescending(pi => pi.Quantity).
                                            FirstOrDefault(pi => pi.IdLotGlobal.Equals(Guid.Empty) && pi.GoodsCode.Equals(orderItem.GoodsCode) && pi.Quantity <= orderItem.Quantity);
                                        if (curPickedItem != null)
                                        {
                                            // Each picked lot is assigned at most once, because a
                                            // lot that already has a global id no longer matches.
                                            curPickedItem.IdLotGlobal = orderItem.IdLotGlobal;
                                        }
                                    }
                                    DispenserDeviceBL.SavePickedItems(message.RequesterNumber, pickedLots, idDocument);
                                    // Whether the pick was full or partial is decided by
                                    // CheckPickedAll comparing the ordered lots with the picked
                                    // lots.
                                    var isPickedAll = CommonBL.CheckPickedAll(orders, pickedLots, StockRobotSetting.RobotType.Dispenser);
                                    if (!isPickedAll)
                                    {
                                        result.ResultType = PickOrderResultType.Partial;
                                        Logger.LogMessage(String.Format("{2}:{0} Partial pick order {1}", LogType.Info, orderNumber, TypeName));
                                        Utils.Logger.Instance.Add(LogType.Info, string.Format("Partial pick order {0}", orderNumber));
                                    }
                                    else
                                    {
                                        result.ResultType = PickOrderResultType.OK;
                                        Logger.LogMessage(String.Format("{2}:{0} OK Pick order {1}", LogType.Info, orderNumber, TypeName));
                                        Utils.Logger.Instance.Add(LogType.Info, string.Format("OK Pick order {0}", orderNumber));
                                    }
                                }
                                else
                                {
                                    result.ResultType = PickOrderResultType.NoPicked;
                                    Logger.LogMessage(String.Format("{2}:{0} No picked orders {1}", LogType.Info, orderNumber, TypeName));
                                    Utils.Logger.Instance.Add(LogType.Info, string.Format("No picked orders {0}", orderNumber));
                                    
                                }
                                break;
                            }
                        // The pick handler has already removed the order from ActiveOrders before
                        // this point.
                        case AMessageState.Canceled:
                            {
                                result.ResultType = PickOrderResultType.Canceled;
                                Logger.LogMessage(String.Format("{2}:{0} Canceled Pick order {1}", LogType.Info, orderNumber, TypeName));
                                Utils.Logger.Instance.Add(LogType.Info, string.Format("Canceled Pick order {0}", orderNumber));
                                break;
                            }
                        case AMessageState.QueueFull:
                            {
                                result.ResultType = PickOrderResultType.QueueFull;
                                Logger.LogMessage(String.Format("{2}:{0} QueueFull Pick order {1}", LogType.Info, orderNumber, TypeName));
                                Utils.Logger.Instance.Add(LogType.Info, string.Format("QueueFull Pick order {0}", orderNumber));
                                break;
                            }
                    }
                }
                else
                {
                    // On timeout no answer is read. A later A answer for this order finds it no
                    // longer active and does not set the event.
                    result.ResultType = PickOrderResultType.Timeout;
                    Logger.LogMessage(String.Format("{2}:{0} Pick order Timeout OrderNumber {1}", LogType.Info, orderNumber, TypeName));
                    Utils.Logger.Instance.Add(LogType.Info, string.Format("Pick order Timeout OrderNumber: {0}",
                                                                                     orderNumber));
                    // The order is given up, so its number can be picked again.
                    lock (ActiveOrders) {
                        ActiveOrders.Remove(orderNumber);
                    }
                }
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Raised by Check for each S answer. Diagnostic subscribes to it only while it waits.
        /// </summary>
        private event ReadDialogEventHandler GetDiagnosticEvent;
    }
}
