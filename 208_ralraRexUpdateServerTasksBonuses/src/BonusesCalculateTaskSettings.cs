/*
 * Stores the settings of the bonus recalculation task, loads and saves them as XML, and creates
 * the task that runs them. CreateTask hands this same instance to the task, so the task reads
 * ChequeItemProfitRestore as it stands at run time.
 */
using System;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects.Bonuses;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.BonusesCalculate
{
    [Serializable]
    public class BonusesCalculateTaskSettings : BaseTaskSettings, ITaskSettings
    {
        /// <summary>
        /// ReadXml replaces this field. It must be set before WriteXml is called or a task runs,
        /// because both read it directly.
        /// </summary>
        public CHEQUE_ITEM_PROFIT_RESTORE ChequeItemProfitRestore;
        private int _limit;

        #region ITaskSettings Members

        public ITask CreateTask()
        {
            return new BonusesCalculateTask(Context, this);
        }

        public bool StopOnError
        {
            get { return false; }
        }

        public string DisplayName
        {
            get { return "Пересчет бонусов по ММ"; }
        }

        public int Limit
        {
            get { return _limit; }
            set { _limit = value; }
        }

        public ITaskSettingsEditor Editor
        {
            // Each read builds a new editor control.
            get { return new BonusesCalculateSettingsControl(); }
        }

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public void ReadXml(XmlNode root)
        {
            ChequeItemProfitRestore = new CHEQUE_ITEM_PROFIT_RESTORE(root);
        }

        public void WriteXml(XmlNode root)
        {
            ChequeItemProfitRestore.ToXml(root);
        }

        #endregion
    }
}
