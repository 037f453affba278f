using ralraRex.UpdateServer.Common;
using System;
using System.Xml;

namespace ralraRex.UpdateServer.ChainStock
{
    /// <summary>
    /// Настройки для задачи заполнения остатков в сети аптек
    /// </summary>
    [Serializable]
    class ChainStockTaskSettings : BaseTaskSettings, ITaskSettings
    {
        #region Methods

        /// <summary>
        /// Создаёт новый экземпляр задачи
        /// </summary>
        public ITask CreateTask()
        {
            // Each call returns a separate task, which takes its connection string from
            // application settings rather than from this object.
            return new ChainStockTask();
        }

        #endregion

        #region ITaskSettings Members

        /// <summary>
        /// Возвращает описание задачи
        /// </summary>
        public string Description
        {
            get { return "Заполняет таблицу остатков товара в сети аптек"; }
        }

        /// <summary>
        /// Возвращает отображаемое имя задачи
        /// </summary>
        public string DisplayName
        {
            get { return "Остатки товара в сети аптек"; }
        }

        /// <summary>
        /// Возвращает редактор настроек задачи
        /// </summary>
        public ITaskSettingsEditor Editor
        {
            // No editor is offered because the task has nothing to configure.
            get { return null; }
        }

        /// <summary>
        /// Восстанавливает настройки из XML-документа
        /// </summary>
        public void ReadXml(XmlNode root)
        {
        }

        /// <summary>
        /// Возвращает нужно ли сохранять настройки
        /// </summary>
        public bool TaskSettingsNeedSave
        {
            get
            {
                // ReadXml and WriteXml keep no state, so there is never anything to persist.
                return false;
            }
        }

        /// <summary>
        /// Сохраняет настройки в XML-документ
        /// </summary>
        public void WriteXml(XmlNode root)
        {
        }

        #endregion
    }
}
