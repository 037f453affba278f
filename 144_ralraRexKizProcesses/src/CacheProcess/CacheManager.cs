/*
 * Keeps request, ticket and queued-document payloads as one file per Guid, in folders next to the
 * executing assembly. CacheManager serializes objects to JSON. Each read, write, archive or
 * removal for an id takes a per-id lock object from a shared, reference-counted table, so work on
 * one id is serialized while different ids proceed in parallel. The subclasses are singletons that
 * fix the folder through GetPath. QueueSendDocumentManager also has an archive folder, lists
 * queued ids and stores a .kizd file with the document's sender and receiver identifiers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using Newtonsoft.Json;

namespace ralraRex.Kiz.Processes.CacheProcess
{
    /// <summary>
    /// Кеширование запросов в МДЛП
    /// </summary>
    public abstract class CacheManager
    {
        /// <summary>
        /// Per-id lock objects. Both tables are static, so all subclasses share them, and they are
        /// changed only inside lock(lockerList).
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, object> lockerList = new ConcurrentDictionary<Guid, object>();
        /// <summary>
        /// Number of operations currently holding each id's lock object.
        /// </summary>
        private static readonly Dictionary<Guid, int> lockerUsers = new Dictionary<Guid, int>();
        protected abstract string GetPath(Guid requestId);

        /// <summary>
        /// RequestCacheManager and TicketCacheManager keep this version, so ArchiveRequest on them
        /// throws NotSupportedException before any lock is taken.
        /// </summary>
        protected virtual string GetArchivePath(Guid requestId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Получить запрос
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public T GetRequest<T>(Guid requestId) where T : class, new()
        {
            // A missing or empty file yields a freshly constructed T.
            T obj = new T();

            var doc = GetRequest(requestId);

            if (!string.IsNullOrEmpty(doc))
            {
                obj = Deserialize<T>(doc);
            }

            return obj;
        }

        public string GetRequest(Guid requestId)
        {
            var path = GetPath(requestId);

            // The missing-file case returns an empty string without touching the lock table.
            if (!File.Exists(path))
            {
                return String.Empty;
            }

            var locker = GetLocker(requestId);

            try
            {
                lock (locker)
                {
                    return File.ReadAllText(path);
                }
            }
            finally
            {
                ReleaseLocker(requestId);
            }
        }

        private string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private T Deserialize<T>(string str)
        {
            return JsonConvert.DeserializeObject<T>(str);
        }

        /// <summary>
        /// Hands the same object to every caller for an id while at least one still holds it. For
        /// example, two concurrent readers of one id raise its count to 2; the first ReleaseLocker
        /// lowers it to 1 and the second removes both entries.
        /// </summary>
        private object GetLocker(Guid id)
        {
            object locker = null;

            lock (lockerList)
            {
                if (!lockerList.TryGetValue(id, out locker))
                {
                    locker = new object();
                    lockerList.TryAdd(id, locker);
                }

                int users;
                // For a new id, TryGetValue leaves users at 0, so the first caller stores 1.
                lockerUsers.TryGetValue(id, out users);
                lockerUsers[id] = users + 1;

                return locker;
            }
        }

        /// <summary>
        /// Removes the lock object once no operation on the id still uses it, so a later call on the
        /// same id gets a new object.
        /// </summary>
        private void ReleaseLocker(Guid id)
        {
            object locker;
            lock (lockerList)
            {
                int users;
                // An id with no entry also falls through to the removals, which then find nothing.
                if (lockerUsers.TryGetValue(id, out users) && users > 1)
                {
                    lockerUsers[id] = users - 1;
                    return;
                }

                lockerUsers.Remove(id);
                lockerList.TryRemove(id, out locker);
            }
        }

        /// <summary>
        /// Архивировать запрос
        /// </summary>
        /// <param name="requestId"></param>
        public void ArchiveRequest(Guid requestId)
        {
            var path = GetPath(requestId);
            var archivePath = GetArchivePath(requestId);

            var locker = GetLocker(requestId);
            lock (locker)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        if (File.Exists(archivePath))
                        {
                            // An earlier archive of the same id is renamed with the current tick
                            // count appended, for example Errors\<id> becomes Errors\<id>_<ticks>.
                            // Otherwise File.Move would find its target already present.
                            File.Move(archivePath, string.Format("{0}_{1}", archivePath, DateTime.Now.Ticks));
                        }

                        File.Move(path, archivePath);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only traced, so the caller gets no exception and the file may
                    // remain in the queue folder.
                    GTINUtils.Trace(Kz.Log, "CacheManager {0} {1}", requestId, ex.Message);
                }
            }

            ReleaseLocker(requestId);
        }

        /// <summary>
        /// Удалить запрос
        /// </summary>
        /// <param name="requestId"></param>
        public void RemoveRequest(Guid requestId)
        {
            var path = GetPath(requestId);

            var locker = GetLocker(requestId);
            lock (locker)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception ex)
                {
                    // As in ArchiveRequest, errors are traced and not rethrown.
                    GTINUtils.Trace(Kz.Log, "CacheManager {0} {1}", requestId, ex.Message);
                }
            }

            ReleaseLocker(requestId);
        }

        public void AddRequest(object obj, Guid requestId)
        {
            string doc = Serialize(obj);
            AddRequest(doc, requestId);
        }

        public void AddRequest(string doc, Guid requestId)
        {
            var locker = GetLocker(requestId);

            try
            {
                lock (locker)
                {
                    // Overwrites any existing file for the id.
                    File.WriteAllText(GetPath(requestId), doc);
                }
            }
            finally
            {
                ReleaseLocker(requestId);
            }
        }
    }

    public class RequestCacheManager : CacheManager
    {
        /// <summary>
        /// Created during type initialization; the constructor creates the RequestCache folder when
        /// it is missing.
        /// </summary>
        private static RequestCacheManager instance = new RequestCacheManager();

        private string CacheRootFoler { get; set; }

        protected RequestCacheManager()
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            CacheRootFoler = Path.Combine(directory, "RequestCache");

            if (!Directory.Exists(CacheRootFoler))
            {
                Directory.CreateDirectory(CacheRootFoler);
            }
        }

        protected override string GetPath(Guid requestId)
        {
            return Path.Combine(CacheRootFoler, requestId.ToString());
        }

        public static RequestCacheManager Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Кеширование кодов тикетов в обработке ЦНИ
    /// </summary>
    public class TicketCacheManager : CacheManager
    {
        private static TicketCacheManager instance = new TicketCacheManager();

        private string CacheRootFoler { get; set; }

        protected TicketCacheManager()
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            CacheRootFoler = Path.Combine(directory, "TicketCache");

            if (!Directory.Exists(CacheRootFoler))
            {
                Directory.CreateDirectory(CacheRootFoler);
            }
        }

        protected override string GetPath(Guid requestId)
        {
            return Path.Combine(CacheRootFoler, requestId.ToString());
        }

        public static TicketCacheManager Instance
        {
            get { return instance; }
        }
    }

    /// <summary>
    /// Кеширование документов которые отправляются в МДЛП
    /// </summary>
    public class QueueSendDocumentManager : CacheManager
    {
        private static QueueSendDocumentManager instance = new QueueSendDocumentManager();

        private string CacheRootFoler { get; set; }
        private string ArchiveRootFolder { get; set; }

        protected QueueSendDocumentManager()
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            CacheRootFoler = Path.Combine(directory, "QueueSendDocuments");

            if (!Directory.Exists(CacheRootFoler))
            {
                Directory.CreateDirectory(CacheRootFoler);
            }

            // Failed documents are archived in an Errors subfolder. GetList enumerates only the
            // top folder, so they are not listed again.
            ArchiveRootFolder = Path.Combine(CacheRootFoler, "Errors");

            if (!Directory.Exists(ArchiveRootFolder))
            {
                Directory.CreateDirectory(ArchiveRootFolder);
            }

        }

        public static QueueSendDocumentManager Instance
        {
            get { return instance; }
        }

        protected override string GetPath(Guid requestId)
        {
            return Path.Combine(CacheRootFoler, requestId.ToString());
        }

        protected override string GetArchivePath(Guid requestId)
        {
            return Path.Combine(ArchiveRootFolder, requestId.ToString());
        }

        /// <summary>
        /// This is an iterator, so nothing runs until enumeration begins, and the closing stopwatch
        /// stop and trace run only if the caller reads to the end. Each file name is parsed as a
        /// Guid after its extension is stripped, and names that fail to parse are skipped.
        /// </summary>
        public IEnumerable<Guid> GetList()
        {
            GTINUtils.Trace(Kz.Log, "Загрузка кеша документов для отправки в МДЛП началась");

            Stopwatch sw = Stopwatch.StartNew();
            foreach (var fileName in Directory.EnumerateFiles(CacheRootFoler))
            {
                var name = Path.GetFileNameWithoutExtension(fileName);
                Guid id;

                if (Guid.TryParse(name, out id))
                {
                    yield return id;
                }
            }
            sw.Stop();

            // The logged count comes from Kz.Cache.Document.Count, not from the number of ids
            // yielded here.
            GTINUtils.Trace(Kz.Log, "Загрузка кеша документов для отправки в МДЛП завершена {0} мс. Загружено документов: {1}", sw.ElapsedMilliseconds, Kz.Cache.Document.Count);
        }

        /// <summary>
        /// Writes the JSON payload under the per-id lock, then writes the .kizd file, holding the
        /// XML form of KizDocumentLogger, outside that lock.
        /// </summary>
        public void AddRequest(object obj, Guid requestId, KizDocument kizDocument)
        {
            AddRequest(obj, requestId);

            //сохраняем так же инфу о вайдимости докуемнта для алертов
            var path = GetPathKizDocument(requestId);
            var document = new KizDocumentLogger(kizDocument);
            byte[] doc = Kz.Xml<ClearXml>.AsBytes(document);
            File.WriteAllBytes(path, doc);

        }

        /// <summary>
        /// Removes the request with its ".kizd" twin, which GetList would otherwise take for a
        /// queued document after a restart.
        /// </summary>
        public new void RemoveRequest(Guid requestId)
        {
            base.RemoveRequest(requestId);
            // The method hides the base method rather than overriding it, so the .kizd file is
            // deleted only when the call is made through a QueueSendDocumentManager reference.
            // File.Delete does nothing when that file is absent.
            File.Delete(GetPathKizDocument(requestId));
        }

        /// <summary>
        /// A missing .kizd file yields an empty logger whose identifiers are all null.
        /// </summary>
        public KizDocumentLogger GetKizDocument(Guid requestId)
        {
            var path = GetPathKizDocument(requestId);
            if (!File.Exists(path))
            {
                return new KizDocumentLogger();
            }
            byte[] bytes = File.ReadAllBytes(path);

            return Kz.Xml<ClearXml>.As<KizDocumentLogger>(bytes);
        }

        /// <summary>
        /// The queue path has no extension, so the first TrimEnd receives an empty char array and
        /// trims only whitespace, and the dot trim changes nothing. The result is
        /// &lt;folder&gt;\&lt;id&gt;.kizd.
        /// </summary>
        private string GetPathKizDocument(Guid requestId) => GetPath(requestId)?.TrimEnd(Path.GetExtension(GetPath(requestId) ?? string.Empty).ToCharArray()).TrimEnd(new[] { '.' }) + ".kizd";
    }

    /// <summary>
    /// Holds a queued document's identifiers next to its payload. The parameterless constructor
    /// gives the empty object that GetKizDocument returns when no file exists.
    /// </summary>
    public class KizDocumentLogger
    {
        public KizDocumentLogger()
        {
        }

        public KizDocumentLogger(KizDocument kizDocument)
        {
            this.SubjectId = kizDocument.SubjectId;
            this.ReceiverId = kizDocument.ReceiverId;
            this.ShipperId = kizDocument.ShipperId;
            this.IpSender = kizDocument.IpSender;
        }

        public string SubjectId { get; set; }
        public string ReceiverId { get; set; }
        public string ShipperId { get; set; }
        public string IpSender { get; set; }
    }
}
