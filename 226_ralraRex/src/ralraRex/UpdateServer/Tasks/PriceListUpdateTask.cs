/*
 * Update-server task that refreshes selected price lists. Its settings hold the TABLE_PRICE_LIST
 * rows with their IS_SELECT flags and an UpdateAll switch, and read and write these as XML.
 * CreateTask builds the task, and Execute passes each chosen list to PriceListUpdater and raises
 * Progress after each one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.Client;

namespace ralraRex.UpdateServer.Tasks
{
    public class PriceListUpdateTask : ITask
    {
        readonly PriceListUpdateTaskSettings _settings;
        readonly PriceListUpdater _priceListUpdater;

        public PriceListUpdateTask(PriceListUpdateTaskSettings settings)
        {
            _settings = settings;
            _priceListUpdater = new PriceListUpdater();
        }

        public void Execute()
        {
            // A list qualifies if it is flagged or UpdateAll is set.
            var curPriceList = _settings.PriceList.FindAll(l => l.IS_SELECT || _settings.UpdateAll);
            if(curPriceList.Count == 0)
                return;

            foreach (var tablePriceList in curPriceList)
            {
                // Lists update one after another. An exception stops the remaining lists and their
                // progress events.
                _priceListUpdater.Update(tablePriceList);
                OnProgress(new TaskProgressEventArgs($"Обновление '{tablePriceList.NAME}' завершено"));
            }
        }

        public event Action<TaskProgressEventArgs> Progress;

        void OnProgress(TaskProgressEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot make it null.
            var handler = Progress;
            if (handler != null)
                handler(e);
        }

        public void Dispose()
        {
        }
    }

    [Serializable]
    public class PriceListUpdateTaskSettings : BaseTaskSettings, ITaskSettings
    {
        List<TABLE_PRICE_LIST> _priceList;
        bool _updateAll;

        public List<TABLE_PRICE_LIST> PriceList
        {
            get
            {
                // Loads on first access, which happens from Execute, ReadXml, WriteXml or setting
                // UpdateAll to true.
                if (_priceList == null)
                    _priceList = TABLE_PRICE_LIST.GetListUpdate();
                return _priceList;
            }
        }

        #region ITaskSettings Members

        public ITask CreateTask()
        {
            return new PriceListUpdateTask(this);
        }

        public string DisplayName
        {
            get { return "Обновление прайс-листов"; }
        }

        public ITaskSettingsEditor Editor
        {
            get { return new UpdatePriceListEditor(); }
        }

        public void ReadXml(XmlNode root)
        {
            // UpdateAll is read first so that its setter has flagged every list before the
            // per-list check.
            UpdateAll = Utils.GetBool(root, "UpdateAll");
            PriceList.ForEach(tablePriceList =>
                {
                    tablePriceList.IS_UNLOADED = true;
                    // Looks anywhere in the document for an element named like root with a
                    // PriceListGlobalId child equal to this list's id, for example
                    // //Settings[PriceListGlobalId="42"].
                    string xquery = $"//{root.Name}[PriceListGlobalId=\"{tablePriceList.ID_PRICE_LIST}\"]";
                    tablePriceList.IS_SELECT = root.SelectSingleNode(xquery) != null || UpdateAll;
                });
        }

        public void WriteXml(XmlNode root)
        {
            // With UpdateAll only the flag is saved. Per-list ids are omitted, because ReadXml
            // selects all lists again.
            if (UpdateAll)
                Utils.AddNode(root, "UpdateAll", UpdateAll);
            else
                PriceList.ForEach(tablePriceList =>
                    {
                        if (tablePriceList.IS_SELECT)
                            Utils.AddNode(root, "PriceListGlobalId", tablePriceList.ID_PRICE_LIST);
                    });
        }

        public bool UpdateAll
        {
            get { return _updateAll; }
            set
            {
                _updateAll = value;
                // Setting false leaves existing IS_SELECT flags as they are.
                if (_updateAll)
                    PriceList.ForEach(item => item.IS_SELECT = true);
            }
        }

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
