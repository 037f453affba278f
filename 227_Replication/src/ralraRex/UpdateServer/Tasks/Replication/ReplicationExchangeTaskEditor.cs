/*
 * Edits replication exchange settings through checkboxes for actions, models and partners.
 * LoadSettings keeps the settings object and copies its flags into the controls. It also fills the
 * partner list from the active replication configs other than self. SaveSettings writes the
 * controls back into that same object. Every checkbox and partner-list change goes through the
 * same handlers, which raise ControlDataChanged and then refresh which controls are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ReplicationLib;
using ReplicationLib.ReplConfig;
using ralraRex.UpdateServer.Common;
using ReplicationTransportLib;

namespace ralraRex.UpdateServer.Tasks.Replication
{
	/// <summary>
	/// Редактор настроек задачи
	/// </summary>
	public sealed partial class ReplicationExchangeTaskEditor : UserControl, ITaskSettingsEditor
	{
		#region Constructor

		public ReplicationExchangeTaskEditor()
		{
			InitializeComponent();            
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Set only by LoadSettings, and SaveSettings writes back into this same instance, so
		/// LoadSettings must run first.
		/// </summary>
		private ReplicationExchangeSettings m_Settings;

		#endregion

		#region ITaskSettingsEditor Members

		/// <summary>
		/// Загрузка настроек в редактор
		/// </summary>
		/// <param name="settings"></param>
		public void LoadSettings(ITaskSettings settings)
		{
			// A settings object of any other type makes this cast throw InvalidCastException.
			m_Settings = (ReplicationExchangeSettings)settings;

            // Changing Checked raises CheckedChanged, so loading can raise ControlDataChanged
            // before the partner list is filled.
            cbActionAll.Checked = m_Settings.IsActionAll;
            cbActionImportResp.Checked = m_Settings.IsActionImportResp;
            cbActionImport.Checked = m_Settings.IsActionImport;
            cbActionCreate.Checked = m_Settings.IsActionCreate;
            cbActionExport.Checked = m_Settings.IsActionExport;

            cbModelAll.Checked = m_Settings.IsModelAll;
            cbModelDct.Checked = m_Settings.IsModelDct;
            cbModelDoc.Checked = m_Settings.IsModelDoc;
            cbModelRest.Checked = m_Settings.IsModelRest;

            List<REPLICATION_CONFIG> configs = ReplicationManager.GetActiveReplicationConfigAndNotSelf(null);

            cbIsPartnersAll.Checked = m_Settings.IsPartnersAll;

            chListBoxPartners.Items.Clear();
            bool isChecked;
            foreach (REPLICATION_CONFIG config in configs)
            {
                // Only the listed configs can appear checked; a stored code that matches none of
                // them is not shown and is dropped by the next SaveSettings.
                isChecked = m_Settings.Partners.Contains(config.GLOBAL_CODE);
                chListBoxPartners.Items.Add(new CheckedListItem(config), isChecked);
            }

            // Runs after every box is set, because a change handler fired partway through the load
            // saw a half-loaded state.
            UpdateControlEnabled();
        }

		/// <summary>
		/// Сохранение данных из элементов управления во внутренний объект настроек
		/// </summary>
		public void SaveSettings()
		{
            m_Settings.IsActionAll = cbActionAll.Checked;
            m_Settings.IsActionImportResp = cbActionImportResp.Checked;
            m_Settings.IsActionImport = cbActionImport.Checked;
            m_Settings.IsActionCreate = cbActionCreate.Checked;
            m_Settings.IsActionExport = cbActionExport.Checked;

            m_Settings.IsModelAll = cbModelAll.Checked;
            m_Settings.IsModelDct = cbModelDct.Checked;
            m_Settings.IsModelDoc = cbModelDoc.Checked;
            m_Settings.IsModelRest = cbModelRest.Checked;

            m_Settings.IsPartnersAll = cbIsPartnersAll.Checked;

            // Rebuilt from the checked items even when the "all partners" box is on, since that
            // box only disables the list and does not clear it.
            m_Settings.Partners.Clear();
            CheckedListItem chItem;
            foreach (object itm in chListBoxPartners.CheckedItems)
            {
                chItem = (CheckedListItem)itm;
                if (chItem != null)
                {
                    m_Settings.Partners.Add(chItem.Item.GLOBAL_CODE);
                }
            }            
        }

		#endregion        

        #region Events

        /// <summary>
        /// Событие, генерируемое при изменении данных элемента управления
        /// </summary>
        public event EventHandler ControlDataChanged;

		private void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
				ControlDataChanged(this, e);
        }

#endregion        	
        
		/// <summary>
		/// An "all" box disables its group without unchecking the boxes in it, so their states are
		/// kept and still saved.
		/// </summary>
		private void UpdateControlEnabled()
		{
            cbActionImportResp.Enabled = !cbActionAll.Checked;
            cbActionImport.Enabled = !cbActionAll.Checked;
            cbActionCreate.Enabled = !cbActionAll.Checked;
            cbActionExport.Enabled = !cbActionAll.Checked;

            cbModelDct.Enabled = !cbModelAll.Checked;
            cbModelDoc.Enabled = !cbModelAll.Checked;
            cbModelRest.Enabled = !cbModelAll.Checked;

            chListBoxPartners.Enabled = !cbIsPartnersAll.Checked;
		}

        private void cbActionImport_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
            UpdateControlEnabled();
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so CheckedItems still holds the old
        /// state when ControlDataChanged is raised here.
        /// </summary>
        private void chListBoxPartners_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
            UpdateControlEnabled();
        }


	}
}
