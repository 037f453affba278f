/*
 * Holds the connection, folder, file-naming and last-send settings of the daily discount report
 * task, kept in an XML file whose path is given to the constructor. The constructor reads that
 * file at once through LoadConfig and ReadXml. SaveConfig rebuilds the whole file from WriteXml,
 * so both methods must use the same element names for a save and reload to give back the same
 * values. CreateTask passes this same instance to the task, so the task sees every later property
 * change.
 */
using System;
using System.ComponentModel;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    /// <summary>
    /// Класс предназначен для хранения настроек задачи "Отправка ежедневного отчета по персонифицированной дисконтной программе"
    /// </summary>
    [Serializable]
    public class ExportDiscountIBMDailyReportTaskSettings : BaseTaskSettings, ITaskSettings
    {
        /// <summary>
        /// Путь к конфигурационному файлу со настройками задачи
        /// </summary>
        private readonly string configPath;

        /// <summary>
        /// Хост
        /// </summary>
        [DisplayName("Хост")]
        [Category("Параметры подключения")]
        [Description("Хост для подключения")]
        public string Host { get; set; }

        /// <summary>
        /// Порт
        /// </summary>
        [DisplayName("Порт")]
        [Category("Параметры подключения")]
        [Description("Порт для подключения")]
        public int Port { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [DisplayName("Имя пользователя")]
        [Category("Параметры подключения")]
        [Description("Имя пользователя для подключения")]
        public string Username { get; set; }

        /// <summary>
        /// Пароль
        /// </summary>
        [DisplayName("Пароль")]
        [Category("Параметры подключения")]
        [Description("Пароль для подключения")]
        public string Password { get; set; }

        /// <summary>
        /// DisplayName, Category and Description are System.ComponentModel attributes read by tools
        /// such as a property grid. Properties with the same Category text are grouped under one
        /// heading there.
        /// </summary>
        [DisplayName("Директория на сервере для сохранения")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Директория на сервере для сохранения")]
        public string ServerSaveDirectory { get; set; }

        [DisplayName("Временная директория для сохранения на локальной машине в формате .xml")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Временная директория для сохранения на локальной машине")]
        public string LocalTemporarySaveDirectory { get; set; }

        [DisplayName("Директория для сохранения на локальной машине в формате .xml")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Директория для сохранения на локальной машине")]
        public string LocalSaveDirectory { get; set; }

        /// <summary>
        /// Only the prefix is stored here. Going by the display text, the full name follows the
        /// XX_INN_YYYYMMDD.xml pattern, with the taxpayer number and the date filled in at send
        /// time.
        /// </summary>
        [DisplayName("Префикс названия файла (XX_INN_YYYYMMDD.xml)")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Префикс названия файла, где XX - префикс файла, INN - ИНН, YYYY - год, MM - месяц, DD - день")]
        public string FileNamePrefix { get; set; }

        [DisplayName("Префикс карты")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Префикс карты")]
        public string CardNumberPrefix { get; set; }

        /// <summary>
        /// Путь к файлу ключей на сервере
        /// </summary>
        [DisplayName("Путь к файлу ключей на сервере")]
        [Category("Параметры подключения")]
        [Description("Путь к файлу ключей на сервере")]
        public string PrivateKeyPath { get; set; }
        
        /// <summary>
        /// Only the date part survives a save, since WriteXml formats it as yyyy-MM-dd. If the
        /// config file cannot be loaded, it stays at DateTime.MinValue.
        /// </summary>
        [DisplayName("Дата последней успешной отправки")]
        [Category("Параметры подключения")]
        [Description("Дата последней успешной отправки.")]
        public DateTime LastSuccessfulSendingDate { get; set; }
        
        [DisplayName("Код сети для справочника аптечных организаций")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Код сети для справочника аптечных организаций.")]
        public string ChainCode { get; set; }
        
        /// <summary>
        /// Read and written together with the other settings. This file itself does nothing else
        /// with it.
        /// </summary>
        [DisplayName("Атрибут, где хранится ИНН понера данных")]
        [Category("Параметры сохранения файлов в директории")]
        [Description("Атрибут, где хранится ИНН понера данных")]
        public string AttributeName { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ExportDiscountIBMDailyReportTaskSettings(string configPath)
        {
            // configPath has to be set first, because LoadConfig reads it straight away.
            this.configPath = configPath;
            // Load failures are only logged, so construction never fails because of the file.
            // Without a readable file, strings stay null, Port stays 0 and the date stays
            // DateTime.MinValue.
            LoadConfig();
        }

        /// <summary>
        /// Создать задачу обновления на основе данных настроек
        /// </summary>
        public ITask CreateTask()
        {
            // Hands over this instance itself, not a copy, so the task and these settings share
            // state.
            return new ExportDiscountIBMDailyReportTask(this);
        }

        /// <summary>
        /// Название задачи для отображения в списке задач
        /// </summary>
        public string DisplayName
        {
            get
            {
                return "Отправка ежедневного отчета по дисконтной программе";
            }
        }
        
        /// <summary>
        /// No custom editor object is supplied for these settings.
        /// </summary>
        public ITaskSettingsEditor Editor
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Чтение из XML
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            // Each value is looked up by element name under root. Fields assigned before any
            // exception in these calls keep their new values, because LoadConfig only logs the
            // error.
            Host = Utils.GetString(root, "Host");
            Port = Utils.GetInt(root, "Port");
            Username = Utils.GetString(root, "Username");
            Password = Utils.GetString(root, "Password");
            ServerSaveDirectory = Utils.GetString(root, "ServerSaveDirectory");
            LocalTemporarySaveDirectory = Utils.GetString(root, "LocalTemporarySaveDirectory");
            LocalSaveDirectory = Utils.GetString(root, "LocalSaveDirectory");
            FileNamePrefix = Utils.GetString(root, "FileNamePrefix");
            CardNumberPrefix = Utils.GetString(root, "CardNumberPrefix");
            PrivateKeyPath = Utils.GetString(root, "PrivateKeyPath");
            // Has to read back the yyyy-MM-dd text that WriteXml stores.
            LastSuccessfulSendingDate = Utils.GetDate(root, "LastSuccessfulSendingDate");
            ChainCode = Utils.GetString(root, "ChainCode");
            AttributeName = Utils.GetString(root, "AttributeName");
        }

        /// <summary>
        /// Запись в XML
        /// </summary>
        public void WriteXml(XmlNode root)
        {
            // A null root is treated as nothing to write rather than as an error.
            if (root == null)
            {
                return;
            }

            Utils.AddNode(root, "Host", Host);
            // The cast to long decides which AddNode overload is bound for the int port.
            Utils.AddNode(root, "Port", (long)Port);
            Utils.AddNode(root, "Username", Username);
            Utils.AddNode(root, "Password", Password);
            Utils.AddNode(root, "ServerSaveDirectory", ServerSaveDirectory);
            Utils.AddNode(root, "LocalTemporarySaveDirectory", LocalTemporarySaveDirectory);
            Utils.AddNode(root, "LocalSaveDirectory", LocalSaveDirectory);
            Utils.AddNode(root, "FileNamePrefix", FileNamePrefix);
            Utils.AddNode(root, "CardNumberPrefix", CardNumberPrefix);
            Utils.AddNode(root, "PrivateKeyPath", PrivateKeyPath);
            // Stored as date-only text. For example, a value with a time of 18:30 comes back from
            // a reload at midnight of the same day.
            Utils.AddNode(root, "LastSuccessfulSendingDate", LastSuccessfulSendingDate.ToString("yyyy-MM-dd"));
            Utils.AddNode(root, "ChainCode", ChainCode);
            Utils.AddNode(root, "AttributeName", AttributeName);
        }
        
        /// <summary>
        /// Загружает конфиг из xml
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // XmlDocument.Load throws for a missing file or malformed XML; the catch below
                // handles both.
                doc.Load(configPath);
                // The top element is taken whatever its name; it is not checked against the XML
                // name that SaveConfig writes.
                XmlNode root = doc.DocumentElement;
                ReadXml(root);
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is not rethrown, so callers cannot
                // tell that the load failed.
                Logger.Error($"Ошибка! При попытке прочитать конфигурационный файл возникло исключение: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Сохраняет настройки в файл
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A fresh document is built each time, so the saved file holds only what WriteXml
                // adds under this root.
                XmlNode root = Utils.AddNode(doc, "XML");
                
                WriteXml(root);
                // Overwrites the file at configPath, the same path the constructor loaded from.
                doc.Save(configPath);
            }
            catch (Exception ex)
            {
                // A failed save is only logged; the caller gets no result or exception.
                Logger.Error($"Ошибка! При попытке сохранить конфигурационный файл возникло исключение: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Надо ли сохранять данные из TaskSettings после выполнения задачи 
        /// </summary>
        public bool TaskSettingsNeedSave
        {
            // Always false. Saving is left to explicit SaveConfig calls.
            get { return false; }
        }

        /// <summary>
        /// Описание
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            // Hidden from property grids by Browsable(false) and always empty.
            get { return string.Empty; }
        }
    }
}
