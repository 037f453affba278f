/*
 * Exports a stored external reference system to a URL. The settings class holds the chosen
 * system's id and name, a filter bitmask and the target URL, and writes them to and reads them
 * from XML nodes; CreateTask turns it into an ExtRefSystemExportTask. Execute reloads the system
 * from the database by id and collects its non-empty bind ids. It then runs the system's exporter
 * into a temporary session folder for each filter whose bit is set, and sends every produced file
 * through the client download manager. The folder is removed afterwards, and progress is raised
 * per filter.
 */
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Common;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Lifetime;
using System.Xml;

namespace ralraRex.UpdateServer.Tasks.ExtRefSystemExport
{
    /// <summary>
    /// Lightweight id and name pair for a reference system, marked serializable so it can be kept
    /// with the task settings.
    /// </summary>
    [Serializable]
    public class ExtRefSystemLight
    {
        private Guid _systemId;
        private string _systemName;

        public Guid SystemId
        {
            get { return _systemId; }
            set { _systemId = value; }
        }

        public string SystemName
        {
            // A null name is reported as an empty string, so ToString and the settings Description
            // never return null.
            get { return _systemName ?? string.Empty; }
            set { _systemName = value; }
        }

        public override string ToString()
        {
            return SystemName;
        }

        /// <summary>
        /// Builds a new instance on every call; its SystemId stays Guid.Empty, which LoadSystem
        /// answers with null without touching the database.
        /// </summary>
        public static ExtRefSystemLight Empty
        {
            get
            {
                return new ExtRefSystemLight { SystemName = "<Не выбрано>" };
            }
        }
    }


    [Serializable]
    public class ExtRefSystemExportTaskSettings : BaseTaskSettings, ITaskSettings
    {
        /// <summary>
        /// Справочная система
        /// </summary>
        private readonly ExtRefSystemLight _system = new ExtRefSystemLight();
        /// <summary>
        /// Bitmask over the exporter's Filters list: bit i set means the filter at index i is
        /// exported, so a value of 5 (binary 101) selects filters 0 and 2.
        /// </summary>
        private uint _selectedFilters;
        private string _url;

        /// <summary>
        /// Has no setter: ReadXml fills this same instance in place rather than replacing it.
        /// </summary>
        public ExtRefSystemLight System
        {
            get { return _system; }
        }

        public uint SelectedFilters
        {
            get { return _selectedFilters; }
            set { _selectedFilters = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        #region Реализация ITaskSettings

        public ITask CreateTask()
        {
            return new ExtRefSystemExportTask(Context, this);
        }

        public bool StopOnError
        {
            get { return false; }
        }

        public string DisplayName
        {
            get { return "Выгрузка во внешнюю справочную систему"; }
        }

        public ITaskSettingsEditor Editor
        {
            get { return new ExtRefSystemExportTaskSettingsEditor(); }
        }

        /// <summary>
        /// Reads the same four node names that WriteXml writes; SELECTED_FILTERS comes back through
        /// GetInt and a cast to uint.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            _system.SystemId = Utils.GetGuid(root, "SYSTEM_ID");
            _system.SystemName = Utils.GetString(root, "SYSTEM_NAME");
            _selectedFilters = (uint)Utils.GetInt(root, "SELECTED_FILTERS");
            _url = Utils.GetString(root, "URL");
        }

        public void WriteXml(XmlNode root)
        {
            Utils.AddNode(root, "SYSTEM_ID", _system.SystemId);
            Utils.AddNode(root, "SYSTEM_NAME", _system.SystemName);
            // Widened to long so every uint value is written as a non-negative number.
            Utils.AddNode(root, "SELECTED_FILTERS", (long)_selectedFilters);
            Utils.AddNode(root, "URL", _url);
        }

        /// <summary>
        /// Признак, необходимо ли сохранять настройки задачи в БД
        /// </summary>
        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        /// <summary>
        /// Описание задачи. Выводится в окне редактирования
        /// </summary>
        public string Description
        {
            get { return _system.SystemName; }
        }
        #endregion

        #region Загрузка из БД

        /// <summary>
        /// Метод для создания SqlLoadera для работы с БД
        /// </summary>
        /// <returns>ретурнит SqlLoader</returns>
        private SqlLoader<EXT_REF_SYSTEM> CreateLoader()
        {
            // Each call builds a new data service and loader from the update server connection
            // string; nothing is cached between ListSystems and LoadSystem.
            var dataService = new DataService_BL(Context.Environment.UpdateServerConfig.ConnectionString);
            return new SqlLoader<EXT_REF_SYSTEM>("EXT_REF_SYSTEM", dataService);
        }

        /// <summary>
        /// Получает список справочных систем из БД
        /// </summary>
        /// <returns>Ретурнит список справочных систем</returns>
        public IEnumerable<EXT_REF_SYSTEM> ListSystems()
        {
            return CreateLoader().GetList();
        }

        /// <summary>
        /// Загружает требуемую справочную систему из БД
        /// </summary>
        /// <param name="systemId">Принимает ид требуемой справочной системы</param>
        /// <returns>Ретурнит объект требуемой справочной системы</returns>
        public EXT_REF_SYSTEM LoadSystem(Guid systemId)
        {
            // Guid.Empty means no system was chosen, so null is returned without a query.
            if (systemId == Guid.Empty)
            {
                return null;
            }
            return CreateLoader().LoadById(systemId.ToString());
        }

        #endregion
    }


    /// <summary>
    /// Задача на экспорт справочной системы
    /// </summary>
    public class ExtRefSystemExportTask : ITask
    {
        private readonly IJobContext _context;

        /// <summary>
        /// Настройки задачи (справочная система)
        /// </summary>
        private readonly ExtRefSystemExportTaskSettings _settings;

        /// <summary>
        /// Remoting ClientSponsor: while an object is registered with it, that object's lease is
        /// renewed, so it stays alive for the length of a send.
        /// </summary>
        private readonly ClientSponsor _sponsor;

        public ExtRefSystemExportTask(IJobContext context, ExtRefSystemExportTaskSettings extRefSystemExportTaskSettings)
        {
            _context = context;
            _settings = extRefSystemExportTaskSettings;
            _sponsor = new ClientSponsor();
        }
         
        /// <summary>
        /// Nothing to release here; the temporary folder is removed inside Execute itself.
        /// </summary>
        public void Dispose()
        {
        }

        public void Execute()
        {
            //Подгружаем саму справочную систему - в скрипте хранятся значения на момент загрузки схемы, однако в будущем могут поменяться настройки
            var extRefSystem = _settings.LoadSystem(_settings.System.SystemId);
            // Only non-empty bind ids are kept, and the same list is handed to every filter's
            // export.
            var binds = new List<Guid>();
            foreach (ExportBindSetting bind in extRefSystem.Settings.ExportSettings.Binds)
            {
                if (bind.Id != Guid.Empty)
                {
                    binds.Add(bind.Id);
                }
            }

            // The existence check below creates the session folder if it is not already on disk.
            var tempFolder = DirUtils.CreateLocalSessionDir();
            try
            {
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                // Trace: with three filters and SelectedFilters = 6 (binary 110), i = 0 gives 1 &
                // 6 = 0 and is skipped, while i = 1 and i = 2 give non-zero results and are sent.
                for (var i = 0; i < extRefSystem.Settings.ExportSettings.Filters.Count; i++)
                {
                    if ((_settings.SelectedFilters & (1u << i)) != 0)
                    {
                        var filter = extRefSystem.Settings.ExportSettings.Filters[i];
                        Send(extRefSystem.Settings.ExportSettings.Exporter, filter, binds, tempFolder);
                    }
                }
            }
            finally
            {
                // Runs even when an export or send throws, so exported files do not stay on disk.
                DirUtils.RemoveDir(tempFolder);
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        private void OnProgress(TaskProgressEventArgs e)
        {
            // Checks for subscribers first, so raising progress with no handlers does nothing.
            if (Progress != null)
            {
                Progress(e);
            }
        }

        private void Send(IExporter exporter, IExportFilter filter, List<Guid> binds, string tempFolder)
        {
            var clientHost = _context.ClientCollection.DownloadManager;
            // Checked before the export runs, so a missing download manager stops this filter
            // before any files are produced.
            if (clientHost == null)
            {
                throw new Exception("Не найден менеждер загрузок");
            }
            OnProgress(new TaskProgressEventArgs("Экспорт [{0}]", filter.FilterDescription));

            var filePaths = exporter.Export(filter, binds, tempFolder);
            // An export with no files returns here, so no "completed" progress message is raised
            // for that filter.
            if (filePaths.Length == 0)
            {
                //Файлов выгрузки нет
                return;
            }

            foreach (var filePath in filePaths)
            {
                // A new protocol object is created for each file, and the header carries only the
                // file name, not the temporary folder path.
                ISendProto sendProto = new SendProtoBase(_settings.Url);
                var headerData = new SendDataHeader("FileName", Path.GetFileName(filePath));

                // Opened read-only with read sharing; the stream stays open until Send returns and
                // is disposed afterwards.
                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096))
                {
                    var data = _context.CreateSendData(new[] { headerData }, fileStream);
                    // Registering the send data with the sponsor keeps its lease alive for the
                    // duration of the Send call.
                    _sponsor.Register(data);
                    clientHost.Send(sendProto, data);
                    _sponsor.Unregister(data);
                }
            }

            OnProgress(new TaskProgressEventArgs("Экспорт завершен"));
        }
    }
}
