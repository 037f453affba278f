using ralraRex.QueryExecutor.Properties;

namespace ralraRex.QueryExecutor.Client
{
    using Resources = ralraRex.QueryExecutor.Properties.Resources;
	partial class QueriesForm
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueriesForm));
			this.status = new System.Windows.Forms.StatusStrip();
			this.status0 = new System.Windows.Forms.ToolStripStatusLabel();
			this.images = new System.Windows.Forms.ImageList(this.components);
			this.splitterTree = new System.Windows.Forms.Splitter();
			this.panelTree = new ralraRex.CommonEx.Bind.UCPanelTitle();
			this.tableTree = new System.Windows.Forms.TableLayoutPanel();
			this.treeGroup = new QueryGroupTreeViewBase();
			this.tableQuery = new System.Windows.Forms.TableLayoutPanel();
			this.toolsQuery = new System.Windows.Forms.ToolStrip();
			this.toolQueryRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolQuerySeparatorRefresh = new System.Windows.Forms.ToolStripSeparator();
			this.toolQueryAdd = new System.Windows.Forms.ToolStripButton();
			this.toolQueryEdit = new System.Windows.Forms.ToolStripButton();
			this.toolQueryDelete = new System.Windows.Forms.ToolStripButton();
			this.toolQuerySeparatorDelete = new System.Windows.Forms.ToolStripSeparator();
			this.toolQueryProc = new System.Windows.Forms.ToolStripButton();
			this.toolQueryUnproc = new System.Windows.Forms.ToolStripButton();
			this.toolQuerySeparatorUnproc = new System.Windows.Forms.ToolStripSeparator();
			this.toolQueryExec = new System.Windows.Forms.ToolStripButton();
			this.toolQuerySeparatorExec = new System.Windows.Forms.ToolStripSeparator();
			this.toolQueryPermissions = new System.Windows.Forms.ToolStripButton();
			this.gridQuery = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.panelQuery = new ralraRex.CommonEx.Bind.UCPanelTitle();
			this.splitterQuery = new System.Windows.Forms.Splitter();
			this.panelLog = new ralraRex.CommonEx.Bind.UCPanelTitle();
			this.tableLog = new System.Windows.Forms.TableLayoutPanel();
			this.gridLog = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.period = new ralraRex.MetaData.Controls.UCSmartPeriod();
			this.label1 = new System.Windows.Forms.Label();
			this.popupQuery = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.popupQueryAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQueryEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQueryDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQuerySeparatorDelete = new System.Windows.Forms.ToolStripSeparator();
			this.popupQueryProc = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQueryUnproc = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQuerySeparatorUnproc = new System.Windows.Forms.ToolStripSeparator();
			this.popupQueryExec = new System.Windows.Forms.ToolStripMenuItem();
			this.popupQuerySeparatorExec = new System.Windows.Forms.ToolStripSeparator();
			this.popupQueryPermissions = new System.Windows.Forms.ToolStripMenuItem();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.toolMain = new System.Windows.Forms.ToolStrip();
			this.toolMainRefresh = new System.Windows.Forms.ToolStripButton();
			this.status.SuspendLayout();
			this.panelTree.SuspendLayout();
			this.tableTree.SuspendLayout();
			this.tableQuery.SuspendLayout();
			this.toolsQuery.SuspendLayout();
			this.panelQuery.SuspendLayout();
			this.panelLog.SuspendLayout();
			this.tableLog.SuspendLayout();
			this.popupQuery.SuspendLayout();
			this.toolMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// status
			// 
			this.status.GripMargin = new System.Windows.Forms.Padding(0);
			this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.status0});
			this.status.Location = new System.Drawing.Point(0, 431);
			this.status.Name = "status";
			this.status.Size = new System.Drawing.Size(592, 22);
			this.status.SizingGrip = false;
			this.status.TabIndex = 1;
			// 
			// status0
			// 
			this.status0.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.status0.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.status0.Name = "status0";
			this.status0.Size = new System.Drawing.Size(577, 17);
			this.status0.Spring = true;
			this.status0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// images
			// 
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Transparent;
			this.images.Images.SetKeyName(0, "FolderClose.ico");
			this.images.Images.SetKeyName(1, "FolderOpen.ico");
			this.images.Images.SetKeyName(2, "mn16-add.png");
			this.images.Images.SetKeyName(3, "mn16-edit.png");
			this.images.Images.SetKeyName(4, "mn16-delmark.ico");
			// 
			// splitterTree
			// 
			this.splitterTree.Location = new System.Drawing.Point(200, 25);
			this.splitterTree.MinExtra = 0;
			this.splitterTree.MinSize = 0;
			this.splitterTree.Name = "splitterTree";
			this.splitterTree.Size = new System.Drawing.Size(3, 406);
			this.splitterTree.TabIndex = 5;
			this.splitterTree.TabStop = false;
			// 
			// panelTree
			// 
			this.panelTree.Controls.Add(this.tableTree);
			this.panelTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTree.Location = new System.Drawing.Point(0, 25);
			this.panelTree.Name = "panelTree";
			this.panelTree.Padding = new System.Windows.Forms.Padding(1, 19, 1, 1);
			this.panelTree.Size = new System.Drawing.Size(200, 406);
			this.panelTree.TabIndex = 9;
			this.panelTree.TitleVisible = true;
			// 
			// tableTree
			// 
			this.tableTree.ColumnCount = 1;
			this.tableTree.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableTree.Controls.Add(this.treeGroup, 0, 0);
			this.tableTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableTree.Location = new System.Drawing.Point(1, 19);
			this.tableTree.Name = "tableTree";
			this.tableTree.RowCount = 1;
			this.tableTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 386F));
			this.tableTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 386F));
			this.tableTree.Size = new System.Drawing.Size(198, 386);
			this.tableTree.TabIndex = 3;
			// 
			// treeGroup
			// 
			this.treeGroup.AllowDropTreeView = true;
			this.treeGroup.DefaultName = "Новая папка";
			this.treeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeGroup.Location = new System.Drawing.Point(0, 0);
			this.treeGroup.Margin = new System.Windows.Forms.Padding(0);
			this.treeGroup.Name = "treeGroup";
			this.treeGroup.Size = new System.Drawing.Size(198, 386);
			this.treeGroup.Source = null;
			this.treeGroup.TabIndex = 0;
			this.treeGroup.VisibleActions = true;
			// 
			// tableQuery
			// 
			this.tableQuery.ColumnCount = 1;
			this.tableQuery.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableQuery.Controls.Add(this.toolsQuery, 0, 0);
			this.tableQuery.Controls.Add(this.gridQuery, 0, 1);
			this.tableQuery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableQuery.Location = new System.Drawing.Point(1, 19);
			this.tableQuery.Name = "tableQuery";
			this.tableQuery.RowCount = 2;
			this.tableQuery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableQuery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableQuery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableQuery.Size = new System.Drawing.Size(387, 170);
			this.tableQuery.TabIndex = 11;
			// 
			// toolsQuery
			// 
			this.toolsQuery.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolsQuery.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolsQuery.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolQueryRefresh,
			this.toolQuerySeparatorRefresh,
			this.toolQueryAdd,
			this.toolQueryEdit,
			this.toolQueryDelete,
			this.toolQuerySeparatorDelete,
			this.toolQueryProc,
			this.toolQueryUnproc,
			this.toolQuerySeparatorUnproc,
			this.toolQueryExec,
			this.toolQuerySeparatorExec,
			this.toolQueryPermissions});
			this.toolsQuery.Location = new System.Drawing.Point(0, 0);
			this.toolsQuery.Name = "toolsQuery";
			this.toolsQuery.Size = new System.Drawing.Size(387, 25);
			this.toolsQuery.TabIndex = 11;
			// 
			// toolQueryRefresh
			// 
			this.toolQueryRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryRefresh.Image = Resources.Refresh;
			this.toolQueryRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryRefresh.Name = "toolQueryRefresh";
			this.toolQueryRefresh.Size = new System.Drawing.Size(23, 22);
			this.toolQueryRefresh.Text = "Обновить";
			this.toolQueryRefresh.Click += new System.EventHandler(this.QueryRefreshClick);
			// 
			// toolQuerySeparatorRefresh
			// 
			this.toolQuerySeparatorRefresh.Name = "toolQuerySeparatorRefresh";
			this.toolQuerySeparatorRefresh.Size = new System.Drawing.Size(6, 25);
			// 
			// toolQueryAdd
			// 
			this.toolQueryAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryAdd.Image = Resources.Add;
			this.toolQueryAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryAdd.Name = "toolQueryAdd";
			this.toolQueryAdd.Size = new System.Drawing.Size(23, 22);
			this.toolQueryAdd.Text = "Добавить";
			this.toolQueryAdd.Click += new System.EventHandler(this.QueryAddClick);
			// 
			// toolQueryEdit
			// 
			this.toolQueryEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryEdit.Image = Resources.Edit;
			this.toolQueryEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryEdit.Name = "toolQueryEdit";
			this.toolQueryEdit.Size = new System.Drawing.Size(23, 22);
			this.toolQueryEdit.Text = "Изменить";
			this.toolQueryEdit.Click += new System.EventHandler(this.QueryEditClick);
			// 
			// toolQueryDelete
			// 
			this.toolQueryDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryDelete.Image = Resources.Delete;
			this.toolQueryDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryDelete.Name = "toolQueryDelete";
			this.toolQueryDelete.Size = new System.Drawing.Size(23, 22);
			this.toolQueryDelete.Text = "Удалить";
			this.toolQueryDelete.Click += new System.EventHandler(this.QueryDeleteClick);
			// 
			// toolQuerySeparatorDelete
			// 
			this.toolQuerySeparatorDelete.Name = "toolQuerySeparatorDelete";
			this.toolQuerySeparatorDelete.Size = new System.Drawing.Size(6, 25);
			// 
			// toolQueryProc
			// 
			this.toolQueryProc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryProc.Image = Resources.Proc;
			this.toolQueryProc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryProc.Name = "toolQueryProc";
			this.toolQueryProc.Size = new System.Drawing.Size(23, 22);
			this.toolQueryProc.Text = "Акцептовать";
			this.toolQueryProc.Click += new System.EventHandler(this.QueryProcClick);
			// 
			// toolQueryUnproc
			// 
			this.toolQueryUnproc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryUnproc.Image = Resources.Unproc;
			this.toolQueryUnproc.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryUnproc.Name = "toolQueryUnproc";
			this.toolQueryUnproc.Size = new System.Drawing.Size(23, 22);
			this.toolQueryUnproc.Text = "Отменить акцептацию";
			this.toolQueryUnproc.Click += new System.EventHandler(this.QueryUnprocClick);
			// 
			// toolQuerySeparatorUnproc
			// 
			this.toolQuerySeparatorUnproc.Name = "toolQuerySeparatorUnproc";
			this.toolQuerySeparatorUnproc.Size = new System.Drawing.Size(6, 25);
			// 
			// toolQueryExec
			// 
			this.toolQueryExec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryExec.Image = Resources.Exec;
			this.toolQueryExec.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryExec.Name = "toolQueryExec";
			this.toolQueryExec.Size = new System.Drawing.Size(23, 22);
			this.toolQueryExec.Text = "Выполнить";
			this.toolQueryExec.Click += new System.EventHandler(this.QueryExecClick);
			// 
			// toolQuerySeparatorExec
			// 
			this.toolQuerySeparatorExec.Name = "toolQuerySeparatorExec";
			this.toolQuerySeparatorExec.Size = new System.Drawing.Size(6, 25);
			// 
			// toolQueryPermissions
			// 
			this.toolQueryPermissions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolQueryPermissions.Image = Resources.Role;
			this.toolQueryPermissions.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolQueryPermissions.Name = "toolQueryPermissions";
			this.toolQueryPermissions.Size = new System.Drawing.Size(23, 22);
			this.toolQueryPermissions.Text = "Разрешения";
			this.toolQueryPermissions.Click += new System.EventHandler(this.QueryPermissionsClick);
			// 
			// gridQuery
			// 
			this.gridQuery.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.gridQuery.DataSource = null;
			this.gridQuery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQuery.DoNotUseCustomRowHeader = false;
			this.gridQuery.Location = new System.Drawing.Point(0, 25);
			this.gridQuery.Margin = new System.Windows.Forms.Padding(0);
			this.gridQuery.Mnemocode = "QUERY";
			this.gridQuery.Name = "gridQuery";
			this.gridQuery.ObjectList = null;
			this.gridQuery.SearchingEnabled = true;
			this.gridQuery.Size = new System.Drawing.Size(387, 145);
			this.gridQuery.SupportsSorting = true;
			this.gridQuery.TabIndex = 0;
			// 
			// panelQuery
			// 
			this.panelQuery.Controls.Add(this.tableQuery);
			this.panelQuery.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelQuery.Location = new System.Drawing.Point(203, 25);
			this.panelQuery.Name = "panelQuery";
			this.panelQuery.Padding = new System.Windows.Forms.Padding(1, 19, 1, 1);
			this.panelQuery.Size = new System.Drawing.Size(389, 190);
			this.panelQuery.TabIndex = 14;
			this.panelQuery.TitleVisible = true;
			// 
			// splitterQuery
			// 
			this.splitterQuery.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterQuery.Location = new System.Drawing.Point(203, 215);
			this.splitterQuery.Name = "splitterQuery";
			this.splitterQuery.Size = new System.Drawing.Size(389, 3);
			this.splitterQuery.TabIndex = 15;
			this.splitterQuery.TabStop = false;
			// 
			// panelLog
			// 
			this.panelLog.Controls.Add(this.tableLog);
			this.panelLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelLog.Location = new System.Drawing.Point(203, 218);
			this.panelLog.Name = "panelLog";
			this.panelLog.Padding = new System.Windows.Forms.Padding(1, 19, 1, 1);
			this.panelLog.Size = new System.Drawing.Size(389, 213);
			this.panelLog.TabIndex = 16;
			this.panelLog.TitleVisible = true;
			// 
			// tableLog
			// 
			this.tableLog.ColumnCount = 2;
			this.tableLog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLog.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLog.Controls.Add(this.gridLog, 0, 1);
			this.tableLog.Controls.Add(this.period, 1, 0);
			this.tableLog.Controls.Add(this.label1, 0, 0);
			this.tableLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLog.Location = new System.Drawing.Point(1, 19);
			this.tableLog.Margin = new System.Windows.Forms.Padding(0);
			this.tableLog.Name = "tableLog";
			this.tableLog.RowCount = 2;
			this.tableLog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLog.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLog.Size = new System.Drawing.Size(387, 193);
			this.tableLog.TabIndex = 17;
			// 
			// gridLog
			// 
			this.gridLog.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tableLog.SetColumnSpan(this.gridLog, 2);
			this.gridLog.DataSource = null;
			this.gridLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridLog.DoNotUseCustomRowHeader = false;
			this.gridLog.Location = new System.Drawing.Point(0, 25);
			this.gridLog.Margin = new System.Windows.Forms.Padding(0);
			this.gridLog.Mnemocode = "QUERY_LOG";
			this.gridLog.Name = "gridLog";
			this.gridLog.ObjectList = null;
			this.gridLog.SearchingEnabled = true;
			this.gridLog.Size = new System.Drawing.Size(387, 168);
			this.gridLog.SupportsSorting = true;
			this.gridLog.TabIndex = 0;
			// 
			// period
			// 
			this.period.Dock = System.Windows.Forms.DockStyle.Fill;
			this.period.Location = new System.Drawing.Point(50, 3);
			this.period.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.period.Name = "period";
			this.period.Size = new System.Drawing.Size(337, 22);
			this.period.TabIndex = 1;
			this.period.ValueChanged += new System.EventHandler(this.period_ValueChanged);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(0, 4);
			this.label1.Margin = new System.Windows.Forms.Padding(0, 4, 0, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 14);
			this.label1.TabIndex = 2;
			this.label1.Text = "Период:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// popupQuery
			// 
			this.popupQuery.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.popupQueryAdd,
			this.popupQueryEdit,
			this.popupQueryDelete,
			this.popupQuerySeparatorDelete,
			this.popupQueryProc,
			this.popupQueryUnproc,
			this.popupQuerySeparatorUnproc,
			this.popupQueryExec,
			this.popupQuerySeparatorExec,
			this.popupQueryPermissions});
			this.popupQuery.Name = "popupQuery";
			this.popupQuery.Size = new System.Drawing.Size(199, 176);
			// 
			// popupQueryAdd
			// 
			this.popupQueryAdd.Image = Resources.Add;
			this.popupQueryAdd.Name = "popupQueryAdd";
			this.popupQueryAdd.Size = new System.Drawing.Size(198, 22);
			this.popupQueryAdd.Text = "Добавить";
			this.popupQueryAdd.ToolTipText = "Добавить";
			this.popupQueryAdd.Click += new System.EventHandler(this.QueryAddClick);
			// 
			// popupQueryEdit
			// 
			this.popupQueryEdit.Image = Resources.Edit;
			this.popupQueryEdit.Name = "popupQueryEdit";
			this.popupQueryEdit.Size = new System.Drawing.Size(198, 22);
			this.popupQueryEdit.Text = "Изменить";
			this.popupQueryEdit.ToolTipText = "Изменить";
			this.popupQueryEdit.Click += new System.EventHandler(this.QueryEditClick);
			// 
			// popupQueryDelete
			// 
			this.popupQueryDelete.Image = Resources.Delete;
			this.popupQueryDelete.Name = "popupQueryDelete";
			this.popupQueryDelete.Size = new System.Drawing.Size(198, 22);
			this.popupQueryDelete.Text = "Удалить";
			this.popupQueryDelete.ToolTipText = "Удалить";
			this.popupQueryDelete.Click += new System.EventHandler(this.QueryDeleteClick);
			// 
			// popupQuerySeparatorDelete
			// 
			this.popupQuerySeparatorDelete.Name = "popupQuerySeparatorDelete";
			this.popupQuerySeparatorDelete.Size = new System.Drawing.Size(195, 6);
			// 
			// popupQueryProc
			// 
			this.popupQueryProc.Image = Resources.Proc;
			this.popupQueryProc.Name = "popupQueryProc";
			this.popupQueryProc.Size = new System.Drawing.Size(198, 22);
			this.popupQueryProc.Text = "Акцептовать";
			this.popupQueryProc.ToolTipText = "Акцептовать";
			this.popupQueryProc.Click += new System.EventHandler(this.QueryProcClick);
			// 
			// popupQueryUnproc
			// 
			this.popupQueryUnproc.Image = Resources.Unproc;
			this.popupQueryUnproc.Name = "popupQueryUnproc";
			this.popupQueryUnproc.Size = new System.Drawing.Size(198, 22);
			this.popupQueryUnproc.Text = "Отменить акцептацию";
			this.popupQueryUnproc.ToolTipText = "Отменить акцептацию";
			this.popupQueryUnproc.Click += new System.EventHandler(this.QueryUnprocClick);
			// 
			// popupQuerySeparatorUnproc
			// 
			this.popupQuerySeparatorUnproc.Name = "popupQuerySeparatorUnproc";
			this.popupQuerySeparatorUnproc.Size = new System.Drawing.Size(195, 6);
			// 
			// popupQueryExec
			// 
			this.popupQueryExec.Image = Resources.Exec;
			this.popupQueryExec.Name = "popupQueryExec";
			this.popupQueryExec.Size = new System.Drawing.Size(198, 22);
			this.popupQueryExec.Text = "Выполнить";
			this.popupQueryExec.ToolTipText = "Выполнить";
			this.popupQueryExec.Click += new System.EventHandler(this.QueryExecClick);
			// 
			// popupQuerySeparatorExec
			// 
			this.popupQuerySeparatorExec.Name = "popupQuerySeparatorExec";
			this.popupQuerySeparatorExec.Size = new System.Drawing.Size(195, 6);
			// 
			// popupQueryPermissions
			// 
			this.popupQueryPermissions.Image = Resources.Role;
			this.popupQueryPermissions.Name = "popupQueryPermissions";
			this.popupQueryPermissions.Size = new System.Drawing.Size(198, 22);
			this.popupQueryPermissions.Text = "Разрешения";
			this.popupQueryPermissions.ToolTipText = "Разрешения";
			this.popupQueryPermissions.Click += new System.EventHandler(this.QueryPermissionsClick);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.TimerTick);
			// 
			// toolMain
			// 
			this.toolMain.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolMainRefresh});
			this.toolMain.Location = new System.Drawing.Point(0, 0);
			this.toolMain.Name = "toolMain";
			this.toolMain.Padding = new System.Windows.Forms.Padding(0);
			this.toolMain.Size = new System.Drawing.Size(592, 25);
			this.toolMain.TabIndex = 0;
			// 
			// toolMainRefresh
			// 
			this.toolMainRefresh.Image = Resources.Refresh;
			this.toolMainRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolMainRefresh.Name = "toolMainRefresh";
			this.toolMainRefresh.Size = new System.Drawing.Size(81, 22);
			this.toolMainRefresh.Text = "Обновить";
			this.toolMainRefresh.Click += new System.EventHandler(this.MainRefreshClick);
			// 
			// QueriesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(592, 453);
			this.Controls.Add(this.panelLog);
			this.Controls.Add(this.splitterQuery);
			this.Controls.Add(this.panelQuery);
			this.Controls.Add(this.splitterTree);
			this.Controls.Add(this.panelTree);
			this.Controls.Add(this.status);
			this.Controls.Add(this.toolMain);
			this.Name = "QueriesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Гибкие отчеты";
			this.status.ResumeLayout(false);
			this.status.PerformLayout();
			this.panelTree.ResumeLayout(false);
			this.tableTree.ResumeLayout(false);
			this.tableQuery.ResumeLayout(false);
			this.tableQuery.PerformLayout();
			this.toolsQuery.ResumeLayout(false);
			this.toolsQuery.PerformLayout();
			this.panelQuery.ResumeLayout(false);
			this.panelLog.ResumeLayout(false);
			this.tableLog.ResumeLayout(false);
			this.popupQuery.ResumeLayout(false);
			this.toolMain.ResumeLayout(false);
			this.toolMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.StatusStrip status;
		private System.Windows.Forms.ToolStripStatusLabel status0;
		private System.Windows.Forms.Splitter splitterTree;
		private System.Windows.Forms.ImageList images;
		private ralraRex.CommonEx.Bind.UCPanelTitle panelTree;
		private System.Windows.Forms.TableLayoutPanel tableTree;
		private System.Windows.Forms.TableLayoutPanel tableQuery;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridQuery;
		private ralraRex.CommonEx.Bind.UCPanelTitle panelQuery;
		private System.Windows.Forms.Splitter splitterQuery;
		private System.Windows.Forms.ToolStrip toolsQuery;
		private ralraRex.CommonEx.Bind.UCPanelTitle panelLog;
		private System.Windows.Forms.TableLayoutPanel tableLog;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridLog;
		private ralraRex.MetaData.Controls.UCSmartPeriod period;
		private System.Windows.Forms.Label label1;
		private QueryGroupTreeViewBase treeGroup;
		private System.Windows.Forms.ToolStripButton toolQueryAdd;
		private System.Windows.Forms.ToolStripButton toolQueryEdit;
		private System.Windows.Forms.ContextMenuStrip popupQuery;
		private System.Windows.Forms.ToolStripButton toolQueryDelete;
		private System.Windows.Forms.ToolStripMenuItem popupQueryAdd;
		private System.Windows.Forms.ToolStripMenuItem popupQueryEdit;
		private System.Windows.Forms.ToolStripMenuItem popupQueryDelete;
		private System.Windows.Forms.ToolStripSeparator toolQuerySeparatorDelete;
		private System.Windows.Forms.ToolStripButton toolQueryProc;
		private System.Windows.Forms.ToolStripButton toolQueryUnproc;
		private System.Windows.Forms.ToolStripSeparator popupQuerySeparatorDelete;
		private System.Windows.Forms.ToolStripMenuItem popupQueryProc;
		private System.Windows.Forms.ToolStripMenuItem popupQueryUnproc;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ToolStripSeparator toolQuerySeparatorUnproc;
		private System.Windows.Forms.ToolStripButton toolQueryPermissions;
		private System.Windows.Forms.ToolStripSeparator popupQuerySeparatorUnproc;
		private System.Windows.Forms.ToolStripMenuItem popupQueryPermissions;
		private System.Windows.Forms.ToolStrip toolMain;
		private System.Windows.Forms.ToolStripButton toolMainRefresh;
		private System.Windows.Forms.ToolStripButton toolQueryRefresh;
		private System.Windows.Forms.ToolStripSeparator toolQuerySeparatorRefresh;
		private System.Windows.Forms.ToolStripButton toolQueryExec;
		private System.Windows.Forms.ToolStripSeparator toolQuerySeparatorExec;
		private System.Windows.Forms.ToolStripMenuItem popupQueryExec;
		private System.Windows.Forms.ToolStripSeparator popupQuerySeparatorExec;
	}
}
