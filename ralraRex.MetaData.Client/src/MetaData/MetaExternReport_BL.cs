/*
 * Stores external report assemblies in META_REPORT and creates report instances from them. The
 * file methods scan a folder of .dll files, compare each report's assembly with the stored bytes,
 * and write new bytes and symbols. Load first looks for the report type among loaded assemblies,
 * then loads it from the stored bytes. LoadSettings keeps the META_REPORT list in a static cache
 * shared by all instances, and UpdateReport clears it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Внешние отчёты в базе: сборка отчёта и её отладочные данные - колонки assembly и debug_info
    /// таблицы META_REPORT (строка на тип отчёта, TYPE_NAME), свой макет - её колонка CUSTOM_LAYOUT,
    /// настройки выгрузки в CSV - BASE_SETTINGS таблицы META_REPORT_SETTINGS_CSV_EXPORT. Сервер
    /// обновлений заводит отчёты из файлов ИМЯ[_ВЕРСИЯ].dll (или .сert - подпись сборки); папка
    /// отчётов (параметр ExternReportsFolder конфигурации, по умолчанию ExternReports в папке
    /// программы) передаётся отчётам для их шаблонов.
    /// </summary>
    public class MetaExternReport_BL
    {
        public const string FolderKey = "ExternReportsFolder";
        /// <summary>
        /// Splits a file name into a base and a trailing version after _ or a dot. "Orders_12"
        /// gives Orders and 12; "Rep_1_2" gives Rep_1 and 2; "Orders" gives Orders and no version.
        /// </summary>
        private static readonly Regex FileName = new Regex(@"^(?<base>.+?)(?:[_.](?<version>\d+))?$");
        /// <summary>
        /// Static, so all instances and connections share it; null means the list is not loaded
        /// yet.
        /// </summary>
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

        /// <summary>Папка отчётов: их шаблоны (создаётся при обращении).</summary>
        public string ExternReportsFolder
        {
            get
            {
                // A relative value, including the default, goes through Utils.AppDir. The folder
                // is created on every read; that does nothing if it already exists.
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
            // Accepts .dll and two spellings of .cert, ignoring case.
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
            // No digits after a separator, or a number too large for long, gives 0.
            return version.Success && long.TryParse(version.Value, out value) ? value : 0;
        }

        /// <summary>Отчёты всех сборок папки folder; сборка, которую прочитать нельзя, - ошибкой.</summary>
        public IEnumerable<MetaExternReportFileLoadInfo> FindReports(string folder)
        {
            List<MetaExternReportFileLoadInfo> result = new List<MetaExternReportFileLoadInfo>();
            // Only .dll files are scanned, and each one is loaded into the process with
            // Assembly.LoadFrom.
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    foreach (Type type in ReportTypes(Assembly.LoadFrom(file)))
                        result.Add(new MetaExternReportFileLoadInfo(new MetaExternReportFile((IExternalReport)Activator.CreateInstance(type), file, type.FullName)));
                }
                catch (Exception ex)
                {
                    // Any failure in a file adds one error entry for that file, including a report
                    // constructor that throws. Reports from the same file added before the failure
                    // stay in the result.
                    result.Add(new MetaExternReportFileLoadInfo(new InvalidOperationException(string.Format("Отчёт {0} не загружен: {1}", Path.GetFileName(file), ex.Message), ex)));
                }
            }
            return result;
        }

        private static IEnumerable<Type> ReportTypes(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                // Only concrete classes that implement IExternalReport and have a public
                // parameterless constructor, because Activator creates them without arguments.
                if (type.IsClass && !type.IsAbstract && typeof(IExternalReport).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    yield return type;
            }
        }

        /// <summary>Сборки отчёта typeName в META_REPORT нет или она иная, чем в файле.</summary>
        public bool CanUpdateReport(MetaExternReportFile file)
        {
            byte[] stored = ReadColumn("assembly", file.TypeName);
            // True when there is no row, the column is NULL, or the stored bytes differ from the
            // whole file.
            return stored == null || !stored.SequenceEqual(File.ReadAllBytes(file.Source));
        }

        /// <summary>
        /// Записывает сборку отчёта (и её .pdb, если он рядом) в META_REPORT, заводя отчёт при
        /// необходимости.
        /// </summary>
        public void UpdateReport(MetaExternReportFile file)
        {
            // Symbols come from a .pdb with the same name next to the assembly; without one,
            // debug_info is set to NULL.
            string pdb = Path.ChangeExtension(file.Source, ".pdb");
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@TYPE_NAME", Type = EDbType.String, Value2 = file.TypeName });
            parameters.Add(new MetaParameter { Name = "@ASSEMBLY", Type = EDbType.Object, Value2 = File.ReadAllBytes(file.Source) });
            parameters.Add(new MetaParameter { Name = "@DEBUG_INFO", Type = EDbType.Object, Value2 = File.Exists(pdb) ? File.ReadAllBytes(pdb) : null });
            // Creates the row with a new global id if the type is new, then overwrites assembly
            // and debug_info in both cases.
            dataService.Execute(@"IF NOT EXISTS (SELECT 1 FROM META_REPORT WHERE TYPE_NAME = @TYPE_NAME)
    INSERT INTO META_REPORT (ID_META_REPORT_GLOBAL, TYPE_NAME) VALUES (NEWID(), @TYPE_NAME);
UPDATE META_REPORT SET [assembly] = @ASSEMBLY, debug_info = CONVERT(VARBINARY(MAX), @DEBUG_INFO) WHERE TYPE_NAME = @TYPE_NAME", parameters);
            // A row may have been added, so the next LoadSettings call queries the database again.
            cachedSettings = null;
        }

        /// <summary>Настройки выгрузки отчёта в CSV (BASE_SETTINGS его строки META_REPORT_SETTINGS_CSV_EXPORT).</summary>
        public void ImportCSVSettings(string typeName, string xml)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@TYPE_NAME", Type = EDbType.String, Value2 = typeName });
            parameters.Add(new MetaParameter { Name = "@XML", Type = EDbType.String, Value2 = xml });
            // Finds the report's global id by type name, then updates its CSV settings row, or
            // inserts one if none exists.
            dataService.Execute(@"DECLARE @ID UNIQUEIDENTIFIER = (SELECT ID_META_REPORT_GLOBAL FROM META_REPORT WHERE TYPE_NAME = @TYPE_NAME);
IF EXISTS (SELECT 1 FROM META_REPORT_SETTINGS_CSV_EXPORT WHERE ID_META_REPORT_GLOBAL = @ID)
    UPDATE META_REPORT_SETTINGS_CSV_EXPORT SET BASE_SETTINGS = @XML WHERE ID_META_REPORT_GLOBAL = @ID
ELSE
    INSERT INTO META_REPORT_SETTINGS_CSV_EXPORT (ID_META_REPORT_GLOBAL, BASE_SETTINGS) VALUES (@ID, @XML)", parameters);
        }

        /// <summary>Колонка column строки META_REPORT отчёта typeName; нет строки или значения - null.</summary>
        private byte[] ReadColumn(string column, string typeName)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@TYPE_NAME", Type = EDbType.String, Value2 = typeName });
            // The column name goes into the query text inside brackets; every caller in this class
            // passes a fixed name.
            DataSet ds = dataService.Execute("SELECT [" + column + "] FROM META_REPORT WHERE TYPE_NAME = @TYPE_NAME", parameters);
            // DBNull or any non-binary value becomes null through the as cast.
            return ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0][0] as byte[];
        }

        #endregion

        #region Отчёты

        /// <summary>
        /// Отчёт с типом typeName: из уже загруженных сборок, иначе из сборки его строки META_REPORT;
        /// нет такого - исключение.
        /// </summary>
        public IExternalReport Load(string typeName)
        {
            Type type = FindType(typeName);
            if (type == null)
                throw new InvalidOperationException(string.Format("Отчёт {0} не найден в базе (META_REPORT)", typeName));
            // Creates a new instance on every call.
            return (IExternalReport)Activator.CreateInstance(type);
        }

        private Type FindType(string typeName)
        {
            // Assemblies already in the process are searched first, so a type loaded once, from a
            // file or from the database, is reused without reading its bytes again.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type loaded = assembly.GetType(typeName);
                if (loaded != null)
                    return loaded;
            }
            byte[] image = ReadColumn("assembly", typeName);
            if (image == null || image.Length == 0)
                return null;
            byte[] symbols = ReadColumn("debug_info", typeName);
            // Empty symbol data is passed as null, so the image loads without debug information.
            return Assembly.Load(image, symbols != null && symbols.Length > 0 ? symbols : null).GetType(typeName);
        }

        /// <summary>Отчёты, заведённые в базе; cached - ответ из памяти (без запроса).</summary>
        public List<MetaExternReportSettings> LoadSettings(out bool cached)
        {
            List<MetaExternReportSettings> settings = cachedSettings;
            cached = settings != null;
            // Returns a copy of the list, so callers can change it without touching the cache; the
            // items themselves are shared.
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
                // Without a NAME column, the type name is used as the friendly name; Group is set
                // only when GROUP_NAME exists.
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
            // No matching META_REPORT row gives null; if the row exists but its type cannot be
            // found, Load throws.
            if (settings == null)
                return null;
            IExternalReport report = Load(settings.TypeName);
            // The second item is the assembly's simple name, not a file path.
            return Tuple.Create(report, report.GetType().Assembly.GetName().Name, settings.IdMetaReportGlobal);
        }

        #endregion

        #region Макеты

        /// <summary>Свой макет отчёта (CUSTOM_LAYOUT его строки META_REPORT); null, если его нет.</summary>
        public byte[] GetCustomLayout(string typeName)
        {
            return ReadColumn("CUSTOM_LAYOUT", typeName);
        }

        /// <summary>Сохраняет свой макет отчёта; null - удаляет его.</summary>
        public void SaveCustomLayout(MemoryStream layout, string typeName)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@TYPE_NAME", Type = EDbType.String, Value2 = typeName });
            // ToArray copies the whole stream regardless of its position; a null layout stores
            // NULL.
            parameters.Add(new MetaParameter { Name = "@LAYOUT", Type = EDbType.Object, Value2 = layout == null ? null : layout.ToArray() });
            // Only updates an existing row; for a type name with no row, nothing changes.
            dataService.Execute("UPDATE META_REPORT SET CUSTOM_LAYOUT = CONVERT(VARBINARY(MAX), @LAYOUT) WHERE TYPE_NAME = @TYPE_NAME", parameters);
        }

        #endregion
    }
}
