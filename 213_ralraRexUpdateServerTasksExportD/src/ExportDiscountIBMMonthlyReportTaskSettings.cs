/*
 * Holds the connection, directory, query and progress settings of the monthly report task and
 * keeps them in an XML file. The constructor reads the file at once through LoadConfig and
 * ReadXml. SaveConfig rebuilds the file from scratch through WriteXml, and the task calls it after
 * each month so that LastSuccessfulSendingDate survives between runs. CreateTask hands this same
 * instance to the task, which changes and saves it.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    [Serializable]
    public class ExportDiscountIBMMonthlyReportTaskSettings : BaseTaskSettings, ITaskSettings
    {
        /// <summary>
        /// Path used both for reading the settings at construction and for rewriting them in
        /// SaveConfig.
        /// </summary>
        private readonly string configPath;

        public ITask CreateTask()
        {
            return new ExportDiscountIBMMonthlyReportTask(this);
        }

        public ExportDiscountIBMMonthlyReportTaskSettings(string configPath)
        {
            this.configPath = configPath;
            // Load errors are only logged. A file that cannot be loaded leaves the properties at
            // their defaults: LastSuccessfulSendingDate stays DateTime.MinValue, so the task
            // starts from the previous month.
            LoadConfig();
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Директория на сервере для загрузки файла (через слэш)
        /// </summary>
        public string ServerSaveDirectory { get; set; }

        /// <summary>
        /// Директория для временного сохранения файла (системный разделитель)
        /// </summary>
        public string LocalTemporarySaveDirectory { get; set; }

        /// <summary>
        /// Директория для сохранения файла (системный разделитель)
        /// </summary>
        public string LocalSaveDirectory { get; set; }

        public string FileNamePrefix { get; set; }

        public string CardNumberPrefix { get; set; }

        public string PrivateKeyPath { get; set; }

        /// <summary>
        /// Month of the last uploaded report; DateTime.MinValue means nothing has been sent. Only
        /// its year and month are written back to the file.
        /// </summary>
        public DateTime LastSuccessfulSendingDate { get; set; }

        public string ChainCode { get; set; }

        public string AttributeName { get; set; }

        public Boolean IsOnlyTrueProgramflag { get; set; }

        #region ITaskSettings Members

        public string DisplayName
        {
            get { return "Отправка ежемесячного отчета по дисконтной программе"; }
        }

        public ITaskSettingsEditor Editor
        {
            get { return null; }
        }

        public void ReadXml(XmlNode root)
        {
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
            LastSuccessfulSendingDate = Utils.GetDate(root, "LastSuccessfulSendingDate");
            ChainCode = Utils.GetString(root, "ChainCode");
            AttributeName = Utils.GetString(root, "AttributeName");
            AttributeName = Utils.GetString(root, "AttributeName");
            IsOnlyTrueProgramflag = Utils.GetBool(root, "IsOnlyTrueProgramflag");
        }

        public void WriteXml(XmlNode root)
        {
            // A null root is ignored and nothing is written.
            if (root == null) return;

            Utils.AddNode(root, "Host", Host);
            Utils.AddNode(root, "Port", Port);
            Utils.AddNode(root, "Username", Username);
            Utils.AddNode(root, "Password", Password);
            Utils.AddNode(root, "ServerSaveDirectory", ServerSaveDirectory);
            Utils.AddNode(root, "LocalTemporarySaveDirectory", LocalTemporarySaveDirectory);
            Utils.AddNode(root, "LocalSaveDirectory", LocalSaveDirectory);
            Utils.AddNode(root, "FileNamePrefix", FileNamePrefix);
            Utils.AddNode(root, "CardNumberPrefix", CardNumberPrefix);
            Utils.AddNode(root, "PrivateKeyPath", PrivateKeyPath);
            // Written as yyyy-MM, so the day and time of the value are not kept in the file.
            Utils.AddNode(root, "LastSuccessfulSendingDate", LastSuccessfulSendingDate.ToString("yyyy-MM"));
            Utils.AddNode(root, "ChainCode", ChainCode);
            Utils.AddNode(root, "AttributeName", AttributeName);
            Utils.AddNode(root, "IsOnlyTrueProgramflag", IsOnlyTrueProgramflag);
        }

        private void LoadConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(configPath);
                XmlNode node = doc.DocumentElement;
                ReadXml(node);
            }
            catch (Exception ex)
            {
                Logger.Error(
                    string.Format(
                        "Ошибка! При попытке прочитать конфигурационный файл возникло исключение: {0}",
                        ex.Message));
            }
        }

        public void SaveConfig()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A fresh document with an XML root is built each time, so the saved file holds
                // only the elements WriteXml adds and replaces the previous file.
                XmlNode node = Utils.AddNode(doc, "XML");
                WriteXml(node);
                doc.Save(configPath);
            }
            catch (Exception ex)
            {
                // Save errors are only logged. The month just sent then stays unrecorded on disk
                // and is uploaded again on the next run.
                Logger.Error(
                    string.Format(
                        "Ошибка! При попытке сохранить конфигурационный файл возникло исключение: {0}",
                        ex.Message));
            }
        }

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        public string Description { get { return string.Empty; } }

        #endregion
    }
}
