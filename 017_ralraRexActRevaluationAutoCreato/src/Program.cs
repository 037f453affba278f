/*
 * Runs a console batch job that creates and processes revaluation acts from automatic revaluation
 * requests. Main reads /days:, /user: and /trace:, loads the user into the security context, takes
 * an application lock keyed by that user, and loads requests from the last N days together with
 * their items and recipients. Each request is then passed to RevaluationRequestController. The
 * static fields are set step by step in Main and read by Handler and CurrentDomain_ProcessExit,
 * which release the controller's document locks first and then the application lock. GetUser must
 * run before LockApp, because LockApp and UnlockApp log user.Id_user_global.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace ralraRex.ActRevaluationAutoCreator
{
    class Program
    {
        /// <summary>
        /// Shared with the exit handlers, which can fire at any point in Main, so some of these may
        /// still be null when they run; UnlockDocuments checks for null and UnlockApp catches
        /// whatever its calls throw.
        /// </summary>
        static User user = null;
        static string initialCatalog = null;
        static Locker lockerApp = null;
        static DataRowItem itemLockApp = null;

        #region Обработчик системного события при закрытии консоли

        /// <summary>
        /// Windows console API import; with add set to true, it registers Handler for Ctrl+C,
        /// Ctrl+Break, window close, logoff and shutdown signals.
        /// </summary>
        [DllImport("Kernel32")]
        private static extern bool SetConsoleCtrlHandler(EventHandlerConsole handler, bool add);

        private delegate bool EventHandlerConsole(CtrlType sig);

        static RevaluationRequestController revReqController;

        /// <summary>
        /// Keeps the delegate referenced for the life of the process; a delegate held only by
        /// native code can be garbage collected, and the later callback would then fail.
        /// </summary>
        static EventHandlerConsole _handler;

        /// <summary>
        /// Values are the Windows console control signal codes; Handler receives one but treats
        /// every signal the same way.
        /// </summary>
        enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }
        /// <summary>
        /// Releases document locks before the application lock. Returning false passes the signal
        /// on to the next handler in the chain, and the default handler ends the process.
        /// </summary>
        private static bool Handler(CtrlType sig)
        {
            Logger.Info("Сработал обработчик закрытия приложения");

            Logger.Info("Разблокировка документов в обработчике закрытия приложения");
            UnlockDocuments(revReqController);

            Logger.Info("Разблокировка приложения в обработчике закрытия приложения");
            UnlockApp(lockerApp, itemLockApp, user, initialCatalog);

            // IMPORTANT: Don't pause on button press, because that will cause a deadlock!
            // requires access to the console, which is in the blocking _console function
            return false; // force event to be processed
        }
        #endregion

        static void Main(string[] args)
        {
            // ProcessExit fires on normal termination, including Environment.Exit, while the
            // console handler covers window close and Ctrl+C; both run the same unlock pair.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
            _handler = new EventHandlerConsole(Handler);
            SetConsoleCtrlHandler(_handler, true);

            // Индекс параметра /days:
            int indDays = -1;
            // Индекс параметра /user:
            int indUser = -1;
            // Индекс параметра /trace:
            int indTrace = -1;
            // Arguments are matched by prefix, and any other argument is ignored. If a prefix
            // appears more than once, the last one wins because its index is overwritten.
            for (int i = 0; i < args.Length; i++)
            {
                string par = args[i];
                if (par.StartsWith("/days:"))
                {
                    indDays = i;
                }
                if (par.StartsWith("/user:"))
                {
                    indUser = i;
                }
                if (par.StartsWith("/trace:"))
                {
                    indTrace = i;
                }
            }
            // Количество дней для загрузки заявок на переоценку
            int days = 0;
            if (indDays != -1)
            {
                // Split with a count of 2 keeps everything after the first colon, so "/days:7"
                // gives "7". A failed TryParse leaves days at 0, which the check below rejects.
                var subStr = args[indDays].Split(new[] { ':' }, 2);
                int.TryParse(subStr[1], out days);
            }
            // Пользователь (Id_user_global), под которым будет создаваться приложение
            // т.е. все действия будут выполняться только в рамках прав этого пользователя
            Guid idUser = Guid.Empty;
            if (indUser != -1)
            {
                var subStr = args[indUser].Split(new[] { ':' }, 2);
                // A value that is not a valid Guid leaves idUser as Guid.Empty, which the check
                // below rejects.
                Guid.TryParse(subStr[1], out idUser);
            }

            // Флаг того, что нужно логировать на уровне Trace
            int traceInt = 0;
            bool trace = false;
            if (indTrace != -1)
            {
                var subStr = args[indTrace].Split(new[] { ':' }, 2);
                int.TryParse(subStr[1], out traceInt);
                // Any positive integer turns tracing on: "/trace:1" enables it, while "/trace:0"
                // or a non-numeric value leaves it off.
                trace = traceInt > 0;
            }
            
            // Validation runs only after all arguments are parsed; returning here ends Main before
            // any connection or lock is made.
            if (days <= 0)
            {
                Logger.Error("Ошибка. Некорректно задан параметр /days:");
                return;
            }
            if (idUser == Guid.Empty)
            {
                Logger.Error("Ошибка. Некорректно задан параметр /user:");
                return;
            }
            // Starts as an empty list, so an exception inside the try block leads to the Count ==
            // 0 exit below rather than a null check failing.
            List<RevaluationRequest> revRequestList = new List<RevaluationRequest>();

            try
            {
                string connString = ConfigurationManager.AppSettings["ConnectionString"];

                // Holds the whole "Initial Catalog=..." segment or null; it is used only in log
                // text and in GetUser's not-found check.
                initialCatalog = GetInitialCatalog(connString);

                //----------------------------------------------
                // определяем пользователя
                //----------------------------------------------
                user = GetUser(idUser, connString, initialCatalog, trace);
                // GetUser has already logged why no user was found, if there is a reason to log.
                if (user == null)
                {
                    return;
                }

                // The lock uses resource code ACT_REV_ACREATOR, with the user's global id as the
                // row Guid. LockApp tells a lock already held apart from other failures.
                lockerApp = new Locker("ACT_REV_ACREATOR");
                itemLockApp = new DataRowItem();
                itemLockApp.Guid = user.Id_user_global;
                bool isLocked = LockApp(trace, lockerApp, itemLockApp, user, initialCatalog);
                if (!isLocked)
                {
                    // Ends the process with exit code 0 even though the lock failed.
                    Environment.Exit(0);
                }

                Logger.Info("Подготавливаем создание актов переоценки");
                //----------------------------------------------
                // Загружаем заявки на переоценку
                //----------------------------------------------
                revRequestList = GetRevaluationRequests(days, trace, revRequestList);
                if (revRequestList == null)
                {
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка");
                Logger.ErrorException(ex.Message, ex);
            }
            // данные не загружены, не пошел в обработку даже, выход
            if (revRequestList == null || revRequestList.Count == 0)
            {
                Logger.Error("Ни одной заявки на переоценку не загружено");
                Environment.Exit(0);
            }

            // Requests are processed one after another on this thread.
            CreateRevaluationAuto(trace, revRequestList);
        }

        /// <summary>
        /// Создание и отработка актов переоценки
        /// </summary>
        /// <param name="revRequestList">Заявки переоценки для которых надо создать акты переоценки и отработать их</param>
        private static void CreateRevaluationAuto(bool trace, List<RevaluationRequest> revRequestList)
        {
            Logger.Info("Начинаем создание и отработку актов переоценки");

            // Stored in the static field so the exit handlers can release whatever documents the
            // controller has locked if the process is stopped mid-loop.
            revReqController = new RevaluationRequestController();
            foreach (RevaluationRequest revReq in revRequestList)
            {
                var item = new DataRowItem();
                // The controller receives only the request's RowId in the item; the full request
                // object goes in the second argument.
                item.Id = revReq.RowId;
                // Each request has its own try/catch, so one failure is logged and the loop moves
                // on to the next request.
                try
                {
                    // Items were attached in GetRevaluationRequests. Requests without items are
                    // skipped and, if tracing is on, logged.
                    if (revReq.Items.Any())
                    {
                        if (trace)
                            Logger.Trace("Входим в процедуру создания и отработки акта переоценки на основании заявки на переоценку ID_REVALUATION_REQUEST = {0}", revReq.ID_REVALUATION_REQUEST);
                        revReqController.CreateRevaluationAuto(item, revReq);
                        if (trace)
                            Logger.Trace("Вышли из процедуры создания и отработки акт переоценки на основании заявки на переоценку ID_REVALUATION_REQUEST = {0}", revReq.ID_REVALUATION_REQUEST);
                    }
                    else
                    {
                        if (trace)
                            Logger.Trace("Отсутствуют позиции в заявке на переоценку ID_REVALUATION_REQUEST = {0}", revReq.ID_REVALUATION_REQUEST);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Ошибка");
                    Logger.ErrorException(ex.Message, ex);
                }
            }

            Logger.Info("Cоздание и отработка актов переоценки завершено");
        }

        /// <summary>
        /// Инициализирует провайдер безопасности и загружает/устанавливает пользователя 
        /// </summary>
        /// <param name="idUser">Идентификатор пользователя</param>
        /// <param name="connString">Строка подключения к БД</param>
        /// <param name="initialCatalog">Каталог БД</param>
        /// <param name="trace">Флаг, надо ли логировать на уровне Trace</param>
        /// <returns>User</returns>
        private static User GetUser(Guid idUser, string connString, string initialCatalog, bool trace)
        {
            if (trace)
                Logger.Trace("Определяем пользователя");
            // Replaces the process-wide security context with a SQL-backed one before the user is
            // loaded; later business calls run under it.
            SecurityContextEx.Context = new SqlSecurityContext(connString);
            User user = SecurityContextEx.Context.SecurityProvider.UserLoad(idUser.ToString());
            // The error is logged only when the catalog is known. With a null catalog, a missing
            // user is still assigned to the context and returned as null, which Main handles the
            // same way.
            if (user == null && initialCatalog != null)
            {
                Logger.Error("Ошибка. Не найден пользователь idUser = {0} в базе данных {1}", idUser, initialCatalog);
                return user;
            }
            SecurityContextEx.Context.User = user;

            return user;
        }

        /// <summary>
        /// Загружаем заявки на переоценку за последние checkPeriodDays дней
        /// </summary>
        /// <param name="checkPeriodDays">За последние checkPeriodDays дней будем выбирать записи для создания актов переоценки</param>
        /// <returns>List<RevaluationRequest></returns>
        private static List<RevaluationRequest> GetRevaluationRequests(int checkPeriodDays, bool trace, List<RevaluationRequest> revRequestList)
        {
            RevaluationRequestBl bl = new RevaluationRequestBl();
            // Смотрим заявки на переоценку за последние checkPeriodDays дней
            TimeSpan ts = new TimeSpan(checkPeriodDays, 0, 0, 0);
            DateTime dtEnd = DateTime.Now;
            DateTime dtBegin = dtEnd.Subtract(ts);

            // Zero is passed both as the Load argument and as ID_STORE in the XML parameters.
            int idStore = 0; // для всех аптек
            // The dates are written in a fixed "yyyy-MM-dd HH:mm:ss" format, so the text does not
            // depend on the current culture.
            string BuildXmlStr = new XDocument(
                new XElement("XML",
                    new XElement("DATE_FROM", dtBegin.ToString("yyyy-MM-dd HH:mm:ss")),
                    new XElement("DATE_TO", dtEnd.ToString("yyyy-MM-dd HH:mm:ss")),
                    new XElement("ID_STORE", idStore),
                    new XElement("PROCESSED_ONLY", 0)
                )
            ).ToString();

            // Text appended after AND to the load query. It keeps requests with AUTO = 1,
            // DOC_STATE 'PROC' and computed colour RED, meaning neither the GREEN case (PR = AL,
            // AL > 0) nor the YELLOW case (DEL < AL, AL > 0) holds. Every value is a constant in
            // the format call.
            string filter = string.Format(@" AND (CASE WHEN R.PR = R.AL AND R.AL > 0 THEN 'GREEN'
                                            WHEN R.DEL < R.AL AND R.AL > 0 THEN 'YELLOW'
                                            ELSE 'RED' END) = '{0}' AND RR.[AUTO] = {1} AND RR.DOC_STATE = '{2}'", 
                                            "RED",
                                            1,
                                            "PROC");
            if (trace)
                Logger.Trace("Загружаем заявки на переоценку");
            revRequestList = bl.Load(idStore, BuildXmlStr, filter);

            if (revRequestList == null || !revRequestList.Any())
            {
                Logger.Warn("Ни одной заявки на переоценку не загружено");
                return null;
            }
            if (trace)
                Logger.Trace("Загружены заявки на переоценку {0}", revRequestList.Aggregate(string.Empty, (s, d) => s + d.ID_REVALUATION_REQUEST + Environment.NewLine));

            // Позиции в заявке на переоценку
            IEnumerable<int> docIds = revRequestList.Select(r => r.ID_REVALUATION_REQUEST);
            XmlDocument docIdsXml = ObjectXmlSerializer.ToXml(docIds, "ID_DOCUMENT");
            if (trace)
                Logger.Trace("Загружаем позиции заявок на переоценку");
            List<RevaluationRequestItem> revRequestItems = bl.LoadItems(docIdsXml);

            // With no items at all, the method returns null and the whole run ends, even though
            // requests were loaded.
            if (revRequestItems == null || !revRequestItems.Any())
            {
                Logger.Warn("Ни одной позиции для заявок на переоценку не загружено");
                return null;
            }
            if (trace)
                Logger.Trace("Загружено {0} позиций заявок на переоценку", revRequestItems.Count);
            // Аптеки в заявке на переоценку
            if (trace)
                Logger.Trace("Загружаем аптеки");
            // Recipients are optional; a null result is only skipped, not treated as an error.
            var revRequestResipients = bl.LoadRecipients(docIdsXml);
            if (revRequestResipients != null)
            {
                if (trace)
                    Logger.Trace("Загружено {0} аптек", revRequestResipients.Count);
            }

            // Each request scans the full item and recipient lists for its ID_REVALUATION_REQUEST.
            // Recipients become DataRowItems built from ID_CONTRACTOR and CONTRACTOR_NAME, with
            // Guid.Empty and an empty string.
            revRequestList.ForEach(r =>
            {
                r.Items.AddRange(revRequestItems.Where(ri => ri.ID_REVALUATION_REQUEST == r.ID_REVALUATION_REQUEST));
                if (revRequestResipients != null)
                    r.Recipients.AddRange(revRequestResipients.Where(rr => rr.ID_REVALUATION_REQUEST == r.ID_REVALUATION_REQUEST).Select(s => new DataRowItem(s.ID_CONTRACTOR, Guid.Empty, string.Empty, s.CONTRACTOR_NAME)));
            });
            return revRequestList;
        }

        private static string GetInitialCatalog(string connString)
        {
            // "Data Source=s;Initial Catalog=Db" gives "Initial Catalog=Db". The match is
            // case-sensitive and on the start of the segment, so "initial catalog" or a leading
            // space returns null.
            string[] values = connString.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            string initialCatalog = values.Where(s => s.StartsWith("Initial Catalog")).FirstOrDefault();
            return initialCatalog;
        }

        /// <summary>
        /// Блокируем приложение
        /// </summary>
        /// <param name="lockerApp">Класс-локер для реализации логики блокировки</param>
        /// <param name="itemLockApp">Внутреннее представление класса-локера, для реализации логики блокировки</param>
        /// <param name="user">Пользователь</param>
        /// <param name="initialCatalog">Каталог базы данных</param>
        /// <returns>true - выполнена блокировка приложения для пользователя и каталога
        ///         false - при блокировке произошла ошибка</returns>
        private static bool LockApp(bool trace, Locker lockerApp, DataRowItem itemLockApp, User user, string initialCatalog)
        {
            try
            {
                Logger.Info("Начинаем блокировку приложения для пользователя idUser = {0} на базе данных {1}", user.Id_user_global, initialCatalog);
                // Lock signals failure by throwing; the catch below reads the resulting state.
                lockerApp.Lock(itemLockApp);
                Logger.Info("Выполнена блокировка приложения для пользователя idUser = {0} на базе данных {1}", user.Id_user_global, initialCatalog);
                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorException(string.Format("Ошибка при блокировке приложения для пользователя idUser = {0} на базе данных {1}", user.Id_user_global, initialCatalog), ex);
                // A message box is shown only when the state is LockedBefore, and it blocks until
                // dismissed. Any other failure is just logged, and false is returned either way.
                if (lockerApp.GetLockStateLocker() == Locker.LockStateLocker.LockedBefore)
                {
                    string endMessage = string.Format("Приложение уже запущено пользователем idUser = {0} на базе данных {1}. Повторный запуск приложения невозможен.", user.Id_user_global, initialCatalog);
                    Logger.Error(endMessage);
                    MessageBox.Show(endMessage);
                }
                return false;
            }
        }

        /// <summary>
        /// Разблокируем приложение
        /// </summary>
        /// <param name="lockerApp">Класс-локер для реализации логики блокировки</param>
        /// <param name="itemLockApp">Внутреннее представление класса-локера, для реализации логики блокировки</param>
        /// <param name="user">Пользователь</param>
        /// <param name="initialCatalog">Каталог базы данных</param>
        private static void UnlockApp(Locker lockerApp, DataRowItem itemLockApp, User user, string initialCatalog)
        {
            try
            {
                Logger.Info("Начинаем разблокировку приложения для пользователя idUser = {0} на базе данных {1}", user.Id_user_global, initialCatalog);
                // Exceptions are logged and swallowed, because this also runs from the exit
                // handlers, where nothing can handle them.
                lockerApp.Unlock(itemLockApp);
                Logger.Info("Выполнена разблокировка приложения для пользователя idUser = {0} на базе данных {1}", user.Id_user_global, initialCatalog);
            }
            catch (Exception ex)
            {
                // user can be null when an exit handler runs early. The cast to object gives the
                // conditional a common type for Guid and null.
                Logger.ErrorException(string.Format("Ошибка при разблокировке приложения для пользователя idUser = {0} на базе данных {1}", user != null ? (object)user.Id_user_global : null, initialCatalog), ex);
            }
        }

        /// <summary>
        /// Разблокируем заблокированные документы
        /// </summary>
        /// <param name="controller">RevaluationRequestController</param>
        private static void UnlockDocuments(RevaluationRequestController controller)
        {
            // Each LockedItems entry pairs the locked DataRowItem with the resource code it was
            // locked under.
            if (controller != null && controller.LockedItems != null)
            {
                Logger.Info("Заблокированных документов {0}", controller.LockedItems.Count);
                foreach (var lockedItem in controller.LockedItems)
                {
                    // Each document has its own try/catch, so one failed unlock does not stop the
                    // rest.
                    try
                    {
                        Logger.Info("Начинаем разблокировку документа ID_ROW_GLOBAL = {0}, ID_ROW = {1} для RESOURCE_CODE = {2}", lockedItem.Item1.Guid, lockedItem.Item1.Id, lockedItem.Item2);
                        // A fresh Locker per document uses that document's resource code, and its
                        // state starts as Locked because Lock was never called on this instance.
                        var locker = new Locker(lockedItem.Item2, true);
                        locker.Unlock(lockedItem.Item1);
                        Logger.Info("Выполнена разблокировка документа ID_ROW_GLOBAL = {0}, ID_ROW = {1} для RESOURCE_CODE = {2}", lockedItem.Item1.Guid, lockedItem.Item1.Id, lockedItem.Item2);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorException(string.Format("Ошибка при разблокировке документа ID_ROW_GLOBAL = {0}, ID_ROW = {1} для RESOURCE_CODE = {2}", lockedItem.Item1.Guid, lockedItem.Item1.Id, lockedItem.Item2), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик событий домена приложения (например, срабатыввает при закрытии приложения [консоли]).
        /// Используем для разблокировки документов и снятия блокировки с приложения
        /// </summary>
        static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            // Same order as Handler: documents first, then the application lock.
            UnlockDocuments(revReqController);

            UnlockApp(lockerApp, itemLockApp, user, initialCatalog);
        }
    }
}
