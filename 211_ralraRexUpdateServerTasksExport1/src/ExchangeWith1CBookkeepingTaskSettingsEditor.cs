/*
 * Settings editor control that lists access points whose ACTIVE_PROTOCOL is FILE and stores the
 * chosen one's id in the task settings. LoadSettings fills the list once and preselects the saved
 * id. Selecting an item, either by the user or by LoadSettings, copies its id into the settings at
 * once, shows its details in a label and raises ControlDataChanged. An index of -1 means nothing
 * is selected and yields id 0. LoadSettings must run before any selection change, since the
 * handler writes to the settings object it sets.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;

#endregion

namespace ralraRex.UpdateServer.Tasks.Export1СBookkeeping
{
    public partial class ExchangeWith1CBookkeepingTaskSettingsEditor : UserControl, ITaskSettingsEditor
    {
        public ExchangeWith1CBookkeepingTaskSettingsEditor()
        {
            InitializeComponent();
            _currentIndex= -1;
        }

        private ExchangeWith1CBookkeepingTaskSettings _settings;
        /// <summary>
        /// Index of the selected list item, -1 until a selection is made; GetCurrentAccessPointId
        /// maps it to an id.
        /// </summary>
        private int _currentIndex;

        #region ITaskSettingsEditor Members

        public event EventHandler ControlDataChanged;

        #endregion

        #region ITaskSettingsEditor Members

        public void LoadSettings(ITaskSettings settings)
        {
            // The list is filled only on the first load, so later calls reuse the same items.
            if (AccesspointListBox.Items.Count == 0) FillAccesspointList();
            // A settings object of another type gives null, and an id of 0 means none was saved;
            // in both cases nothing is preselected.
            _settings= settings as ExchangeWith1CBookkeepingTaskSettings;

            if (_settings != null && _settings.AccessPointId != 0)
            {
                foreach (var item in AccesspointListBox.Items)
                {
                    var row= (ACCESS_POINT) item;
                    if (row.ID_ACCESS_POINT == _settings.AccessPointId)
                    {
                        // Setting SelectedItem raises SelectedIndexChanged, which writes the same
                        // id back and refreshes the info label.
                        AccesspointListBox.SelectedItem= item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the selected id, or 0 if nothing has been selected.
        /// </summary>
        public void SaveSettings()
        {
            _settings.AccessPointId= GetCurrentAccessPointId();
        }

        #endregion

        public virtual void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null) ControlDataChanged(this, e);
        }

        private void FillAccesspointList()
        {
            AccesspointListBox.Items.Clear();
            var repository= new ACCESS_POINT_BL();

            var filteredList= repository.List().Where(p => p.ACTIVE_PROTOCOL == "FILE");
            foreach (var row in filteredList) 
                AccesspointListBox.Items.Add(row);
        }

        private long GetCurrentAccessPointId()
        {
            long accessPointId= 0;
            if (_currentIndex >= 0)
                accessPointId= ((ACCESS_POINT)AccesspointListBox.Items[_currentIndex]).ID_ACCESS_POINT;

            return accessPointId;
        }

        private void AccesspointListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _currentIndex= AccesspointListBox.SelectedIndex;

            _settings.AccessPointId = GetCurrentAccessPointId();

            GetAccessPointInfo(_currentIndex);
            OnControlDataChanged(EventArgs.Empty);
        }

        private void GetAccessPointInfo(int index)
        {
            ACCESS_POINT accessPoint= (ACCESS_POINT)AccesspointListBox.Items[index];
            AccessPointInfo.Text= string.Format("Конечная точка: {0}\nПротокол: {1}", 
                accessPoint.MNEMOCODE, accessPoint.ACTIVE_PROTOCOL);
            
            // The path line is added only for file access points; every item added by
            // FillAccesspointList has that protocol.
            if (accessPoint.ACTIVE_PROTOCOL == "FILE")
            {
                AccessPointInfo.Text= string.Format("{0}\nПуть: {1}", AccessPointInfo.Text, accessPoint.FILE_DIRECTORY);
            }
        }
    }
}
