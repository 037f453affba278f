using System;
using System.Xml;
using ralraRex.ImportExport.SpravkaExport.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportExport.SpravkaExport.Client.Exporters
{
    /// <summary>
    /// Основа обработчиков экспорта справочников в справочную систему (EXT_REF_EXPORT.HANDLER).
    /// Перечисление даёт один параметр экспорта за проход - документ GetCurrentParams (корень XML),
    /// по которому ExportCurrent пишет файл; данные - процедуры ESFIExporter_BL. Каталог и имя файла
    /// выгрузки берутся из записи справочной системы: обработчик их не переопределяет. Настройки
    /// обработчика (Serialize) хранятся под ключом записи.
    /// </summary>
    public abstract class ESFIExporter : IExtRefExporter
    {
        protected ESFIExporter_BL bl = new ESFIExporter_BL();
        private int position = -1;

        public string DestinationFolder
        {
            get { return string.Empty; }
        }

        public string DestinationFileName
        {
            get { return string.Empty; }
        }

        public bool FileNameOverrides
        {
            get { return false; }
        }

        public bool FolderOverrides
        {
            get { return false; }
        }

        public event EventHandler FileNameOverrided;

        public event EventHandler FolderOverrided;

        /// <summary>
        /// Форма настроек справочных систем сохраняет через панель настройки каждый обработчик
        /// (ExtSpravkaExportSettingsForm.Control2Object); своих настроек у основы нет, и её панель
        /// пуста.
        /// </summary>
        public virtual IHandlerSettingsControl HandlerSettingsControl
        {
            get { return settingsControl ?? (settingsControl = new NoSettingsControl()); }
        }

        private IHandlerSettingsControl settingsControl;

        /// <summary>
        /// Панель обработчика без настроек: сохранять нечего, сохранение всегда удаётся.
        /// </summary>
        private sealed class NoSettingsControl : System.Windows.Forms.UserControl, IHandlerSettingsControl
        {
            public void Init(IExtRefExporter handler)
            {
            }

            public bool Save()
            {
                return true;
            }
        }

        /// <summary>
        /// Выбор перед экспортом не нужен.
        /// </summary>
        public virtual IHandlerSelectionControl HandlerSelectionControl
        {
            get { return null; }
        }

        /// <summary>
        /// Настройки обработчика под root; у основы их нет.
        /// </summary>
        public virtual void Serialize(XmlNode root)
        {
        }

        public virtual void Deserialize(XmlNode root)
        {
        }

        public void DeferredSettingsSave(Guid IdExtRefGlobal)
        {
            XmlDocument doc = new XmlDocument();
            Serialize(doc.AddNode("XML"));
            bl.SaveHandlerSettings(IdExtRefGlobal, doc);
        }

        public void DeferredSettingsLoad(Guid IdExtRefGlobal)
        {
            XmlDocument doc = bl.LoadHandlerSettings(IdExtRefGlobal);
            if (doc != null && doc.DocumentElement != null)
                Deserialize(doc.DocumentElement);
        }

        /// <summary>
        /// Пишет выгрузку по параметрам doc во временный файл tempFilePath.
        /// </summary>
        public abstract bool ExportCurrent(XmlDocument doc, out string err, out string tempFilePath);

        public virtual XmlDocument GetCurrentParams(out XmlNode root)
        {
            XmlDocument doc = new XmlDocument();
            root = doc.AddNode("XML");
            return doc;
        }

        public abstract object Clone();

        /// <summary>
        /// Переносит настройки обработчика в target.
        /// </summary>
        protected void CopyTo(ESFIExporter target)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            Serialize(root);
            target.Deserialize(root);
        }

        #region IEnumerator: параметры экспорта
        public object Current
        {
            get
            {
                if (position != 0)
                    throw new InvalidOperationException();
                XmlNode root;
                return GetCurrentParams(out root);
            }
        }

        public bool MoveNext()
        {
            position++;
            return position == 0;
        }

        public void Reset()
        {
            position = -1;
        }
        #endregion
    }
}
