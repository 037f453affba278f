/*
 * User control that lets the form choose one price list from a combo box, passes its ID to the
 * data source as the filter value, and remembers the choice per user in a JSON file. The
 * constructor loads all lists, and Initialize connects the control to the MASTER grid and restores
 * the saved list. After that, each selection change saves the setting and refreshes the master
 * grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ralraRex.PList.Components
{
	public partial class PListItemsFilter : UserControl, IPluginComponent, IDataSourceFilterValues
	{
		/// <summary>
		/// Loaded once in the constructor; restored IDs are looked up here, so lists added later
		/// are not seen until the control is recreated.
		/// </summary>
		private readonly List<P_LIST> _lists;

		private IGridController _masterGrid;
		private IPluginForm _pluginForm;

		public PListItemsFilter()
		{
			InitializeComponent();

			var dataMgr = new PListDataManager(null);
			_lists = dataMgr.GetAllList();
			cmbList.DataSource = _lists;
			// Starts with no selection, so GetValues returns an empty list until a list is chosen
			// or restored.
			cmbList.SelectedItem = null;
		}

		public Control Control
		{
			get { return this; }
		}

		public MetaComponent MetaComponent { get; private set; }

		public P_LIST SelectedList
		{
			get { return (P_LIST)cmbList.SelectedItem; }
		}

		/// <summary>
		/// Joins the plugin mnemocode and the control name with '$'; for example, plugin X and
		/// control F give X$F.json in the user's config directory. It needs _pluginForm, so it
		/// works only after Initialize.
		/// </summary>
		private string GetConfigPath()
		{
			return Path.Combine(Utils.ConfigDir(SecurityContextEx.Context.User),
				string.Format("{0}${1}.json", _pluginForm.MetaPlugin.Mnemocode, Name));
		}

		private void SaveSettings()
		{
			// Guid.Empty is written when nothing is selected.
			var idSelectedPList = SelectedList != null ? SelectedList.ID_P_LIST : Guid.Empty;
			var json = new JObject { { "ID_P_LIST", new JValue(idSelectedPList) } };
			string path = GetConfigPath();

			File.WriteAllText(path, json.ToString(), Encoding.UTF8);
		}

		private void RestoreSettings()
		{
			// Any failure, such as a missing file path, unreadable text or invalid JSON, is
			// swallowed and leaves the current selection unchanged.
			try
			{
				string path = GetConfigPath();
				if (!File.Exists(path))
					return;

				JObject json = JObject.Parse(File.ReadAllText(path, Encoding.UTF8));

				if (json["ID_P_LIST"] != null)
				{
					Guid idPList;
					if (Guid.TryParse(json["ID_P_LIST"].ToString(), out idPList))
					{
						var list = _lists.SingleOrDefault(i => i.ID_P_LIST == idPList);
						// A saved list that no longer exists or is not IS_ACTIVE is not
						// reselected.
						cmbList.SelectedItem = list != null && list.IS_ACTIVE ? list : null;
					}
				}
			}
			catch
			{
			}
		}

		private void CmbListOnSelectedValueChanged(object sender, EventArgs eventArgs)
		{
			SaveSettings();
			_masterGrid.RefreshData();
		}

		/// <summary>
		/// Returns a one-element list holding the selected list's ID, or an empty list when nothing
		/// is selected.
		/// </summary>
		public ArrayList GetValues(MetaFilter metaFilter)
		{
			if (SelectedList != null)
				return new ArrayList { SelectedList.ID_P_LIST };

			return new ArrayList();
		}

		public void RefreshData()
		{
		}

		public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
		{
			if (pluginForm == null)
				throw new ArgumentNullException("pluginForm");
			if (metaComponent == null)
				throw new ArgumentNullException("metaComponent");

			_pluginForm = pluginForm;
			MetaComponent = metaComponent;
			_masterGrid = _pluginForm.Grid("MASTER");
			RestoreSettings();

			// The handler is attached after restoring, so restoring alone neither saves nor
			// refreshes; the explicit call below does both once when a list was restored.
			cmbList.SelectedValueChanged += CmbListOnSelectedValueChanged;
			if (SelectedList != null)
			{
				CmbListOnSelectedValueChanged(null, null);
			}
		}

		public void EditParameters(MetaComponent metaComponent)
		{
		}

		public bool UseMinDate
		{
			get { return false; }
		}
	}
}
