/*
 * Keeps one device object per store for the robotic warehouses configured in the database and
 * sends diagnostics, article queries and order picking to the device that serves each lot's store.
 * The constructor loads every RobotSettings entry, builds a device from its Type string, maps the
 * store id to a RobotInfo with that store's default tray, and subscribes to device events, which
 * are raised again as manager events. Picking is asynchronous: BeginPickOrder runs PickOrder on a
 * delegate, PickOrder stamps the order number, groups lots by robot and calls each robot's device,
 * and EndPickOrder or EndPickOrderAll collects the result through EndInvoke. The remaining members
 * wrap stored procedures and queries for unload quantities, open sessions, returns and order
 * clean-up. The members share _storeToRobots, _robotToTray and _robots, which are filled in the
 * constructor.
 */
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Consis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.StockRobot.Dispenser;
using ralraRex.StockRobot.Client;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Common;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Events;
using ralraRex.StockRobot.Common.Exceptions;
using ralraRex.StockRobot.Common.Interfaces;

using ralraRex.StockRobot.Common.Result;
using ralraRex.StockRobot.Utils;

using Logger = ralraRex.StockRobot.Utils.Logger;

namespace ralraRex.StockRobot
{
    /// <summary>
    /// Process-wide entry point for the robot devices, reached through Instance; all store-to-robot
    /// state is built once in the constructor and is not reloaded afterwards.
    /// </summary>
    public sealed class RobotManager
    {
        #region instance
        /// <summary>
        /// Created on the first read of Instance; the constructor is public, so other code can
        /// still build separate instances that do not share this state.
        /// </summary>
        private static RobotManager _instance;

        /// <summary>
        /// Синглетон
        /// </summary>
        /// <returns></returns>
        public static RobotManager Instance => _instance ?? (_instance = new RobotManager());
        #endregion

        /// <summary>
        /// Largest DiagnosticTimeout over all loaded settings, but never below 1000: with timeouts
        /// of 500 and 3000 the loop returns 3000; with no robots, or with all timeouts under 1000,
        /// it returns 1000.
        /// </summary>
        public int DiagnosticTimeout
        {
            get
            {
                int result = 1000;
                _robots.ForEach(robotSettings =>
                {
                    if (result < robotSettings.DiagnosticTimeout)
                    {
                        result = robotSettings.DiagnosticTimeout;
                    }
                });

                return result;
            }
        }

        /// <summary>
        /// Holds one RobotInfo per store; when several settings share a store id, only the first
        /// one loaded is kept.
        /// </summary>
        private readonly Dictionary<long, RobotInfo> _storeToRobots; // key = id store
        /// <summary>
        /// Backing value for RequesterNumber; setting the property also reassigns the trays.
        /// </summary>
        private int _requesterNumber;

        /// <summary>
        /// Tray used when unloading for each robot. It stays null until RobotToTray is first read,
        /// and the constructor reads it once for each newly registered store. The pick paths treat
        /// a missing or null entry as "no tray assigned".
        /// </summary>
        private Dictionary<RobotInfo, Tray> _robotToTray;

        /// <summary>
        /// Проверка на существование роботов
        /// </summary>
        public bool RobotsExists => _storeToRobots != null && _storeToRobots.Count > 0;

        /// <summary>
        /// Проверка на подключение RealizeClient'а
        /// </summary>
        public bool SomebodyConnected => RobotsExists
                                         && new List<RobotInfo>(_storeToRobots.Values)[0].Device.IsConnected;

        /// <summary>
        /// Настройки об имеющихся роботах в базе
        /// </summary>
        private readonly List<RobotSettings> _robots;

        /// <summary>
        /// Raised by OnProgress, both for device Progress events and for the "tray not assigned"
        /// messages sent during picking.
        /// </summary>
        internal event ProgressEventHandler ProgressEvent;
        /// <summary>
        /// Номер, идентифицирующий RealizeClient в роботизированном складе
        /// </summary>
        public int RequesterNumber
        {
            get { return _requesterNumber; }
            set
            {
                // The value is stored before the loop so that it is kept even when no tray is
                // found.
                _requesterNumber = value;
                foreach (var item in _storeToRobots)
                {
                    // The tray depends only on the requester number, so every registered robot
                    // receives the same tray. When the lookup returns null, the tray set earlier
                    // (such as the store default from the constructor) stays in place.
                    Tray tray = new TrayBl().KkmDefaultTray(_requesterNumber);

                    if (tray != null)
                    {
                        // Whichever branch runs, the entry ends up equal to tray.
                        if (!_robotToTray.ContainsKey(item.Value))
                        {
                            _robotToTray.Add(item.Value, tray);
                        }

                        _robotToTray[item.Value] = tray;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the map on first use; the constructor and GetNewicoRobotInfo read it through
        /// this property, while the other members use the field directly.
        /// </summary>
        private Dictionary<RobotInfo, Tray> RobotToTray => _robotToTray ??
                                                           (_robotToTray = new Dictionary<RobotInfo, Tray>());

        /// <summary>
        /// Builds the device for each settings row and registers it by store. Because it runs
        /// inside the first Instance read, any exception from RobotModel, TrayBl or a device
        /// constructor surfaces there.
        /// </summary>
        public RobotManager()
        {
            _storeToRobots = new Dictionary<long, RobotInfo>();
            // Every settings row is kept in _robots, including duplicates and unknown types;
            // GetRobotsStores, GetUnloadTimeout, DiagnosticTimeout and GetCurrentRobotType read
            // this list, not the store map.
            _robots = new RobotModel().GetAll();

            var trayBl = new TrayBl();
            // The Type string is compared with the enum member names. Any other value leaves
            // device null.
            foreach (RobotSettings robotSettings in _robots)
            {
                IDevice device = null;
                // взять из настроек параметры и на основе этого создать нужный девайс
                if (robotSettings.Type.Equals(StockRobotSetting.RobotType.ROWA.ToString()))
                {
                    device = new RowaDevice(robotSettings);
                }
                else if (robotSettings.Type.Equals(StockRobotSetting.RobotType.Dispenser.ToString()))
                {
                    device = new DispenserDevice(robotSettings);
                }
                else if (robotSettings.Type.Equals(StockRobotSetting.RobotType.Consis.ToString()))
                {
                    device = new ConsisDevice(robotSettings);
                }
                else if (robotSettings.Type.Equals(StockRobotSetting.RobotType.Newico.ToString()))
                {
                    device = new NewicoDevice(robotSettings);
                }

                // The store is registered even when device is null, so such a RobotInfo has a null
                // Device. A second settings row for the same store is not registered, but its
                // device is still created and subscribed below.
                if (!_storeToRobots.ContainsKey(robotSettings.IdStore))
                {
                    var info = new RobotInfo(robotSettings, device);
                    _storeToRobots.Add(robotSettings.IdStore, info);
                    // The store's default tray is the starting assignment; the RequesterNumber
                    // setter can replace it later.
                    RobotToTray.Add(info, trayBl.GetDefaultTray(robotSettings.IdStore));
                }

                // Each device event is forwarded to the matching manager event through the
                // handlers below.
                if (device != null)
                {
                    device.Progress += OnProgress;
                    device.Connected += DeviceConnected;
                    device.ProgressGetArticles += DeviceProgressGetArticles;
                    device.Disconnected += DeviceDisconnected;
                }
            }
        }

        /// <summary>
        /// Событие подключения к роботизированному складу
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// events об получении от робота прогресса в процессе номенклатуры
        /// </summary>
        public event ProgressEventHandler ProgressGetArticles;

        /// <summary>
        /// Событие отключения от роботизированного склада
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Raises Disconnected with the manager as sender, so subscribers cannot tell which device
        /// disconnected.
        /// </summary>
        public void OnDisconnected(EventArgs e)
        {
            EventHandler handler = Disconnected;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Raises Connected with the manager as sender, so the originating device is lost here too.
        /// </summary>
        public void OnConnected(EventArgs e)
        {
            EventHandler handler = Connected;
            handler?.Invoke(this, e);
        }

        private void DeviceDisconnected(object sender, EventArgs e)
        {
            OnDisconnected(e);
        }

        private void DeviceConnected(object sender, EventArgs e)
        {
            OnConnected(e);
        }

        /// <summary>
        /// Unlike Connected and Disconnected, article progress keeps the originating device as
        /// sender.
        /// </summary>
        private void DeviceProgressGetArticles(IDevice sender, ProgressEventArgs e)
        {
            OnProgressGetArticles(sender, e);
        }

        public void OnProgressGetArticles(IDevice sender, ProgressEventArgs e)
        {
            ProgressEventHandler handler = ProgressGetArticles;
            handler?.Invoke(sender, e);
        }

        /// <summary>
        /// Sends device progress on to the internal ProgressEvent with the device as sender.
        /// </summary>
        private void OnProgress(IDevice sender, ProgressEventArgs e)
        {
            ProgressEventHandler handler = ProgressEvent;
            handler?.Invoke(sender, e);
        }


        /// <summary>
        /// Delegate, который просит информация о состоянии робота по id магазина
        /// </summary>
        /// <param name="idStore">id Магазина</param>
        /// <returns>IDiagnosticResult</returns>
        public IDiagnosticResult DiagnosticByStore(long idStore)
        {
            // For a store with no robot, the caller gets a freshly constructed DiagnosticResult in
            // its default state instead of a device answer.
            IDiagnosticResult result = new DiagnosticResult();
            if (_storeToRobots.ContainsKey(idStore))
            {
                result = _storeToRobots[idStore].Device.Diagnostic();
            }
            return result;
        }

        /// <summary>
        /// Delegates to the store's device; an unknown store yields StoreOrRobotNotFound without
        /// any device call.
        /// </summary>
        public IGetArticlesResult GetArticles(long idStore)
        {
            if (_storeToRobots.ContainsKey(idStore))
            {
                return _storeToRobots[idStore].Device.GetArticles();
            }
            return new GetArticlesResult { ResultType = GetArticlesResultType.StoreOrRobotNotFound };
        }

        /// <summary>
        /// Delegate, который просит информация о состоянии всех роботов 
        /// </summary>
        /// <returns>Отчет о состоянии всех подключенных роботизированных складов</returns>
        public Dictionary<RobotInfo, IDiagnosticResult> Diagnostic()
        {
            // Calls each device's Diagnostic in turn on the calling thread, so the total time is
            // the sum of the individual device calls. Each RobotInfo appears once because the
            // store map holds distinct instances.
            var result = new Dictionary<RobotInfo, IDiagnosticResult>();
            foreach (var kvp in _storeToRobots)
            {
                if (!result.ContainsKey(kvp.Value))
                {
                    result.Add(kvp.Value, kvp.Value.Device.Diagnostic());
                }
            }
            return result;
        }

        /// <summary>
        /// Signature that Diagnostic matches, so it can be run with BeginInvoke.
        /// </summary>
        private delegate Dictionary<RobotInfo, IDiagnosticResult> BeginDiagnosticFunction();

        /// <summary>
        /// Асинхронный метод Диагностики
        /// </summary>
        /// <param name="callback">AsyncCallback</param>
        /// <returns></returns>
        public IAsyncResult BeginDiagnostic(AsyncCallback callback)
        {
            // The delegate itself is passed as AsyncState so that the callback can cast it back
            // and call EndInvoke to get the dictionary.
            var target = new BeginDiagnosticFunction(Diagnostic);
            IAsyncResult result = target.BeginInvoke(callback, target);
            return result;
        }

       

        /// <summary>
        /// Из списка лотов создается list лотов, разбитых по магазинам в словарь,
        /// где key - id магазина; а value коллекция лотов относящаяся к нему
        /// </summary>
        /// <param name="lots">список лотов</param>
        /// <returns>word key - id магазина; а value коллекция лотов относящаяся к нему</returns>
        /// 
        private Dictionary<RobotInfo, List<ILot>> GroupLotsByStores(IList<ILot> lots)
        {
            // Gives an empty dictionary for null or empty input. Lots whose store has no robot are
            // dropped: for stores 9, 9 and 12 with only store 9 registered, the result has one key
            // holding two lots.
            var localLots = new Dictionary<RobotInfo, List<ILot>>();

            if (lots == null || !lots.Any())
            {
                return localLots;
            }
            

            // поместить лоты в ключ который является магазином к которому принадлежит лот
            // пример : ключ = id магазина = 9; значением является IList<Lot>, в котором все лоты принадлежат этому магазину
            foreach (ILot lot in lots)
            {
                if (_storeToRobots.ContainsKey(lot.IdStore))
                {
                    RobotInfo robotInfo = _storeToRobots[lot.IdStore];
                    if (!localLots.ContainsKey(robotInfo))
                    {
                        localLots.Add(robotInfo, new List<ILot>());
                    }
                    localLots[robotInfo].Add(lot);
                }
            }
            return localLots;
        }


        /// <summary>
        /// Присвоить id накладной всем лотам
        /// Актуально для выгрузки заказов
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="lots"></param>
        private void SetOrderNumberForLots(int orderNumber, IList<ILot> lots)
        {
            // Changes the caller's lot objects in place, so the order number stays on them after
            // picking.
            if (lots == null || !lots.Any())
            {
                return;
            }
            foreach (ILot lot in lots)
            {
                lot.OrderNumber = orderNumber;
            }
        }

        /// <summary>
        /// Из выбранных лотов отсеиваются те у которых магазин не совпадает с магазином
        /// за которым закреплен робозиированный склад
        /// </summary>
        /// <param name="allLots">Выбранные лоты (для выгрузки) </param>
        /// <returns>Доступные лоты</returns>
        public IList<ILot> GetAvailableItemsToUnload(IList<ILot> allLots)
        {
            // Lots from stores without a robot are already gone after grouping; the loop then also
            // drops robots with no tray.
            Dictionary<RobotInfo, List<ILot>> storeToLots = GroupLotsByStores(allLots);

            List<ILot> result = new List<ILot>();
            foreach (KeyValuePair<RobotInfo, List<ILot>> keyValuePair in storeToLots)
            {
                // Sends a progress message and pauses 100 ms for each robot without a tray, then
                // goes on to the next robot.
                if (!_robotToTray.ContainsKey(keyValuePair.Key) || _robotToTray[keyValuePair.Key] == null)
                {
                    OnProgress(keyValuePair.Key.Device, new ProgressEventArgs("Лоток не назначен"));
                    Thread.Sleep(100);
                    continue;
                }
                // The device chooses which of its lots can be unloaded; the results of all robots
                // are joined into one list.
                result.AddRange(keyValuePair.Key.Device.GetAvailableItemsToUnload(keyValuePair.Value));
            }

            return result;
        }


        /// <summary>
        /// Delegate, по которому выгружается заказ
        /// </summary>
        /// <param name="orderNumber">Номер заказа</param>
        /// <param name="lots">Список лотов, которые необходимо выгрузить, в понятиях Realize</param>
        /// <param name="picked">Список лотов, которые необходимо выгрузить, в понятиях Realize</param>
        /// <param name="idDocument">номер накладной</param>
        /// <param name="showCompleteMessage">показывать ли сообщение пользователю об успешной выгрузке</param>
        /// <returns>IPickOrderResult PickOrder</returns>
        private IPickOrderResult PickOrder(ref int orderNumber, ref List<ILot> lots, ref List<ILot> picked, ref Guid idDocument, ref bool showCompleteMessage)
        {
            // Collects the first failure across robots: for robots A OK, B Timeout, C OK, all
            // three are asked to pick, but the returned result is B's Timeout. A missing tray on
            // the first robot makes the result NoTray and later results no longer replace it.
            PickOrderResult result = new PickOrderResult();
            bool failed = false;
            // The order number has to be on the lots before they are split, because the per-robot
            // lists share the same lot objects.
            SetOrderNumberForLots(orderNumber, lots);
            Dictionary<RobotInfo, List<ILot>> storeToLots = GroupLotsByStores(lots);
            // выгрузка каждого из лотов на определенном РС
            foreach (KeyValuePair<RobotInfo, List<ILot>> keyValuePair in storeToLots)
            {
                if (!_robotToTray.ContainsKey(keyValuePair.Key) || _robotToTray[keyValuePair.Key] == null)
                {
                    OnProgress(keyValuePair.Key.Device, new ProgressEventArgs("Лоток не назначен"));
                    if (!failed)
                    {
                        result.ResultType = PickOrderResultType.NoTray;
                    }
                    failed = true;
                    Thread.Sleep(100);
                    continue;
                }

                // The device result is cast to the concrete PickOrderResult, so any other
                // IPickOrderResult implementation would throw InvalidCastException. picked is
                // passed by ref to each device in turn, so later devices see what earlier ones put
                // into it.
                var deviceResult = (PickOrderResult)keyValuePair.Key.Device.PickOrder(orderNumber,
                                                                            _robotToTray[keyValuePair.Key].ID_TRAY_RS,
                                                                            keyValuePair.Value, ref picked, idDocument);
                if (!failed)
                {
                    result = deviceResult;
                    failed = result == null || result.ResultType != PickOrderResultType.OK;
                }
            }
            // A null result falls back to a fresh PickOrderResult, so EndPickOrderAll can always
            // read ResultType.
            return result ?? new PickOrderResult(); ;
        }

        /// <summary>
        /// Асинхронный метод выгрузки заказа
        /// </summary>
        public IAsyncResult BeginPickOrder(int orderNumber, 
            ref List<ILot> lots, ref List<ILot> picked, AsyncCallback callback)
        {
            // Convenience overload: no cheque id, and the completion message is enabled.
            Guid idCheque = Guid.Empty;
            var showCompleteMes = true;
            return BeginPickOrder(orderNumber, ref lots, ref picked, ref idCheque, ref showCompleteMes, callback);
        }

        /// <summary>
        /// Here the completion message is always enabled. With an asynchronous delegate, the ref
        /// arguments are copied when BeginInvoke is called; the updated values come back only
        /// through EndPickOrder, not through the caller's variables.
        /// </summary>
        public IAsyncResult BeginPickOrder(ref int orderNumber, 
            ref List<ILot> lots, ref List<ILot> picked, ref Guid idCheque, AsyncCallback callback)
        {
            
            var target = new BeginPickOrderFunction(PickOrder);
            var showCompleteMes = true;

            IAsyncResult result = target.BeginInvoke(ref orderNumber, ref lots, ref picked, ref idCheque, ref showCompleteMes,
                                                    callback, target);
            return result;
        }

        /// <summary>
        /// Full overload; all arguments go straight into the asynchronous PickOrder call.
        /// </summary>
        public IAsyncResult BeginPickOrder(int orderNumber, ref List<ILot> lots, ref List<ILot> picked, ref Guid idCheque, ref bool showCompleteMessage, AsyncCallback callback)
        {
            
            var target = new BeginPickOrderFunction(PickOrder);

            IAsyncResult result = target.BeginInvoke(ref orderNumber, ref lots, ref picked, ref idCheque, ref showCompleteMessage,
                                                    callback, target);
            return result;
        }

        /// <summary>
        /// Must keep the same parameter list as PickOrder, and EndPickOrder casts AsyncState to
        /// this type, so only IAsyncResult values from BeginPickOrder can be ended.
        /// </summary>
        public delegate IPickOrderResult BeginPickOrderFunction(

            ref int orderNumber, ref List<ILot> lots, ref List<ILot> picked,
            ref Guid idCheque, ref bool showCompleteMessage);
        
        /// <summary>
        /// wait an asynchronous method end pick order.
        /// </summary>
        /// <param name="callback">callback</param>
        /// <returns></returns>
        public StockRobotPickCompleteEventArgs EndPickOrderAll(IAsyncResult callback)
        {
            // Ends the pick without a cancel check.
            return EndPickOrderAll(callback,null);
        }

        /// <summary>
        /// Maps each result type to the text that is logged and shown. Types not listed here give
        /// an empty string, which EndPickOrderAll logs but does not show.
        /// </summary>
        public string GetPickOrderMessage(PickOrderResultType t)
        {
             if (t == PickOrderResultType.OK)
            {
                return "Товар успешно выгружен из РС";
            }
             if (t == PickOrderResultType.NoPicked)
            {
                return "Товар не выгружен!";
        }
             if (t == PickOrderResultType.Timeout)
            {
                return "Превышено время ожидания получения товара ";
            }
             if (t == PickOrderResultType.Exception)
            {
                return "Ошибка! Нет доступа к РС!";
            }
             if (t == PickOrderResultType.Canceled)
            {
                return "Ошибка! Товар из РС не выгружен!";
            }
             if (t == PickOrderResultType.NoTray)
            {
                return "Ошибка! Отсутствует лоток по-умолчанию.";
            }
             if (t == PickOrderResultType.Pending)
            {
                return "Выбранные позиции находятся в очереди на выгрузку. Пожалуйста, подождите!";
            }
             return string.Empty;
        }

        /// <summary>
        /// wait an asynchronous method end pick order.
        /// </summary>
        /// <param name="callback">callback</param>
        /// <returns></returns>
        public StockRobotPickCompleteEventArgs EndPickOrderAll(IAsyncResult callback, Func<int, bool> cancelPredicate)
        {
            // These start empty; EndInvoke overwrites them with the values PickOrder held when it
            // finished, so orderNumer is the number that was actually used.
            var picked = new List<ILot>();
            var lots = new List<ILot>();
            Guid idCheque = Guid.Empty;
            int orderNumer = 0;
            bool showCompleteMessage = true;
            // Blocks until PickOrder finishes; an exception thrown inside PickOrder is rethrown
            // here, outside the try below.
            IPickOrderResult result = EndPickOrder(ref orderNumer, ref lots, ref picked, ref idCheque, ref showCompleteMessage ,callback);
            if (cancelPredicate != null)
            {
                // The predicate is checked only after picking has finished. The exception is
                // thrown outside the try, so it reaches the caller instead of the message box.
                if (cancelPredicate(orderNumer))
                {
                    throw new OrderCanceledException(orderNumer);
                }
           }

            try
            {
                string messageCaption = "Ответ от роботизированного склада";
                string messageText = GetPickOrderMessage(result.ResultType);
                // Only OK is logged as information; every other type, including Pending, is logged
                // as an error.
                Logger.Instance.Add((result.ResultType == PickOrderResultType.OK ? LogType.Information : LogType.Error),
                    messageCaption + ":" + messageText);

                if (showCompleteMessage && !string.IsNullOrEmpty(messageText))
                {
                    // Even when showCompleteMessage is set, the dialog appears only when the named
                    // licence module is available; logging and the event happen either way.
                    if (LicenseChecker.TryModuleLicensed(LicensedModules.RetailCashRegisterEnterprise))
                        MessageBox.Show(messageText, messageCaption, MessageBoxButtons.OK,
                        result.ResultType == PickOrderResultType.OK
                                   ? MessageBoxIcon.Information
                                   : MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                }
                // The global event and the return value are two separate argument objects carrying
                // the same data.
                StockRobotEvents.Instance.OnStockRobotPickCompleteEvent(
                    new StockRobotPickCompleteEventArgs(orderNumer, lots, picked, result.ResultType));
                return new StockRobotPickCompleteEventArgs(orderNumer, lots, picked, result.ResultType);
            }
            catch (Exception e)
            {
                // Any failure while reporting is shown to the user, and the method then returns
                // null instead of the event arguments.
                MessageBox.Show(e.Message);
            }
            return null;
        }

        /// <summary>
        /// wait an asynchronous method end pick order.
        /// </summary>
        /// <param name="orderNumber">идентификатор документа выгрузки</param>
        /// <param name="picked"></param>
        /// <param name="result">IAsyncResult</param>
        /// <param name="lots">список лотов</param>
        /// <returns>IPickOrderResult</returns>
        /// 

        public IPickOrderResult EndPickOrder(ref int orderNumber, ref List<ILot> lots, ref List<ILot> picked, IAsyncResult result)
        {
            // Drops the cheque id and the message flag that come back from the pick.
            Guid docIdGlobal = Guid.Empty;
            var outBox = true;
            return EndPickOrder(ref orderNumber, ref lots, ref picked, ref docIdGlobal, ref outBox ,result);
        }

        public IPickOrderResult EndPickOrder(ref int orderNumber, ref List<ILot> lots, ref List<ILot> picked, ref Guid idCheque, ref bool showCompleteMessage, IAsyncResult result)
        {
            // для выбора результата выполнения метода используется результат
            var target = (BeginPickOrderFunction)result.AsyncState;

            IPickOrderResult returnValue = target.EndInvoke(ref orderNumber, ref lots, ref picked, ref idCheque, ref showCompleteMessage, result);

            return returnValue;
        }

        /// <summary>
        /// Short status text for each diagnostic type; unknown types give an empty string. A null r
        /// throws.
        /// </summary>
        public string GetStatusMessage(IDiagnosticResult r)
        {
            if (r.ResultType == DiagnosticResultType.OK)
            {
                return "РС доступен";
            }
            if (r.ResultType == DiagnosticResultType.NotReady)
            {
                return "РС не готов";
            }
            if (r.ResultType == DiagnosticResultType.PartialFailure)
            {
                return "Ошибка РС";
            }
            if (r.ResultType == DiagnosticResultType.QueueFull)
            {
                return "Очередь в РС переполнена ";
            }
            if (r.ResultType == DiagnosticResultType.NotConnected)
            {
                return "РС не доступен";
            }
            return string.Empty;
        }

        /// <summary>
        /// является ли выбранный магазин роботизированным складом
        /// </summary>
        /// <param name="idStore">Id добавляемого магазина</param>
        /// <returns></returns>
        public bool IsStockRobot(long idStore)
        {
            // True only for stores that were registered in the map, whether or not their device
            // type was recognised.
            return _storeToRobots.ContainsKey(idStore);
        }

        /// <summary>
        /// вернуть таймаут выгрузки для выбранного магазина
        /// </summary>
        /// <param name="idStore">id магазина</param>
        /// <returns>таймаут</returns>
        public int GetUnloadTimeout(long idStore)
        {
            // Per-store timeout, without the 1000 floor used below: a robot configured with 500
            // returns 500, and an unknown store returns 1000.
            if (_storeToRobots.ContainsKey(idStore))
            {
                return _storeToRobots[idStore].RobotSettings.PickOrderTimeout;
            }
            return 1000;
        }

        public int GetUnloadTimeout()
        {
            // Largest PickOrderTimeout over all settings, but never below 1000, traced the same
            // way as DiagnosticTimeout.
            int result = 1000;
            _robots.ForEach(robotSettings =>
            {
                if (result < robotSettings.PickOrderTimeout)
                {
                    result = robotSettings.PickOrderTimeout;
                }
            });

            return result;
        }

        /// <summary>
        /// Создает пустой IStockRobotLot
        /// </summary>
        /// <returns></returns>
        public ILot CreateRobotLot()
        {
            // Empty lot for callers that fill in the fields themselves.
            return new Lot();
        }

        /// <summary>
        /// Создает IStockRobotLot на определенной строки из таблицы лотов
        /// </summary>
        /// <param name="row">Строка лота</param>
        /// <returns>IStockRobotLot созданный по данным из строки row</returns>
        public ILot CreateRobotLot(DataRow row)
        {
            // The row must contain every column read here; a missing column or a DBNull in a
            // non-nullable field throws. Only BEST_BEFORE may be DBNull.
            var lot = new Lot();
            lot.IdLotGlobal = (Guid)row["ID_LOT_GLOBAL"];
            lot.IdStore = Convert.ToInt64(row["ID_STORE"]);
            lot.BarCode = "";
            lot.InternalBarcode = row["INTERNAL_BARCODE"].ToString();
            lot.BarCode = row["BARCODE"].ToString();
            lot.ExpireDate = row["BEST_BEFORE"] == DBNull.Value
                                 ? (DateTime?)null
                                 : Convert.ToDateTime(row["BEST_BEFORE"]);
            lot.Quantity = Convert.ToDecimal(row["QUANTITY"]);
            lot.GoodsName = row["GOODS_NAME"].ToString();
            string dc = row["MOVEMENT_MNEMOCODE"].ToString();
            // Keeps the last 8 characters of the movement code: "MOV-000012345" becomes
            // "00012345". Shorter or empty codes become "00000000".
            if (!string.IsNullOrEmpty(dc) && dc.Length >= 8)
                lot.DocumentCode = dc.Substring(dc.Length - 8);
            else
                lot.DocumentCode = "00000000";

            lot.UseBatchAccounting = true;

            // Trim also removes leading whitespace, not only the trailing spaces.
            lot.GoodsCode = row["GOODS_CODE"].ToString().Trim(); // удалить пробелы в конце кода, так как не получится выгрузка!

            return lot;
        }

        /// <summary>
        /// Удаляет из БД плановые лоты для определенной накладной
        /// </summary>
        /// <param name="document">Данные в виде XML строки</param>
        /// <param name="idDocument">id накладной</param>
        public void ClearUnloadItems(XmlDocument document,Guid idDocument)
        {
            // The document's InnerXml is sent as NText together with the document id;
            // MultiServerBL decides which server runs the procedure.
            var cmd = new SqlCommand("USP_ROBOT_DEL_ORDER") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idDocument;
            cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = document.InnerXml;
            MultiServerBL.RunSqlCommand(ref cmd);
        }

        /// <summary>
        /// Метод возвращает количество товара доступного к выгрузке, т.е. если в кассовом чеке ушло 3 товара,
        /// а на роботе 1, то метод вернет true.
        /// </summary>
        /// <param name="idLotGlobal">id лота</param>
        /// <param name="accessible">количество лота доступное для выгрузки</param>
        /// <param name="idChequeGlobal">id чека</param>
        /// <returns>true если есть еще что выгрузить</returns>
        public bool CanUnload(Guid idLotGlobal, decimal accessible, Guid idChequeGlobal)
        {
            // True when the procedure reports a positive quantity; zero and any failure path in
            // CanUnloadQuantity both give false.
            return CanUnloadQuantity(idLotGlobal, accessible, idChequeGlobal) > 0;
        }         /// <summary>
        /// Метод возвращает количество товара доступного к выгрузке, т.е. если в кассовом чеке ушло 3 товара,
        /// а на роботе 1, то метод вернет true.
        /// </summary>
        /// <param name="idLotGlobal">id лота</param>
        /// <param name="accessible">количество лота доступное для выгрузки</param>
        /// <param name="idChequeGlobal">id чека</param>
        /// <returns>сколько штук позиции содержится на роботе за вычетом вернувщейся/доставленной в кассу позиций</returns>
        public decimal CanUnloadQuantity(Guid idLotGlobal, decimal accessible, Guid idChequeGlobal)
        {
            // Returns QUANTITY from the first row, for example 2 when 2 units can still be
            // unloaded. The result must contain exactly one table; anything else, an empty table
            // or a conversion error (which is logged) gives 0.
            var cmd = new SqlCommand("USP_ROBOT_CAN_UNLOAD") { CommandType = CommandType.StoredProcedure };

            // @ID_LOT_GLOBAL UNIQUEIDENTIFIER, -- id лота
            // @ACCESSIBLE DECIMAL,             -- Количество лота
            // @ID_CHEQUE_GLOBAL UNIQUEIDENTIFIER - id чека
            cmd.Parameters.Add("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idLotGlobal;
            cmd.Parameters.Add("@ACCESSIBLE", SqlDbType.Decimal).Value = accessible;
            cmd.Parameters.Add("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier).Value = idChequeGlobal;

            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);
            if (ds != null && ds.Tables.Count == 1)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        return (Convert.ToDecimal(ds.Tables[0].Rows[0]["QUANTITY"]));
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Add(LogType.Error, ex.ToString());
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Количество выгруженного товара по лоту в рамках документа
        /// </summary>
        /// <param name="idDocument">id документа</param>
        /// <param name="idLotGlobal">id лота</param>
        /// <returns>выгруженное количество</returns>
        public decimal GetItemPickedQuantity(Guid idDocument, Guid idLotGlobal)
        {
            // Runs on the local server. A missing row gives 0, but a non-numeric PICKED_QUANTITY
            // throws, because nothing here catches it.
            decimal result = 0;
            var cmd = new SqlCommand("USP_ROBOT_GET_ITEM_PICKED_QUANTITY") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idDocument;
            cmd.Parameters.Add(new SqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idLotGlobal;

            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Local);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                result = Convert.ToDecimal(row["PICKED_QUANTITY"]);
            }
            return result;
        }

        /// <summary>
        /// Есть ли открытая сессия выгрузки по документу
        /// </summary>
        /// <param name="idMovementGlobal">id перемещения</param>
        /// <param name="idChequeGlobal">id чека возврата</param>
        /// <param name="idActReturnToBuyerGlobal">id акта возврата покупателю</param>
        /// <returns>true если сессия открыта</returns>
        public bool DocumentHasOpenSession(Guid idMovementGlobal, Guid idChequeGlobal, Guid idActReturnToBuyerGlobal)
        {
            // Runs on the local server; any returned row counts as an open session, whatever it
            // contains.
            var cmd = new SqlCommand("USP_ROBOT_GET_OPEN_SESSION") { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add(new SqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idMovementGlobal;
            cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_RETURN_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idChequeGlobal;
            cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN_TO_BUYER_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idActReturnToBuyerGlobal;

            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.Local);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Проверяет, есть ли заказы в РС по данной приходной накладной
        /// </summary>
        /// <param name="idDocument">id накладной</param>
        /// <returns>Есть присутствуют заявки на выгрузку товара из РС</returns>
        public bool RobotHasOrders(Guid idDocument)
        {
            // Checks the active orders of every registered device and returns on the first match
            // with this document id.
            foreach (KeyValuePair<long, RobotInfo> robot in _storeToRobots)
            {
                var orders = robot.Value.Device.ActiveOrders;
                // Locking the collection only keeps out other code that locks the same object
                // while it changes the orders.
                lock (orders)
                {
                    foreach (KeyValuePair<int, Document> order in orders)
                    {
                        if (order.Value.IdDocument == idDocument)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Вернуть список Id магазинов которые являются RS
        /// </summary>
        /// <returns></returns>
        public List<int> GetRobotsStores()
        {
            // Built from all settings rows, so a store configured twice appears twice, and stores
            // with unrecognised types are included.
            var result = new List<int>();
            foreach (RobotSettings robotSettings in _robots)
            {
                result.Add(robotSettings.IdStore);
            }
            return result;
        }
        /// <summary>
        /// Дозатор ли выбранный магазин
        /// </summary>
        /// <param name="idStore">id выбранного магазина</param>
        /// <returns></returns>
        public bool IsStockRobotDispenser(long idStore)
        {
            // True only when the store is registered and its settings Type equals the Dispenser
            // name.
            return  _storeToRobots.ContainsKey(idStore)
                    && _storeToRobots[idStore].RobotSettings.Type.Equals(StockRobotSetting.RobotType.Dispenser.ToString());
        }

        /// <summary>
        /// Same check as above for any robot type, comparing the Type string with the enum name.
        /// </summary>
        public bool IsStockRobot(long idStore, StockRobotSetting.RobotType robotType)
        {
            return _storeToRobots.ContainsKey(idStore)
                    && _storeToRobots[idStore].RobotSettings.Type.Equals(robotType.ToString());
        }

        /// <summary>
        /// Looks only at the first settings row; with no robots, or with an unrecognised type, it
        /// reports ROWA.
        /// </summary>
        public StockRobotSetting.RobotType GetCurrentRobotType()
        {
            if (_robots == null || _robots.Count == 0)
            {
                return StockRobotSetting.RobotType.ROWA; 
            }

            if (_robots[0].Type == StockRobotSetting.RobotType.Dispenser.ToString())
            {
                return StockRobotSetting.RobotType.Dispenser;
            }

            if (_robots[0].Type == StockRobotSetting.RobotType.ROWA.ToString())
            {
                return StockRobotSetting.RobotType.ROWA;
            }

            if (_robots[0].Type == StockRobotSetting.RobotType.Consis.ToString())
            {
                return StockRobotSetting.RobotType.Consis;
            }
            if (_robots[0].Type == StockRobotSetting.RobotType.Newico.ToString())
            {
                return StockRobotSetting.RobotType.Newico;
            }
            return StockRobotSetting.RobotType.ROWA;
        }

        /// <summary>
        /// Precondition: a Newico robot must be registered, because the first Newico entry's device
        /// is cast to NewicoDevice. Use GetNewicoRobotInfo or IsStockRobot to check first.
        /// </summary>
        public NewicoDevice GetDeviceNewico()
        {
            var first =
                _robotToTray.Where(item => item.Key.RobotSettings.Type ==
                                           StockRobotSetting.RobotType.Newico.ToString()).FirstOrDefault();

            return (NewicoDevice) first.Key.Device;

        }

        /// <summary>
        /// Координация возвращения покупателем товара из кассового чека
        /// </summary>
        /// <param name="xmlData"></param>
        /// <param name="kkmNumber"></param>
        public void MovementToStoreReturn(string xmlData, long kkmNumber,string userName, string cashSessionMnemocode, Guid idUser)
        {
            // Opens its own connection to MultiServerBL.ServerConnectionString instead of going
            // through RunSqlCommand; both the command and the connection are disposed when the
            // block ends.
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (var cmd = new SqlCommand("dbo.USP_ROBOT_MOVEMENT_TO_STORE_RETURN", connection) {CommandType = CommandType.StoredProcedure})
            {
                cmd.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = xmlData;
                cmd.Parameters.Add(new SqlParameter("@KKM_CHEQUE_NUMBER", SqlDbType.BigInt)).Value = kkmNumber;
                cmd.Parameters.Add(new SqlParameter("@USER_NAME", SqlDbType.VarChar)).Value = userName;
                cmd.Parameters.Add(new SqlParameter("@CASH_SESSION_MNEMOCODE", SqlDbType.NVarChar)).Value = cashSessionMnemocode;
                cmd.Parameters.Add(new SqlParameter("@ID_USER", SqlDbType.UniqueIdentifier)).Value = idUser;

                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// When no Newico robot is registered, FirstOrDefault gives the default pair, so the result
        /// is null.
        /// </summary>
        public RobotInfo GetNewicoRobotInfo()
        {
            var first =
                RobotToTray.Where(item => item.Key.RobotSettings.Type ==
                                           StockRobotSetting.RobotType.Newico.ToString()).FirstOrDefault();

            return first.Key;
        }

        /// <summary>
        /// Есть ли в таблице ROBOT_PICK_ORDERS запись где имеется id кассового чека
        /// </summary>
        /// <param name="idChequeGlobal"></param>
        /// <returns></returns>
        public bool ExistsRobotUnloadByCheque(Guid idChequeGlobal)
        {
            // The query returns the integer 1 when a matching row exists and no row otherwise.
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (var cmd = new SqlCommand("SELECT TOP 1 1 from dbo.ROBOT_PICK_ORDERS WHERE ID_CHEQUE_GLOBAL = @ID_CHEQUE_GLOBAL",
                connection) { CommandType = CommandType.Text })
            {
                cmd.Parameters.Add(new SqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier))
                    .Value = idChequeGlobal;

                connection.Open();
                var result = cmd.ExecuteScalar();

                // ExecuteScalar returns null when there are no rows, so the null check comes
                // before the cast to int.
                return result != null && ((int) result == 1);
            }
        }
    }
}
