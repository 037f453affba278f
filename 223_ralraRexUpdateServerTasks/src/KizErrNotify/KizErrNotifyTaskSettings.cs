using System;
using System.Xml;
using ralraRex.Kiz.ErrorNotify.BusinessObject;

namespace ralraRex.UpdateServer.Tasks.KizErrNotify
{
    /// <summary>
    /// Хранит настройки задания, выполняющего оповещение об ошибках в ИС МДЛП.
    /// </summary>
    [Serializable]
    public class KizErrNotifyTaskSettings : BaseTaskSettings, ITaskSettings
    {
        #region Fields
        private int _limit;
        #endregion

        #region Properties
        /// <summary>
        /// Задание создания оповещений об ошибках в ИС МДЛП
        /// </summary>
        public KIZ_ERR_NOTIFY KizErrNotify { get; set; }
        #endregion

        #region ITaskSettings Members
        /// <summary>
        /// Создать задачу на основе текущих параметров.
        /// </summary>
        /// <returns></returns>
        public ITask CreateTask()
        {
            return new KizErrNotifyTask(Context, this);
        }

        /// <summary>
        /// Прервать рассылку при ошибке.
        /// </summary>
        public bool StopOnError
        {
            // Always false, so a failed broadcast does not stop the rest of the job.
            get { return false; }
        }



        /// <summary>
        /// Отображаемое название задачи.
        /// </summary>
        public string DisplayName
        {
            get { return "Оповещение об ошибке в ИС МДЛП"; }
        }

        /// <summary>
        /// Stored and returned unchanged; nothing in this class reads it.
        /// </summary>
        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

        public ITaskSettingsEditor Editor
        {
            get
            {
                // A new editor control is created on every access, so callers get a fresh instance
                // each time rather than a shared one.
                return new KizErrNotifySettingsControl();
            }
        }

        public bool TaskSettingsNeedSave
        {
            // Always false; the settings are not flagged for saving after a run.
            get { return false; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        #endregion
        /// <summary>
        /// Метод считывает все настройки из xml, которые сконфигурированы для этой задачи
        /// </summary>
        /// <param name="root"></param>
        public void ReadXml(XmlNode root)
        {
            // Each read replaces the whole alert configuration with a new object built from the
            // given node, so nothing from earlier settings carries over.
            KizErrNotify = new KIZ_ERR_NOTIFY(root);
        }

        /// <summary>
        /// Метод записывает все настройки в xml-файл.
        /// </summary>
        /// <param name="root"></param>
        public void WriteXml(XmlNode root)
        {
            // Requires ReadXml to have run or KizErrNotify to be set; otherwise this throws a
            // NullReferenceException.
            KizErrNotify.ToXml(root);
        }

    }
}
