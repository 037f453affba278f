using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using ralraRex.Rest;
using ralraRex.prinoTo.API.Client;

using NLog;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Объект для поиска ставки НДС для лотов
    /// </summary>
    /// <remarks>Запросы выполняются в локальной базе, затем запрашивается удаленная база данных, если с
    /// помощью локальной базы данных не удается найти ставку НДС.</remarks>
    internal class VatFinder
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly LOT_BL _lotBl = new LOT_BL();

        private readonly DatabaseRestConfiguration _restConfiguration;
        private readonly PrinoToAPIClientSettings _settings;

        /// <summary>
        /// Caches root lots by the ID that was asked for, not by the root ID. Lots with no root
        /// found are never cached, so they are queried again each time.
        /// </summary>
        private readonly Dictionary<Guid, LOT> _rootLots = new Dictionary<Guid, LOT>();

        private readonly List<Task> _tasks = new List<Task>();

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        public VatFinder()
        {
            _restConfiguration = new DatabaseRestConfiguration(ConnectionStringProvider.Current);
            _restConfiguration.Load();

            _settings = new PrinoToAPIClientSettings()
            {
                UseProxy = _restConfiguration.UseProxy,
                ProxyHost = _restConfiguration.ProxyAddress,
                ProxyPort = _restConfiguration.ProxyPort,
                ProxyUser = _restConfiguration.ProxyUser,
                ProxyUserPassword = _restConfiguration.ProxyPassword,
                Host = _restConfiguration.BaseAddress,
                Login = _restConfiguration.User
            };
        }

        /// <summary>
        /// Возвращает корневой обобщенный лот с помощью идентификатора обобщенного лота
        /// </summary>
        /// <param name="idLotGlobal">Идентификатор обобщенного лота, для которого необходимо получить его корневой
        /// обобщенный лот</param>
        /// <param name="idRoot">Возвращаемый параметр - идентификатор корневого обобщенного лота</param>
        /// <returns>Объект корневого обобщенного лота, если он найден в базе данных, иначе null</returns>
        private LOT GetRootLot(Guid idLotGlobal, out Guid idRoot)
        {
            LOT res;
            // Double-checked lookup. The first read takes only the short lock on the cache, and the
            // second read, made under the lock on _lotBl, stops two tasks from loading the same lot
            // and adding the same key twice. The lock on _lotBl also serialises every database call
            // made through it.
            bool cached;
            lock (_rootLots)
                cached = _rootLots.TryGetValue(idLotGlobal, out res);
            if (!cached)
            {
                lock (_lotBl)
                {
                    if (!_rootLots.TryGetValue(idLotGlobal, out res))
                    {
                        idRoot = _lotBl.GetRootLotId(idLotGlobal);
                        res = _lotBl.Load(idRoot);
                        if (res != null)
                            lock (_rootLots)
                                _rootLots.Add(idLotGlobal, res);
                    }
                    else
                        idRoot = res.ID_LOT_GLOBAL;
                }
            }
            else
                idRoot = res.ID_LOT_GLOBAL;

            return res;
        }

        /// <summary>
        /// Ожидает завершения всех запущенных задач для поиска ставки НДС
        /// </summary>
        /// <param name="timeout">Интервал времени для ожидания завершения</param>
        /// <returns>Истина, если все задачи были завершены, иначе false</returns>
        public bool WaitAllTasks(TimeSpan timeout)
        {
            lock (_tasks)
            {
                // Waits only on the tasks that were started before this call. The list is cleared
                // only when all of them finish within the timeout, so a timed-out call can be
                // waited on again.
                var res = Task.WaitAll(_tasks.ToArray(), timeout);
                if (res)
                    _tasks.Clear();

                return res;
            }
        }

        /// <summary>
        /// Ожидает завершения всех запущенных задач для поиска ставки НДС
        /// </summary>
        /// <returns>Истина, если все задачи были завершены, иначе false</returns>
        public bool WaitAllTasks()
        { 
            // A timeout of -1 ms means wait without a time limit.
            return WaitAllTasks(TimeSpan.FromMilliseconds(-1));
        }

        /// <summary>
        /// Запускает задачу по поиску ставки НДС для лота
        /// </summary>
        /// <param name="idLotGlobal">Идентификатор обобщенного лота, для которого необходимо запустить поиск ставки
        /// НДС</param>
        public Task<int> FindVatAsync(Guid idLotGlobal)
        {
            var task = Task.Factory.StartNew(() =>
                {
                    _logger.Trace("Поиск НДС для лота '{0}'", idLotGlobal);

                    Guid idRoot;
                    var rootLot = GetRootLot(idLotGlobal, out idRoot);
                    // A local root lot counts as found only when its VAT_SUP is positive. A zero
                    // rate falls through to the web service, and so does a lot that was not found
                    // at all.
                    if (rootLot != null && rootLot.VAT_SUP > 0)
                    {
                        _logger.Trace("Для лота '{0}' локально найден НДС {1}%", idLotGlobal, rootLot.VAT_SUP);
                        return rootLot.VAT_SUP;
                    }

                    // The web query is made for the root lot ID rather than the lot that was asked
                    // for. If the root lot did not load, this is whatever ID GetRootLotId
                    // returned.
                    idLotGlobal = idRoot;

                    _logger.Trace("Запрос НДС через веб для корневого лота '{0}'", idLotGlobal);

                    // запрос вебапи
                    var client = new PrinoToAPIClient(_settings, _restConfiguration.Password);
                    var equivalentRootLot = client.GetRootLot(idLotGlobal);

                    // A lot the web service cannot find gives 0, the same result as a lot that has
                    // no rate.
                    var webVat = equivalentRootLot != null ? equivalentRootLot.VAT_SUP : 0;

                    if (equivalentRootLot == null)
                        _logger.Trace("Лот '{0}' не найден веб-сервисом", idLotGlobal);
                    else
                        _logger.Trace("Для лота '{0}' удаленно найден НДС {1}%", idLotGlobal, webVat);

                    return webVat;
                });

            lock (_tasks)
            {
                // Finished tasks are pruned on each start so the list stays small. Pruning and
                // adding happen under the same lock that WaitAllTasks takes.
                _tasks.RemoveAll(t => t.IsCompleted);
                _tasks.Add(task);
            }

            return task;
        }
    }
}
