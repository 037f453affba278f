/*
 * Settings for two update-checking tasks. QueryUpdateTaskSettings keeps a remote URL, saved to and
 * loaded from a RemoteUrl XML node, and creates a QueryUpdateTask. AutoUpdateTaskSettings adds
 * three host-supplied callbacks. When it creates a task, it loads the update plan contractor and
 * picks an AutoUpdateTask or a QueryUpdateTask from that result and the manual-run flag.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

using WrClientLib;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.UpdatePlan;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class QueryUpdateTaskSettings : BaseTaskSettings, ITaskSettings
    {
        private string _remoteUrl;

        public QueryUpdateTaskSettings()
        {
            _remoteUrl = string.Empty;
        }

        /// <summary>
        /// Virtual so the derived settings can return a different task; Context comes from
        /// BaseTaskSettings.
        /// </summary>
        public virtual ITask CreateTask()
        {
            return new QueryUpdateTask(Context, this);
        }

        public string DisplayName
        {
            get { return "Поиск обновлений"; }
        }

        /// <summary>
        /// Reading this property always throws, so no editor is offered for these settings.
        /// </summary>
        public ITaskSettingsEditor Editor
        {
            get { throw new Exception("Не доступно"); }
        }

        /// <summary>
        /// Reads the same node name that WriteXml writes, so saved settings load back into
        /// RemoteUrl.
        /// </summary>
        public void ReadXml(XmlNode root)
        {
            _remoteUrl = Utils.GetString(root, "RemoteUrl");
        }

        public void WriteXml(XmlNode root)
        {
            Utils.AddNode(root, "RemoteUrl", _remoteUrl);
        }

        public string Mask
        {
            get { return "*.rar"; }
        }
        
        public string RemoteUrl
        {
            get { return _remoteUrl; }
            set { _remoteUrl = value; }
        }

        public bool TaskSettingsNeedSave
        {
            get { return false; }
        }

        /// <summary>
        /// The description is the remote URL itself.
        /// </summary>
        public string Description
        {
            get { return RemoteUrl; }
        }
    }
    
    [Serializable]
    public class AutoUpdateTaskSettings : QueryUpdateTaskSettings
    {
        public delegate UpdateDescription GetUpdateDescriptionDelegate();

        private System.Action<EventArgs> _notifyClientsAction;
        private GetUpdateDescriptionDelegate _getUpdateDescription;
        private Action _beginUpdate;
        private bool _isManualRun;

        public UpdatePlanContractor UpdatedContractor { get; private set; }

        /// <summary>
        /// Any callback may be null; the matching method below then throws NotImplementedException
        /// naming it. This constructor leaves the manual-run flag false.
        /// </summary>
        public AutoUpdateTaskSettings(System.Action<EventArgs> notifyClientsAction, GetUpdateDescriptionDelegate getUpdateDescription, Action beginUpdate)
        {
            _notifyClientsAction = notifyClientsAction;
            _getUpdateDescription = getUpdateDescription;
            _beginUpdate = beginUpdate;
        }

        public AutoUpdateTaskSettings(System.Action<EventArgs> notifyClientsAction, GetUpdateDescriptionDelegate getUpdateDescription, Action beginUpdate, bool isManualRun)
            : this(notifyClientsAction, getUpdateDescription, beginUpdate)
        {
            _isManualRun = isManualRun;
        }

        public void Notify(EventArgs e)
        {
            if (_notifyClientsAction == null)
                throw new NotImplementedException("AutoUpdateTask.NotifyClients");

            _notifyClientsAction(e);
        }

        public void BeginProcessUpdate()
        {
            if (_beginUpdate == null)
                throw new NotImplementedException("AutoUpdateTask.BeginUpdate");

            _beginUpdate();
        }

        public UpdateDescription GetUpdateDescription()
        {
            if (_getUpdateDescription == null)
                throw new NotImplementedException("AutoUpdateTask.GetUpdateDescription");

            UpdateDescription res = null;
            res = _getUpdateDescription();
            return res;
        }

        /// <summary>
        /// UpdatedContractor is set only when loading succeeds. A DbException is logged and the
        /// previous value, null at first, stays; other exceptions propagate. A non-manual run
        /// always gets an AutoUpdateTask, even with no contractor. A manual run gets one only when
        /// a contractor is known, and otherwise falls back to a QueryUpdateTask.
        /// </summary>
        public override ITask CreateTask()
        {
            try
            {
                UpdatedContractor = UpdatePlanContractor_BL.Instance.LoadUpdatedContractorSelf();
            }
            catch (System.Data.Common.DbException e)
            {
                Logger.Info(string.Format("Не удалось получить информацию о плане обновления: {0}", e));
            }
            if (!_isManualRun)
            {
                return new AutoUpdateTask(Context, this, UpdatedContractor);
            }
            return UpdatedContractor == null ? (ITask)new QueryUpdateTask(Context, this) : new AutoUpdateTask(Context, this, UpdatedContractor);
        }
    }
}
