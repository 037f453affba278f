using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using ralraRex.MetaData.Core;
using Enums = ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Security;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.Administration;
namespace ralraRex.Designer
{
	public class UCPluginPermission : System.Windows.Forms.UserControl
	{	
		class MetaAction2
		{			
			private  MetaAction action;
			private string group;
			
			public MetaAction2(MetaAction action, string group)
			{
				this.action = action;
				this.group = group;
			}

			public MetaAction Action
			{
				get { return action; }
			}

			
			public string Group
			{
				get { return group; }
			}


		}

        class RoleColumn
        {
            private Role role;
            private string columnName;

            public RoleColumn(Role role, string columnName)
            {
                this.role = role;
                this.columnName = columnName;
            }

            public Role Role
            {
                get { return role; }
            }

            public string ColumnName
            {
                get { return columnName; }
            }

        }

		private MetaPlugin metaPlugin;
		private List<RoleColumn> roleColumnList;
        private List<MetaAction2> actionsList;
        private List<CatalogNode> catalogList;
		private Dictionary<string, Permission> permissionDict;
		private ISecurityProvider securityProvider;
		private DataTable permissionTable;
		private readonly string ACTION_OBJ = "ACTION_OBJ";
		private readonly string ACTION_GROUP = "ACTION_GROUP";
		private readonly string ACTION_NAME = "ACTION_NAME";
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public UCPluginPermission()
		{
			if (!this.DesignMode)
				securityProvider = SecurityContextEx.Context.SecurityProvider;		
			InitializeComponent();
		}
		
		public void Initialize(MetaPlugin metaPlugin)
		{
			this.metaPlugin = metaPlugin;
            catalogList = securityProvider.CatalogList(metaPlugin.Id);
            roleColumnList = RoleColumnList();
			actionsList = ActionsList();
            if (metaPlugin.UseCatalog)
            {
                catalogList = securityProvider.CatalogList(metaPlugin.Id);
            }
            else
            {
                CatalogNode catalog = new CatalogNode();
                catalog.Id_catalog = "0";
                catalog.Id_parent = "0";
                catalog.Id_plugin = metaPlugin.Id;
                catalog.Name = "Один каталог";
                catalogList = new List<CatalogNode>();
                catalogList.Insert(0, catalog);
                splitContainer1.Panel1Collapsed = true;
            }
			permissionDict = new Dictionary<string, Permission>(StringComparer.OrdinalIgnoreCase);
			List<Permission> permissions = securityProvider.PermissionsLoad(metaPlugin.Id);
			foreach(Permission permission in permissions)
			{
				string key = permission.KeyValue;
				if (key != null)
				{
					permissionDict[key] = permission;
				}
			}
			permissionTable = CreatePermissionTable(roleColumnList);
            InitializeCatalogTree(catalogList);
            InitializeDataGridView(dataGridView1, roleColumnList);
			RefreshPermissionTable(CatalogId);
			dataGridView1.DataSource = permissionTable;
		}

        public void InitializeCatalogTree(List<CatalogNode> catalogList)
        {
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            Hashtable catalogToTreeNode = new Hashtable(); 
            foreach (CatalogNode catalog in catalogList)
            {
                if (catalog.Id_catalog !=null)
                {
                    TreeNode node = new TreeNode(catalog.Name, 0, 1);
                    node.Tag = catalog;
                    catalogToTreeNode[catalog.Id_catalog] = node;                    
                }                
            }
            foreach (CatalogNode catalog in catalogList)
            {
                if (catalog.Id_catalog != null)
                {
                    TreeNode node = (TreeNode)catalogToTreeNode[catalog.Id_catalog];
                    TreeNode parentNode = null;
                    if (catalog.Id_parent != null)
                        parentNode = (TreeNode)catalogToTreeNode[catalog.Id_parent];
                    if (parentNode == null || catalog.Id_catalog == catalog.Id_parent)
                        treeView1.Nodes.Add(node);
                    else
                        parentNode.Nodes.Add(node);                                
                }
            }
            treeView1.ExpandAll();
            if (treeView1.Nodes.Count > 0)
                treeView1.SelectedNode = treeView1.Nodes[0];           
            treeView1.EndUpdate();
        }

        private bool IsSecureAction(MetaAction action)
        {
            if (action.ButtonCode == "refresh") //метод - специальная кнопка, которая неразгаранчиваемая
                return false;
            MetaActionButton buttonAction = action as MetaActionButton;
            if (buttonAction != null)
            {
                if (buttonAction.ToolBarKind == Enums.EToolBarKind.Filter)
                    return false;
            }
            return true;
        }

		private List<MetaAction2> ActionsList()
		{
			List<MetaAction2> aList = new List<MetaAction2>();
			foreach(FieldInfo fieldInfo in typeof(EventPermission).GetFields(BindingFlags.Static | BindingFlags.Public))
			{
				EnumValueAttribute evAttribute = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumValueAttribute), false) as EnumValueAttribute;
				EnumDescriptionAttribute edAttribute  = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumDescriptionAttribute), false) as EnumDescriptionAttribute;
				if (evAttribute != null)
				{
					MetaAction action = new MetaAction();
					action.Id = evAttribute.Value;
					if (edAttribute != null)
						action.Text = edAttribute.Value;
					else
						action.Text = fieldInfo.Name;
					MetaAction2 action2 = new MetaAction2(action, "События");
					aList.Add(action2);
				}
			}
            foreach (MetaGrid grid in metaPlugin.MetaGrids)
            {
                foreach (MetaActionPluginGrid actionGrid in grid.MetaActionGrid) 
                {
                    if (IsSecureAction(actionGrid)) 
                    {
                        if (actionGrid.ActionButton == Enums.EActionPluginGrid.Edit || actionGrid.ActionButton == Enums.EActionPluginGrid.Create) {
                            MetaAction2 action2 = new MetaAction2(actionGrid, grid.Name);
                            aList.Add(action2);
                        }
                    }
                }
            }

			return aList;
		}

		public void RefreshPermissionTable(string catalogId)
		{
			Permission permissionCell = new Permission();
			permissionCell.Id_plugin = metaPlugin.Id;
			permissionCell.Id_catalog = catalogId;
            try
            {
                permissionTable.BeginInit();
			permissionTable.Rows.Clear();
			foreach(MetaAction2 action in actionsList)
			{
				permissionCell.Id_action = action.Action.Id;
				AddRow(permissionTable, action.Group, action.Action, permissionCell);
			}
            }
            finally
            {
            permissionTable.EndInit();
        }
		}

		public void AddRow(DataTable tab, string group, MetaAction action, Permission permissionCell)
		{
			DataRow dataRow = tab.NewRow();
			dataRow[ACTION_OBJ] = action;
			dataRow[ACTION_GROUP] = group;
			dataRow[ACTION_NAME] = action.ToString();
            foreach (RoleColumn column in roleColumnList)
            {
                permissionCell.Id_role = column.Role.Id_role;
                Permission permission = null;
                permissionDict.TryGetValue(permissionCell.KeyValue, out permission);
                dataRow[column.ColumnName] = permission != null && permission.Value == 1;
            }
			tab.Rows.Add(dataRow);
		}

		public void SavePermissions(DataTable table, string catalogId)
		{
			Permission permission = new Permission();
			permission.Id_plugin = metaPlugin.Id;
			permission.Id_catalog = catalogId;
			foreach(DataRow dataRow in table.Rows)
			{
				MetaAction action = dataRow[ACTION_OBJ] as MetaAction;
				if (action != null)
				{
	                permission.Id_action = action.Id;
                    foreach (RoleColumn column in roleColumnList)
					{
	                    permission.Id_role = column.Role.Id_role;
						Permission permission2 = null;
						permissionDict.TryGetValue(permission.KeyValue, out permission2);
						if (permission2 == null)
						{
							permission2 = new Permission(permission);
							permissionDict[permission2.KeyValue] = permission2;
						}
						permission2.Value = ((bool)dataRow[column.ColumnName]) ? 1 : 0;
					}
				}
			}
		}

        private DataTable CreatePermissionTable(List<RoleColumn> roles)
		{
			DataTable table = new DataTable();
			DataColumn objectColumn = new DataColumn(ACTION_OBJ, typeof(MetaAction));
			table.Columns.Add(objectColumn);
			DataColumn groupColumn = new DataColumn(ACTION_GROUP, typeof(string));
			table.Columns.Add(groupColumn);
			DataColumn nameColumn = new DataColumn(ACTION_NAME, typeof(string));
			table.Columns.Add(nameColumn);
            foreach (RoleColumn column in roles)
			{
                DataColumn roleColumn = new DataColumn(column.ColumnName, typeof(bool));
				table.Columns.Add(roleColumn);
			}
			return table;
		}

        private void InitializeDataGridView(DataGridView dataGridView1, List<RoleColumn> roles)
		{
			dataGridView1.Columns.Clear();
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.AutoSize = true;
			dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.RowHeadersWidth = 24;
            dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

			// add a group column
			DataGridViewTextBoxCell groupCellTemplate = new DataGridViewTextBoxCell();
			groupCellTemplate.ValueType = typeof(string);
            DataGridViewColumn groupColumn = new DataGridViewColumn(groupCellTemplate);
            groupColumn.Frozen = true;
            groupColumn.ReadOnly = true;
            groupColumn.HeaderText = "Группа";
            groupColumn.DataPropertyName = ACTION_GROUP;
			groupColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridView1.Columns.Add(groupColumn);

            // add a name column
            DataGridViewColumn nameColumn = new DataGridViewColumn(groupCellTemplate);
            nameColumn.Width = 250;
			nameColumn.Frozen = true;
			nameColumn.ReadOnly = true;
            nameColumn.HeaderText = "Действия";
            nameColumn.DataPropertyName = ACTION_NAME;
			dataGridView1.Columns.Add(nameColumn);

			// add a column for each role
            foreach (RoleColumn column in roles)
			{
                DataGridViewCheckBoxCell cellTemplate = new DataGridViewCheckBoxCell();
				cellTemplate.ValueType = typeof(bool);
                DataGridViewColumn dataColumn = new DataGridViewColumn(cellTemplate);
				dataColumn.HeaderText = column.Role.Name;
				dataColumn.DataPropertyName = column.ColumnName;
				dataColumn.MinimumWidth = 50;
                dataColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				dataGridView1.Columns.Add(dataColumn);
			}          
		}

		public string CatalogId
		{
			get
			{
                TreeNode node = this.treeView1.SelectedNode;
				if (node != null)
				{
                    CatalogNode catalog = node.Tag as CatalogNode;
                    if (catalog != null)
                        return catalog.Id_catalog;
				}
				return null;
			}
		}

		public List<Permission> EditValue()
		{
            Hashtable roles = new Hashtable();
            foreach (RoleColumn column in roleColumnList)
			{
                if (column.Role.Id_role != null)
				    roles[column.Role.Id_role] = 1;
			}

            Hashtable actions = new Hashtable();
            foreach (MetaAction2 action in actionsList)
			{
                if (action.Action.Id != null)
                    actions[action.Action.Id] = 1;
			}

			SavePermissions(permissionTable, this.CatalogId);
			List<Permission> list = new List<Permission>();
			foreach(Permission permission in permissionDict.Values)
			{
                if (permission.Value != 0 && permission.Id_role != null && roles.ContainsKey(permission.Id_role) && permission.Id_action != null && actions.ContainsKey(permission.Id_action))
					list.Add(permission);
			}
			return list;
		}

		private void treeView1_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			SavePermissions(permissionTable, CatalogId);
		}

		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			RefreshPermissionTable(CatalogId);
		}

        private List<RoleColumn> RoleColumnList()
        {
            List<Role> roles = SecurityContextEx.Context.SecurityProvider.RoleList(); ;
            List<RoleColumn> list = new List<RoleColumn>();
            int n = 0;
            foreach (Role role in roles)
            {
                string columnName = string.Format("role{0}", n++);
                RoleColumn column = new RoleColumn(role, columnName);
                list.Add(column);
            }
            return list;
        }

		private void menuItemAllowMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridViewCell cell in dataGridView1.SelectedCells)
			{
				DataRow dr = this.permissionTable.Rows[cell.RowIndex];
				DataGridViewColumn col = dataGridView1.Columns[cell.ColumnIndex];
                if (col.DataPropertyName.StartsWith("role"))
				{
					cell.Value = true;
				}
			}
			dataGridView1.RefreshEdit();
		}

		private void menuItemRevokeMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridViewCell cell in dataGridView1.SelectedCells)
			{
				DataRow dr = this.permissionTable.Rows[cell.RowIndex];
				DataGridViewColumn col = dataGridView1.Columns[cell.ColumnIndex];
                if (col.DataPropertyName.StartsWith("role"))
				{
					cell.Value = false;
				}
			}
			dataGridView1.RefreshEdit();
		}

		private void treeView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = treeView1.GetNodeAt(e.X, e.Y);
				if (node != null)
				{
					treeView1.SelectedNode = node;
				}
			}
		}

        /// <summary>
        /// Автозаполнение разрешений. Проставляет все разрешения.
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="val"></param>
        public void SetPermission(string parentId, bool val) {
            permissionDict.Clear();
            if (val)
            {
                foreach (CatalogNode catalog in catalogList)
                {
                    foreach (RoleColumn column in roleColumnList)
                    {
                        foreach (MetaAction2 action in actionsList)
                        {
                            Permission permission = new Permission();

                            permission.Id_catalog = catalog.Id_catalog;
                            permission.Id_role = column.Role.Id_role;
                            permission.Id_plugin = metaPlugin.Id;
                            permission.Value = 1;
                            permission.Id_action = action.Action.Id;
                            permissionDict[permission.KeyValue] = permission;
                        }
                    }   
                }
            }
            RefreshPermissionTable(CatalogId);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCPluginPermission));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemAllow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRevoke = new System.Windows.Forms.ToolStripMenuItem();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(189, 199);
            this.dataGridView1.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAllow,
            this.menuItemRevoke});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(200, 48);
            // 
            // menuItemAllow
            // 
            this.menuItemAllow.Name = "menuItemAllow";
            this.menuItemAllow.Size = new System.Drawing.Size(199, 22);
            this.menuItemAllow.Text = "Разрешить доступ";
            this.menuItemAllow.Click += new System.EventHandler(this.menuItemAllowMenuItem_Click);
            // 
            // menuItemRevoke
            // 
            this.menuItemRevoke.Name = "menuItemRevoke";
            this.menuItemRevoke.Size = new System.Drawing.Size(199, 22);
            this.menuItemRevoke.Text = "Отменить разрешение";
            this.menuItemRevoke.Click += new System.EventHandler(this.menuItemRevokeMenuItem_Click);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "";
            treeNode1.Text = "Node0";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(163, 199);
            this.treeView1.TabIndex = 17;
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder_0.bmp");
            this.imageList1.Images.SetKeyName(1, "folder_1.bmp");
            this.imageList1.Images.SetKeyName(2, "folder_open.ico");
            this.imageList1.Images.SetKeyName(3, "folder_find.ico");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new System.Drawing.Size(356, 199);
            this.splitContainer1.SplitterDistance = 163;
            this.splitContainer1.TabIndex = 18;
            // 
            // UCPluginPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UCPluginPermission";
            this.Size = new System.Drawing.Size(356, 199);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ImageList imageList1;
		private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem menuItemAllow;
		private ToolStripMenuItem menuItemRevoke;		
	}
}
