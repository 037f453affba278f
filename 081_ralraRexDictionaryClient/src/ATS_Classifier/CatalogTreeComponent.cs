/*
 * Loads catalog nodes through a data service query that takes a root id, and shows them in the
 * inherited tree control. RefreshData loads the whole tree once and caches the first result table,
 * so later calls do nothing. RefreshNode reloads the rows under one id and either adds them at the
 * top level or replaces that node's children. RefreshNode and SelectNode both locate nodes by a
 * depth-first search over the CatalogItem ids held in node tags.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.Dictionary.Client.ATS_Classifier
{
    using MetaData.Client.Component;

    public class CatalogTreeComponent : CatalogTree
	{
		/// <summary>
		/// Set only by RefreshData; once it is non-null, RefreshData skips the query entirely.
		/// </summary>
		private DataTable catalogTable;

        public override void RefreshData()
        {
            if (catalogTable == null)
            {
                // Calling LoadNodes with 0 sends a null @root rather than an id.
                IDataService dataService = new ralraRex.MetaData.Server.DataService_BL();
                DataSet ds = LoadNodes(dataService, 0);
                if (ds != null && ds.Tables.Count > 0)
                {
                    catalogTable = ds.Tables[0];
                    treeControl.Initialize(catalogTable, false);
                    // When the query returns at least one row, the first node is expanded and
                    // selected.
                    if (treeControl.TreeView.Nodes.Count > 0)
                    {
                        treeControl.TreeView.Nodes[0].Expand();
                        treeControl.TreeView.SelectedNode = treeControl.TreeView.Nodes[0];
                    }
                }
            }
        }

		public void RefreshNode(long nodeId)
		{
			IDataService dataService = new ralraRex.MetaData.Server.DataService_BL();
			DataSet ds = LoadNodes(dataService, nodeId);
			if (ds != null && ds.Tables.Count > 0)
			{
                DataTable dataTable = ds.Tables[0];
				// The search runs against the tree as already built, before anything is inserted.
				TreeNode foundNode = FindNode(nodeId, treeControl.TreeView.Nodes);
				// Redraw is suspended during the clear and insert, and the finally block restores
				// it even when InsertNodes throws.
				treeControl.TreeView.BeginUpdate();
				try
				{
					if (foundNode == null)
					{
						// No node has this id, so every returned row, including the first, goes in
						// at the top level.
						treeControl.InsertNodes(dataTable, treeControl.TreeView.Nodes);
					}
					else
					{
						// The found node stays in place; its old children are dropped so the
						// reloaded ones are not added twice.
						foundNode.Nodes.Clear();
                        // Удаляем из таблицы данных описание узла, т.к. он загружен выше.
                        dataTable.Rows.RemoveAt(0);
                        // Вставляем найденные узлы.
                        treeControl.InsertNodes(dataTable, foundNode.Nodes);
					}
				}
				finally
				{
					treeControl.TreeView.EndUpdate();
				}
			}
		}

		public void SelectNode(long nodeId)
		{
			TreeNode foundNode = FindNode(nodeId, treeControl.TreeView.Nodes);
			// When no node matches, FindNode returns null and the current selection is cleared.
			treeControl.TreeView.SelectedNode = foundNode;
		}

        private DataSet LoadNodes(IDataService dataService, long rootNodeId)
		{
            MetaData.Core.MetaParameter rootParam = new MetaData.Core.MetaParameter();
            rootParam.Name = "@root";
            rootParam.Type = MetaData.Core.Enums.EDbType.Object;
            rootParam.Value = (rootNodeId != 0 ? rootNodeId.ToString() : "null");
            rootParam.Value2 = (rootNodeId != 0 ? rootNodeId : (int?)null);

            System.Collections.Generic.List<MetaData.Core.MetaParameter> paramList = new System.Collections.Generic.List<MetaData.Core.MetaParameter>();
            paramList.Add(rootParam);

            // The query text comes from the base class's catalogParam.
            DataSet ds = dataService.Execute(catalogParam.Query, paramList);

			return ds;
		}

		/// <summary>
		/// Pre-order depth-first search: each node is checked before its descendants, the first
		/// match wins, and a Tag that is not a CatalogItem makes the cast throw.
		/// </summary>
		private TreeNode FindNode(long nodeId, TreeNodeCollection tnc) 
		{
			foreach (TreeNode tn in tnc) 
			{
				if (((MetaData.Core.CatalogItem)tn.Tag).Id == nodeId) 
					return tn;
				TreeNode foundNode = FindNode(nodeId, tn.Nodes);
				if (foundNode != null)
					return foundNode;
			}
			return null;
		}
    }
}
