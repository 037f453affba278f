/*
 * Edits an Export1CTaskSettings object through a tab control holding check-box trees of stores and
 * documents, a URL box, a day count and an embedded settings control. LoadSettings must run before
 * SaveSettings, because it stores the settings object that SaveSettings writes back into. Loading
 * builds the store tree from a stored-procedure result and the document list from DocumentType,
 * then checks nodes from the settings with the AfterCheck handlers detached. Checking a store
 * cascades down to its children and up to its parents. Edits to the trees, the URL box and the day
 * count raise ControlDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.Export1c.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.Export1C
{
	public partial class Export1CTaskSettingsEditor : UserControl, ITaskSettingsEditor
	{
		private Export1CTaskSettings _settings;

		public Export1CTaskSettingsEditor()
		{
			InitializeComponent();

			pCustom.AutoScroll = true;
		}

		#region ITaskSettingsEditor Members

		public void LoadSettings(ITaskSettings settings)
		{
			_settings = (Export1CTaskSettings) settings;

			var storeList = CustomDataService.ExecStoredProc("USP_GET_STORE_TREE").AsCustomDataServiceReader<GenericCollectionDataLoader<Store>>().Collection;

			tvStores.Nodes.Clear();
			// Roots are stores whose Pid is 0. FillStores then recurses, finding each node's
			// children by matching their Pid to the parent's Id.
			List<Store> collection = storeList.FindAll(delegate(Store store) { return store.Pid == 0;});
		
			FillStores(tvStores.Nodes, collection, storeList);
			tvStores.ExpandAll();
			// The handler is detached so that setting Checked from the saved settings neither
			// cascades to children nor raises ControlDataChanged.
			tvStores.AfterCheck -= tvStores_AfterCheck;
			foreach (TreeNode node in tvStores.Nodes)
			{
				CheckedFromSettings(node);
			}
			tvStores.AfterCheck += tvStores_AfterCheck;

			FillDocuments();
			tvDocuments.ExpandAll();
			tvDocuments.AfterCheck -= tvDocuments_AfterCheck;
			foreach (TreeNode node in tvDocuments.Nodes)
			{
				node.Checked = _settings.IdDocList.Contains(((DocumentType)node.Tag).IdTableData);
			}
			tvDocuments.AfterCheck += tvDocuments_AfterCheck;

			tbDirectory.Text = _settings.Url;
			nbCountDays.Value = _settings.CountDays;

			userControlSettings.LoadFromSettings(_settings);
		}

		void FillDocuments()
		{
			foreach(var docType in DocumentType.GetListDocument())
			{
				var node = new TreeNode();
				node.Checked = false;
				node.Text = docType.ToString();
				node.Tag = docType;
				tvDocuments.Nodes.Add(node);
			}
		}

		void FillStores(TreeNodeCollection nodes, List<Store> collection, List<Store> storeList)
		{
			foreach (var item in collection)
			{
				Store store = item;

				TreeNode node = CreateNode(store);
				nodes.Add(node);

				// A store whose Pid is neither 0 nor the Id of any store in the list is never
				// added to the tree.
				List<Store> childCollection = storeList.FindAll(delegate(Store s) {
					return s.Pid == store.Id;
				});

				FillStores(node.Nodes, childCollection, storeList);
			}
		}

		private TreeNode CreateNode(Store store)
		{
			return new TreeNode
			{
				Text = store.Description,
				Tag = store,
				Name = store.Id.ToString()
			};
		}

		public void SaveSettings()
		{
			// Both lists are cleared and rebuilt from the current check state, so anything
			// unchecked since loading drops out.
			_settings.IdStoreList.Clear();
			foreach (TreeNode node in tvStores.Nodes)
			{
				GetStoreChecked(node);
			}

			_settings.IdDocList.Clear();
			foreach (TreeNode node in tvDocuments.Nodes)
			{
				if (node.Checked)
				{
					_settings.IdDocList.Add((((DocumentType) node.Tag).IdTableData));
				}
			}

			_settings.Url = tbDirectory.Text;
			// The cast drops any fractional part, although the box is set to zero decimal places.
			_settings.CountDays = (int)nbCountDays.Value;

			userControlSettings.SaveToSettings(_settings);
		}

		private void GetStoreChecked(TreeNode _node)
		{
			var store = (Store)_node.Tag;
			long id = store.IdStore;
			// Nodes whose IdStore is not positive are never saved, but their children are still
			// walked. Contains keeps duplicates out of the list.
			if (id > 0 && _node.Checked && !_settings.IdStoreList.Contains(id))
			{
				_settings.IdStoreList.Add(id);
			}

			foreach (TreeNode node in _node.Nodes)
			{
				GetStoreChecked(node);
			}
		}

		public event EventHandler ControlDataChanged;

		#endregion

		private void OnControlDataChanged(EventArgs e)
		{
			if (ControlDataChanged != null)
			{
				ControlDataChanged(this, (e));
			}
		}

		private void tvStores_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Detaching keeps the Checked changes made by CheckedChild and CheckedParent from
			// re-entering this handler. The finally block reattaches it even if one of them
			// throws.
			tvStores.AfterCheck -= tvStores_AfterCheck;
			try
			{
				CheckedChild(e.Node, e.Node.Checked);
				CheckedParent(e.Node.Parent);
			}
			finally
			{
				tvStores.AfterCheck += tvStores_AfterCheck;

				OnControlDataChanged(EventArgs.Empty);
			}
		}

		private void CheckedFromSettings(TreeNode node)
		{
			// Nodes whose IdStore is not positive are not set here, but CheckedParent may still
			// set them when a descendant is loaded.
			if (((Store)node.Tag).IdStore > 0)
			{
				node.Checked = _settings.IdStoreList.Contains(((Store)node.Tag).IdStore);
				CheckedParent(node.Parent);
			}

			foreach (TreeNode item in node.Nodes)
			{
				CheckedFromSettings(item);
			}
		}

		private void CheckedChild(TreeNode node, bool isCheck)
		{
			node.Checked = isCheck;
			foreach (TreeNode item in node.Nodes)
			{
				CheckedChild(item, isCheck);
			}
		}

		/// <summary>
		/// A parent is checked only when all of its direct children are checked, and the rule then
		/// repeats upward. For example, checking the last unchecked of three children checks the
		/// parent, and unchecking any one of them unchecks it.
		/// </summary>
		private void CheckedParent(TreeNode node)
		{
			if (node == null)
			{
				return;
			}

			bool result = true;
			foreach (TreeNode item in node.Nodes)
			{
				if (!item.Checked)
				{
					result = false;
					break;
				}
			}

			node.Checked = result;
			CheckedParent(node.Parent);
		}

		private void tvDocuments_AfterCheck(object sender, TreeViewEventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}

		private void tbDirectory_TextChanged(object sender, EventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}

		private void nbCountDays_ValueChanged(object sender, EventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			OnControlDataChanged(EventArgs.Empty);
		}
	}
}
