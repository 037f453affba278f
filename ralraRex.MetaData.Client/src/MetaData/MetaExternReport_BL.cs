using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Внешние отчёты: сборки отчётов (*.dll) в папке отчётов (параметр ExternReportsFolder
    /// конфигурации, по умолчанию ExternReports в папке программы), их учёт в META_REPORT, свои
    /// макеты и настройки выгрузки в CSV рядом со сборками. Файл отчёта называется
    /// ИМЯ[_ВЕРСИЯ].dll (или .сert - подпись сборки).
    /// </summary>
    public class MetaExternReport_BL
    {
        public const string FolderKey = "ExternReportsFolder";
        private static readonly Regex FileName = new Regex(@"^(?<base>.+?)(?:[_.](?<version>\d+))?$");
        private static List<MetaExternReportSettings> cachedSettings;
        private readonly IDataService dataService;

        public MetaExternReport_BL()
            : this(new DataService_BL())
        {
        }

        public MetaExternReport_BL(string connectionString)
            : this(new DataService_BL(connectionString))
        {
        }

        public MetaExternReport_BL(IDataService dataService)
        {
            this.dataService = dataService;
        }

        public string ConnectionString
        {
            get { return dataService.ConnectionString; }
        }

        /// <summary>Папка сборок отчётов (создаётся при обращении).</summary>
        public string ExternReportsFolder
        {
            get
            {
                string folder = ConfigurationManager.AppSettings[FolderKey];
                if (string.IsNullOrEmpty(folder))
                    folder = "ExternReports";
                if (!Path.IsPathRooted(folder))
                    folder = Utils.AppDir(folder);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        #region Файлы отчётов

        /// <summary>Файл - сборка отчётов или её подпись.</summary>
        public bool IsReportFile(string fileName)
        {
            string ext = Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
            return ext == ".dll" || ext == ".cert" || ext == ".сert";
        }

        /// <summary>Имя отчёта без версии и расширения.</summary>
        public string ReportFileBase(string fileName)
        {
            return FileName.Match(Path.GetFileNameWithoutExtension(fileName)).Groups["base"].Value;
        }

        /// <summary>Версия из имени файла отчёта; без версии - 0.</summary>
        public long ReportFileVersion(string fileName)
        {
            Group version = FileName.Match(Path.GetFileNameWithoutExtension(fileName)).Groups["version"];
            long value;
            return version.Success && long.TryParse(version.Value, out value) ? value : 0;
        }

        /// <summary>Отчёты всех сборок папки folder; сборка, которую прочитать нельзя, - ошибкой.</summary>
        public IEnumerable<MetaExternReportFileLoadInfo> FindReports(string folder)
        {
            List<MetaExternReportFileLoadInfo> result = new List<MetaExternReportFileLoadInfo>();
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    foreach (Type type in ReportTypes(Assembly.LoadFrom(file)))
                        result.Add(new MetaExternReportFileLoadInfo(new MetaExternReportFile((IExternalReport)Activator.CreateInstance(type), file, type.FullName)));
                }
                catch (Exception ex)
                {
                    result.Add(new MetaExternReportFileLoadInfo(new InvalidOperationException(string.Format("Отчёт {0} не загружен: {1}", Path.GetFileName(file), ex.Message), ex)));
                }
            }
            return result;
        }

        private static IEnumerable<Type> ReportTypes(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && typeof(IExternalReport).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    yield return type;
            }
        }

        private string InstalledFile(MetaExternReportFile file)
        {
            return Path.Combine(ExternReportsFolder, Path.GetFileName(file.Source));
        }

        /// <summary>В папке отчётов нет этой сборки или она старее.</summary>
        public bool CanUpdateReport(MetaExternReportFile file)
        {
            string installed = InstalledFile(file);
            if (string.Equals(Path.GetFullPath(installed), Path.GetFullPath(file.Source), StringComparison.OrdinalIgnoreCase))
                return true;
            return !File.Exists(installed) || File.GetLastWriteTimeUtc(installed) < File.GetLastWriteTimeUtc(file.Source);
        }

        /// <summary>Ставит сборку отчёта в папку отчётов и заводит отчёт в META_REPORT.</summary>
        public void UpdateReport(MetaExternReportFile file)
        {
            string installed = InstalledFile(file);
            if (!string.Equals(Path.GetFullPath(installed), Path.GetFullPath(file.Source), StringComparison.OrdinalIgnoreCase))
                File.Copy(file.Source, installed, true);
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@TYPE_NAME", Type = EDbType.String, Value2 = file.TypeName });
            dataService.Execute(@"IF NOT EXISTS (SELECT 1 FROM META_REPORT WHERE TYPE_NAME = @TYPE_NAME)
    INSERT INTO META_REPORT (ID_META_REPORT_GLOBAL, TYPE_NAME) VALUES (NEWID(), @TYPE_NAME)", parameters);
            cachedSettings = null;
        }

        /// <summary>Настройки выгрузки отчёта в CSV (файл ТИП.csvs в папке отчётов).</summary>
        public void ImportCSVSettings(string typeName, string xml)
        {
            File.WriteAllText(Path.Combine(ExternReportsFolder, typeName + ".csvs"), xml);
        }

        #endregion

        #region Отчёты

        /// <summary>Отчёт с типом typeName из сборок папки отчётов; нет такого - исключение.</summary>
        public IExternalReport Load(string typeName)
        {
            Type type = FindType(typeName);
            if (type == null)
                throw new InvalidOperationException(string.Format("Отчёт {0} не найден в папке {1}", typeName, ExternReportsFolder));
            return (IExternalReport)Activator.CreateInstance(type);
        }

        private Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type loaded = assembly.GetType(typeName);
                if (loaded != null)
                    return loaded;
            }
            foreach (string file in Directory.GetFiles(ExternReportsFolder, "*.dll"))
            {
                try
                {
                    Type type = Assembly.LoadFrom(file).GetType(typeName);
                    if (type != null)
                        return type;
                }
                catch (BadImageFormatException)
                {
                    // Не сборка .NET.
                }
            }
            return null;
        }

        /// <summary>Отчёты, заведённые в базе; cached - ответ из памяти (без запроса).</summary>
        public List<MetaExternReportSettings> LoadSettings(out bool cached)
        {
            List<MetaExternReportSettings> settings = cachedSettings;
            cached = settings != null;
            if (settings != null)
                return new List<MetaExternReportSettings>(settings);
            settings = new List<MetaExternReportSettings>();
            DataSet ds = dataService.Execute("SELECT * FROM META_REPORT");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                MetaExternReportSettings item = new MetaExternReportSettings();
                item.IdMetaReport = row.GetInt("ID_META_REPORT");
                item.IdMetaReportGlobal = row.GetGuid("ID_META_REPORT_GLOBAL");
                item.TypeName = row.GetString("TYPE_NAME");
                item.FriendlyName = row.HasField("NAME") ? row.GetString("NAME") : item.TypeName;
                if (row.HasField("GROUP_NAME"))
                    item.Group = row.GetString("GROUP_NAME");
                settings.Add(item);
            }
            cachedSettings = settings;
            return new List<MetaExternReportSettings>(settings);
        }

        /// <summary>Отчёт, его сборка и идентификатор по идентификатору META_REPORT.</summary>
        public Tuple<IExternalReport, string, Guid> LoadWithAssemblyName(Guid idMetaReportGlobal)
        {
            bool cached;
            return LoadWithAssemblyName(LoadSettings(out cached).Find(s => s.IdMetaReportGlobal == idMetaReportGlobal));
        }

        public Tuple<IExternalReport, string, Guid> LoadWithAssemblyName(int idMetaReport)
        {
            bool cached;
            return LoadWithAssemblyName(LoadSettings(out cached).Find(s => s.IdMetaReport == idMetaReport));
        }

        private Tuple<IExternalReport, string, Guid> LoadWithAssemblyName(MetaExternReportSettings settings)
        {
            if (settings == null)
                return null;
            IExternalReport report = Load(settings.TypeName);
            return Tuple.Create(report, report.GetType().Assembly.GetName().Name, settings.IdMetaReportGlobal);
        }

        #endregion

        #region Макеты

        private string LayoutFile(string typeName)
        {
            string folder = Path.Combine(ExternReportsFolder, "Layouts");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, typeName + ".repx");
        }

        /// <summary>Свой макет отчёта; null, если его нет.</summary>
        public byte[] GetCustomLayout(string typeName)
        {
            string file = LayoutFile(typeName);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        /// <summary>Сохраняет свой макет отчёта; null - удаляет его.</summary>
        public void SaveCustomLayout(MemoryStream layout, string typeName)
        {
            string file = LayoutFile(typeName);
            if (layout == null)
            {
                if (File.Exists(file))
                    File.Delete(file);
                return;
            }
            File.WriteAllBytes(file, layout.ToArray());
        }

        #endregion
    }
}
