/*
 * Edits, runs and logs a stored report query in a Windows Forms window. Initialize either opens a
 * query for editing, with a description, three SQL editors and eight parameter slots, or shows the
 * tables of a logged run; Object2Control and Control2Object copy values between the QueryWrapper
 * and the controls. Execution goes through one background thread created in the constructor. It
 * sleeps until Thread.Abort wakes it with the parameter dictionary as abort state, then runs
 * whatever delegate _action holds while a modal QueryExecuteForm shows progress. Results become
 * read-only grids, outcome bits build up in the log's ERROR field, and closing the form runs
 * POST-SQL, saves the log and offers to save edits.
 */
namespace ralraRex.QueryExecutor.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using ralraRex.Interfaces;
    using ralraRex.QueryExecutor.BusinessLogic;
    using ralraRex.QueryExecutor.BusinessObject;

    public class QueryForm : Form
    {
        #region Fields
        /// <summary>
        /// Decides which toolbar and menu commands are visible and enabled; every AllowedX check in
        /// SetControlState and AskAndSave goes through it.
        /// </summary>
        private readonly QueryUserPermissionsHelper _permissions = new QueryUserPermissionsHelper();
        /// <summary>
        /// Parameter dictionary from the last successful ExecClick, keyed
        /// "&lt;P1&gt;".."&lt;P8&gt;"; QueryFormClosing reuses it so POST-SQL sees the same values
        /// as PRE-SQL and SQL.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _parameters;
        private readonly QueryWrapperBl _queryWrapperBl = new QueryWrapperBl();
        /// <summary>
        /// Progress dialog for the run in progress; it exists only while ExecClick or
        /// QueryFormClosing is inside ShowDialog and is disposed and nulled in their finally
        /// blocks.
        /// </summary>
        private QueryExecuteForm _queryExecuteForm;
        private readonly QUERY_LOG_BL _queryLogBl = new QUERY_LOG_BL();
        /// <summary>
        /// Work item for the background thread: Execute or ExecutePost while a run is pending, null
        /// otherwise, so that a later wake-up of the thread does nothing.
        /// </summary>
        private ParameterizedThreadStart _action;
        /// <summary>
        /// Holds the exception from the last failed work item; while it is non-null ThreadFunction
        /// skips _action, and every run start resets it to null.
        /// </summary>
        private Exception _threadException;
        private readonly QUERY_BL _queryBl = new QUERY_BL();
        private QueriesForm _queriesForm;
        /// <summary>
        /// Single long-lived worker thread that is reused for every run by waking it with
        /// Thread.Abort instead of starting a new thread.
        /// </summary>
        private readonly System.Threading.Thread _thread;

        private System.Windows.Forms.RichTextBox _sqlPostText;
        private System.Windows.Forms.RichTextBox _sqlPreText;
        private System.Windows.Forms.RichTextBox _sqlText;
        /// <summary>
        /// Log record of the current run; QueryLog.ERROR collects the outcome bits and
        /// Result.Tables collects every returned table.
        /// </summary>
        private QueryLogWrapper _queryLog;
        private QueryWrapper _query;
        /// <summary>
        /// Set only when the window closes, so ThreadFunction returns and its abort handler lets
        /// the final abort end the thread.
        /// </summary>
        private bool _disposing;
        /// <summary>
        /// True once a run has started in this window; it enables POST-SQL on closing and makes
        /// AskAndSave store the log once and then clear the flag.
        /// </summary>
        private bool _isExec;
        /// <summary>
        /// True for a query opened with Guid.Empty until the first ReloadQuery; AskAndSave then
        /// offers to save even unchanged data and removes the record if the user declines.
        /// </summary>
        private bool _isAdd;
        /// <summary>
        /// Executed marks a window opened from a log; Control2Object then leaves the query
        /// untouched because the editor tabs are removed.
        /// </summary>
        private EEditMode editMode;

        private IContainer components;
        private TableLayoutPanel table;
        private ToolStrip tools;
        private StatusStrip status;
        private ToolStripStatusLabel status0;
        private TabControl tabs;
        private TabPage tabEditor;
        private TabPage tabResults;
        private HorizontalTileContainer tileResults;
        private HorizontalTileContainer tileSql;
        private ToolStripButton toolSave;
        private ToolStripSeparator separatorSave;
        private ToolStripButton toolProc;
        private ToolStripButton toolUnproc;
        private ToolStripSeparator separatorUnproc;
        private ToolStripButton toolExec;
        private ToolStripButton toolCsv;
        private ToolStripSeparator separatorNext;
        private ToolStripButton toolPermissions;
        private ToolStripSeparator separatorCsv;
        private ToolStripButton toolPrev;
        private ToolStripButton toolNext;
        private TabPage tabDescription;
        private TabPage tabParameters;
        private PromptUserControl promptUserControl;
        private TableLayoutPanel tableDescription;
        private Label label1;
        private TextBox textName;
        private Label label2;
        private RichTextBox textNote;
        private ContextMenuStrip popup;
        private ToolStripMenuItem popupSave;
        private ToolStripSeparator popupSaveSeparator;
        private ToolStripMenuItem popupProc;
        private ToolStripMenuItem popupUnproc;
        private ToolStripSeparator popupUnprocSeparator;
        private ToolStripMenuItem popupExec;
        private ToolStripMenuItem popupCsv;
        private ToolStripSeparator popupCsvSeparator;
        private ToolStripMenuItem popupPrev;
        private ToolStripMenuItem popupNext;
        private ToolStripSeparator popupNextSeparator;
        private ToolStripMenuItem popupPermissions;
        private Label label3;
        private Label label4;
        private TextBox textNumber;
        private TextBox textDate;

        #endregion


        #region Constructor
        /// <summary>
        /// Builds the controls, hooks the close events, shows the permissions command only to
        /// administrators and starts the worker thread. The thread has no _action yet, so it goes
        /// straight to its infinite sleep.
        /// </summary>
        public QueryForm()
        {
            this.InitializeComponent();
            this.AddSqlEditors();
            this.Closed += this.QueryFormClosed;
            this.Closing += this.QueryFormClosing;
            // Selecting a result grid changes the row count in the status bar and whether CSV
            // export is allowed, so the control state is recomputed.
            this.tileResults.ControlSelected += (param0, param1) => this.SetControlState();
            this.toolPermissions.Visible = popupPermissions.Visible = _permissions.IsAdmin;

            this._thread = new System.Threading.Thread(ThreadFunction);
            // A background thread does not keep the process alive if the window never closes it.
            this._thread.IsBackground = true;
            this._thread.Priority = ThreadPriority.Lowest;
            this._thread.Start();
        }
        #endregion


        #region Controls
        /// <summary>
        /// Adds PRE-SQL, SQL and POST-SQL panels to tileSql, each a caption docked at the top over
        /// a RichTextBox that fills the rest. The text box is added before the label so that it
        /// sits in front in the z-order and fills only the space the label leaves. The three panels
        /// then get equal heights: with tileSql 377 pixels high each becomes 377 / 3 - 5 = 120.
        /// </summary>
        private void AddSqlEditors()
        {
            // PRE-SQL------------
            Panel panelPreSql = new Panel();
            Label labelPreSql = new Label();
            labelPreSql.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelPreSql.Text = "PRE-SQL";
            labelPreSql.Font = this.Font;
            labelPreSql.Dock = System.Windows.Forms.DockStyle.Top;

            this._sqlPreText = new System.Windows.Forms.RichTextBox();
            _sqlPreText.WordWrap = false;
            _sqlPreText.Multiline = true;
            _sqlPreText.Dock = System.Windows.Forms.DockStyle.Fill;
            _sqlPreText.ForeColor = Color.Blue;
            _sqlPreText.ScrollBars = RichTextBoxScrollBars.Both;
            panelPreSql.Controls.Add(this._sqlPreText);
            panelPreSql.Controls.Add(labelPreSql);
            tileSql.Controls.Add(panelPreSql);

            // SQL------------
            Panel panelSql = new Panel();
            labelPreSql = new Label();
            labelPreSql.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelPreSql.Text = "SQL";
            labelPreSql.Font = this.Font;
            labelPreSql.Dock = System.Windows.Forms.DockStyle.Top;

            this._sqlText = new System.Windows.Forms.RichTextBox();
            _sqlText.WordWrap = false;
            _sqlText.Multiline = true;
            _sqlText.Dock = System.Windows.Forms.DockStyle.Fill;
            _sqlText.ForeColor = Color.Blue;
            _sqlText.ScrollBars = RichTextBoxScrollBars.Both;
            panelSql.Controls.Add(this._sqlText);
            panelSql.Controls.Add(labelPreSql);
            tileSql.Controls.Add(panelSql);

            // POST-SQL------------
            Panel panelPostSql = new Panel();
            labelPreSql = new Label();
            labelPreSql.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelPreSql.Text = "POST-SQL";
            labelPreSql.Font = this.Font;
            labelPreSql.Dock = System.Windows.Forms.DockStyle.Top;

            this._sqlPostText = new System.Windows.Forms.RichTextBox();
            _sqlPostText.WordWrap = false;
            _sqlPostText.Multiline = true;
            _sqlPostText.Dock = System.Windows.Forms.DockStyle.Fill;
            _sqlPostText.ForeColor = Color.Blue;
            _sqlPostText.ScrollBars = RichTextBoxScrollBars.Both;
            panelPostSql.Controls.Add(this._sqlPostText);
            panelPostSql.Controls.Add(labelPreSql);
            tileSql.Controls.Add(panelPostSql);

            // rewrite heights------------
	        panelPostSql.Height = panelSql.Height = panelPreSql.Height = tileSql.Height / 3 - 5;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only the designer-created items such as the context menu; the added
            // editors are disposed as child controls through base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.tools = new System.Windows.Forms.ToolStrip();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.separatorSave = new System.Windows.Forms.ToolStripSeparator();
            this.toolProc = new System.Windows.Forms.ToolStripButton();
            this.toolUnproc = new System.Windows.Forms.ToolStripButton();
            this.separatorUnproc = new System.Windows.Forms.ToolStripSeparator();
            this.toolExec = new System.Windows.Forms.ToolStripButton();
            this.toolCsv = new System.Windows.Forms.ToolStripButton();
            this.separatorCsv = new System.Windows.Forms.ToolStripSeparator();
            this.toolPrev = new System.Windows.Forms.ToolStripButton();
            this.toolNext = new System.Windows.Forms.ToolStripButton();
            this.separatorNext = new System.Windows.Forms.ToolStripSeparator();
            this.toolPermissions = new System.Windows.Forms.ToolStripButton();
            this.status = new System.Windows.Forms.StatusStrip();
            this.status0 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabDescription = new System.Windows.Forms.TabPage();
            this.tableDescription = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textNote = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textNumber = new System.Windows.Forms.TextBox();
            this.textDate = new System.Windows.Forms.TextBox();
            this.tabEditor = new System.Windows.Forms.TabPage();
            this.tileSql = new ralraRex.QueryExecutor.Client.HorizontalTileContainer();
            this.tabParameters = new System.Windows.Forms.TabPage();
            this.promptUserControl = new ralraRex.QueryExecutor.Client.PromptUserControl();
            this.tabResults = new System.Windows.Forms.TabPage();
            this.tileResults = new ralraRex.QueryExecutor.Client.HorizontalTileContainer();
            this.popup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popupSave = new System.Windows.Forms.ToolStripMenuItem();
            this.popupSaveSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.popupProc = new System.Windows.Forms.ToolStripMenuItem();
            this.popupUnproc = new System.Windows.Forms.ToolStripMenuItem();
            this.popupUnprocSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.popupExec = new System.Windows.Forms.ToolStripMenuItem();
            this.popupCsv = new System.Windows.Forms.ToolStripMenuItem();
            this.popupCsvSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.popupPrev = new System.Windows.Forms.ToolStripMenuItem();
            this.popupNext = new System.Windows.Forms.ToolStripMenuItem();
            this.popupNextSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.popupPermissions = new System.Windows.Forms.ToolStripMenuItem();
            this.table.SuspendLayout();
            this.tools.SuspendLayout();
            this.status.SuspendLayout();
            this.tabs.SuspendLayout();
            this.tabDescription.SuspendLayout();
            this.tableDescription.SuspendLayout();
            this.tabEditor.SuspendLayout();
            this.tabParameters.SuspendLayout();
            this.tabResults.SuspendLayout();
            this.popup.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 3;
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.table.Controls.Add(this.tools, 1, 0);
            this.table.Controls.Add(this.status, 1, 2);
            this.table.Controls.Add(this.tabs, 1, 1);
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 3;
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.table.Size = new System.Drawing.Size(592, 453);
            this.table.TabIndex = 0;
            // 
            // tools
            // 
            this.tools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tools.GripMargin = new System.Windows.Forms.Padding(0);
            this.tools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSave,
            this.separatorSave,
            this.toolProc,
            this.toolUnproc,
            this.separatorUnproc,
            this.toolExec,
            this.toolCsv,
            this.separatorCsv,
            this.toolPrev,
            this.toolNext,
            this.separatorNext,
            this.toolPermissions});
            this.tools.Location = new System.Drawing.Point(1, 0);
            this.tools.Name = "tools";
            this.tools.Padding = new System.Windows.Forms.Padding(0);
            this.tools.Size = new System.Drawing.Size(590, 25);
            this.tools.TabIndex = 0;
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Save));
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "Сохранить";
            this.toolSave.Click += new System.EventHandler(this.SaveClick);
            // 
            // separatorSave
            // 
            this.separatorSave.Name = "separatorSave";
            this.separatorSave.Size = new System.Drawing.Size(6, 25);
            // 
            // toolProc
            // 
            this.toolProc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolProc.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Proc));
            this.toolProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolProc.Name = "toolProc";
            this.toolProc.Size = new System.Drawing.Size(23, 22);
            this.toolProc.Text = "Акцептовать";
            this.toolProc.Click += new System.EventHandler(this.ProcClick);
            // 
            // toolUnproc
            // 
            this.toolUnproc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolUnproc.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Unproc));
            this.toolUnproc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolUnproc.Name = "toolUnproc";
            this.toolUnproc.Size = new System.Drawing.Size(23, 22);
            this.toolUnproc.Text = "Отменить акцептацию";
            this.toolUnproc.Click += new System.EventHandler(this.UnprocClick);
            // 
            // separatorUnproc
            // 
            this.separatorUnproc.Name = "separatorUnproc";
            this.separatorUnproc.Size = new System.Drawing.Size(6, 25);
            // 
            // toolExec
            // 
            this.toolExec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolExec.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Exec));
            this.toolExec.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExec.Name = "toolExec";
            this.toolExec.Size = new System.Drawing.Size(23, 22);
            this.toolExec.Text = "Выполнить";
            this.toolExec.Click += new System.EventHandler(this.ExecClick);
            // 
            // toolCsv
            // 
            this.toolCsv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCsv.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ResultsToFile));
            this.toolCsv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCsv.Name = "toolCsv";
            this.toolCsv.Size = new System.Drawing.Size(23, 22);
            this.toolCsv.Text = "Выгрузить в csv";
            this.toolCsv.Click += new System.EventHandler(this.CsvClick);
            // 
            // separatorCsv
            // 
            this.separatorCsv.Name = "separatorCsv";
            this.separatorCsv.Size = new System.Drawing.Size(6, 25);
            // 
            // toolPrev
            // 
            this.toolPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPrev.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ArrowToLeft1));
            this.toolPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrev.Name = "toolPrev";
            this.toolPrev.Size = new System.Drawing.Size(23, 22);
            this.toolPrev.Text = "Предыдущий";
            this.toolPrev.Click += new System.EventHandler(this.PrevClick);
            // 
            // toolNext
            // 
            this.toolNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolNext.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ArrowToRight));
            this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNext.Name = "toolNext";
            this.toolNext.Size = new System.Drawing.Size(23, 22);
            this.toolNext.Text = "Следующий";
            this.toolNext.Click += new System.EventHandler(this.NextClick);
            // 
            // separatorNext
            // 
            this.separatorNext.Name = "separatorNext";
            this.separatorNext.Size = new System.Drawing.Size(6, 25);
            // 
            // toolPermissions
            // 
            this.toolPermissions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPermissions.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Role));
            this.toolPermissions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPermissions.Name = "toolPermissions";
            this.toolPermissions.Size = new System.Drawing.Size(23, 22);
            this.toolPermissions.Text = "Разрешения";
            this.toolPermissions.Click += new System.EventHandler(this.PermissionsClick);
            // 
            // status
            // 
            this.status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status.GripMargin = new System.Windows.Forms.Padding(0);
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status0});
            this.status.Location = new System.Drawing.Point(1, 428);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(590, 25);
            this.status.SizingGrip = false;
            this.status.TabIndex = 1;
            this.status.Text = "statusStrip1";
            // 
            // status0
            // 
            this.status0.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.status0.Name = "status0";
            this.status0.Size = new System.Drawing.Size(575, 20);
            this.status0.Spring = true;
            this.status0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.tabDescription);
            this.tabs.Controls.Add(this.tabEditor);
            this.tabs.Controls.Add(this.tabParameters);
            this.tabs.Controls.Add(this.tabResults);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(1, 25);
            this.tabs.Margin = new System.Windows.Forms.Padding(0);
            this.tabs.Name = "tabs";
            this.tabs.Padding = new System.Drawing.Point(0, 0);
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(590, 403);
            this.tabs.TabIndex = 2;
            // 
            // tabDescription
            // 
            this.tabDescription.Controls.Add(this.tableDescription);
            this.tabDescription.Location = new System.Drawing.Point(4, 22);
            this.tabDescription.Name = "tabDescription";
            this.tabDescription.Size = new System.Drawing.Size(582, 377);
            this.tabDescription.TabIndex = 2;
            this.tabDescription.Text = "Описание";
            this.tabDescription.UseVisualStyleBackColor = true;
            // 
            // tableDescription
            // 
            this.tableDescription.ColumnCount = 4;
            this.tableDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDescription.Controls.Add(this.label1, 0, 1);
            this.tableDescription.Controls.Add(this.textName, 1, 1);
            this.tableDescription.Controls.Add(this.label2, 0, 2);
            this.tableDescription.Controls.Add(this.textNote, 1, 2);
            this.tableDescription.Controls.Add(this.label3, 0, 0);
            this.tableDescription.Controls.Add(this.label4, 2, 0);
            this.tableDescription.Controls.Add(this.textNumber, 1, 0);
            this.tableDescription.Controls.Add(this.textDate, 3, 0);
            this.tableDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableDescription.Location = new System.Drawing.Point(0, 0);
            this.tableDescription.Name = "tableDescription";
            this.tableDescription.RowCount = 3;
            this.tableDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDescription.Size = new System.Drawing.Size(582, 377);
            this.tableDescription.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 34);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 7, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textName
            // 
            this.tableDescription.SetColumnSpan(this.textName, 3);
            this.textName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textName.Location = new System.Drawing.Point(100, 34);
            this.textName.Margin = new System.Windows.Forms.Padding(0, 7, 7, 0);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(475, 20);
            this.textName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 61);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 7, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 316);
            this.label2.TabIndex = 2;
            this.label2.Text = "Описание";
            // 
            // textNote
            // 
            this.textNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableDescription.SetColumnSpan(this.textNote, 3);
            this.textNote.Location = new System.Drawing.Point(100, 61);
            this.textNote.Margin = new System.Windows.Forms.Padding(0, 7, 7, 7);
            this.textNote.MaxLength = 500;
            this.textNote.Name = "textNote";
            this.textNote.Size = new System.Drawing.Size(475, 163);
            this.textNote.TabIndex = 3;
            this.textNote.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 27);
            this.label3.TabIndex = 4;
            this.label3.Text = "Номер:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(178, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 27);
            this.label4.TabIndex = 5;
            this.label4.Text = "Дата создания:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textNumber
            // 
            this.textNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textNumber.Location = new System.Drawing.Point(100, 7);
            this.textNumber.Margin = new System.Windows.Forms.Padding(0, 7, 7, 0);
            this.textNumber.Name = "textNumber";
            this.textNumber.ReadOnly = true;
            this.textNumber.Size = new System.Drawing.Size(68, 13);
            this.textNumber.TabIndex = 6;
            // 
            // textDate
            // 
            this.textDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textDate.Location = new System.Drawing.Point(275, 7);
            this.textDate.Margin = new System.Windows.Forms.Padding(0, 7, 7, 0);
            this.textDate.Name = "textDate";
            this.textDate.ReadOnly = true;
            this.textDate.Size = new System.Drawing.Size(300, 13);
            this.textDate.TabIndex = 7;
            // 
            // tabEditor
            // 
            this.tabEditor.Controls.Add(this.tileSql);
            this.tabEditor.Location = new System.Drawing.Point(4, 22);
            this.tabEditor.Margin = new System.Windows.Forms.Padding(0);
            this.tabEditor.Name = "tabEditor";
            this.tabEditor.Size = new System.Drawing.Size(582, 377);
            this.tabEditor.TabIndex = 0;
            this.tabEditor.Text = "Редактор";
            this.tabEditor.UseVisualStyleBackColor = true;
            // 
            // tileSql
            // 
            this.tileSql.AutoScroll = true;
            this.tileSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileSql.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tileSql.Location = new System.Drawing.Point(0, 0);
            this.tileSql.Margin = new System.Windows.Forms.Padding(4);
            this.tileSql.Name = "tileSql";
            // 
            // tileSql.PanelContainer
            // 
            this.tileSql.PanelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tileSql.PanelContainer.Location = new System.Drawing.Point(0, 0);
            this.tileSql.PanelContainer.Margin = new System.Windows.Forms.Padding(4);
            this.tileSql.PanelContainer.Name = "PanelContainer";
            this.tileSql.PanelContainer.Size = new System.Drawing.Size(582, 65535);
            this.tileSql.PanelContainer.TabIndex = 0;
            this.tileSql.Selected = null;
            this.tileSql.Size = new System.Drawing.Size(582, 377);
            this.tileSql.TabIndex = 1;
            // 
            // tabParameters
            // 
            this.tabParameters.Controls.Add(this.promptUserControl);
            this.tabParameters.Location = new System.Drawing.Point(4, 22);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Size = new System.Drawing.Size(582, 377);
            this.tabParameters.TabIndex = 3;
            this.tabParameters.Text = "Параметры";
            this.tabParameters.UseVisualStyleBackColor = true;
            // 
            // promptUserControl
            // 
            this.promptUserControl.AutoScroll = true;
            this.promptUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.promptUserControl.Location = new System.Drawing.Point(0, 0);
            this.promptUserControl.Margin = new System.Windows.Forms.Padding(0);
            this.promptUserControl.Name = "promptUserControl";
            this.promptUserControl.Size = new System.Drawing.Size(582, 377);
            this.promptUserControl.TabIndex = 0;
            this.promptUserControl.TextBoxWidth = 300;
            // 
            // tabResults
            // 
            this.tabResults.Controls.Add(this.tileResults);
            this.tabResults.Location = new System.Drawing.Point(4, 22);
            this.tabResults.Margin = new System.Windows.Forms.Padding(0);
            this.tabResults.Name = "tabResults";
            this.tabResults.Size = new System.Drawing.Size(582, 377);
            this.tabResults.TabIndex = 1;
            this.tabResults.Text = "Результаты";
            this.tabResults.UseVisualStyleBackColor = true;
            // 
            // tileResults
            // 
            this.tileResults.AutoScroll = true;
            this.tileResults.BackColor = System.Drawing.SystemColors.Window;
            this.tileResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileResults.Location = new System.Drawing.Point(0, 0);
            this.tileResults.Margin = new System.Windows.Forms.Padding(0);
            this.tileResults.Name = "tileResults";
            // 
            // tileResults.PanelContainer
            // 
            this.tileResults.PanelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tileResults.PanelContainer.Location = new System.Drawing.Point(0, 0);
            this.tileResults.PanelContainer.Name = "PanelContainer";
            this.tileResults.PanelContainer.Size = new System.Drawing.Size(582, 65535);
            this.tileResults.PanelContainer.TabIndex = 0;
            this.tileResults.Selected = null;
            this.tileResults.Size = new System.Drawing.Size(582, 377);
            this.tileResults.TabIndex = 0;
            // 
            // popup
            // 
            this.popup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popupSave,
            this.popupSaveSeparator,
            this.popupProc,
            this.popupUnproc,
            this.popupUnprocSeparator,
            this.popupExec,
            this.popupCsv,
            this.popupCsvSeparator,
            this.popupPrev,
            this.popupNext,
            this.popupNextSeparator,
            this.popupPermissions});
            this.popup.Name = "popup";
            this.popup.Size = new System.Drawing.Size(199, 204);
            // 
            // popupSave
            // 
            this.popupSave.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Save));
            this.popupSave.Name = "popupSave";
            this.popupSave.Size = new System.Drawing.Size(198, 22);
            this.popupSave.Text = "Сохранить";
            this.popupSave.ToolTipText = "Сохранить";
            this.popupSave.Click += new System.EventHandler(this.SaveClick);
            // 
            // popupSaveSeparator
            // 
            this.popupSaveSeparator.Name = "popupSaveSeparator";
            this.popupSaveSeparator.Size = new System.Drawing.Size(195, 6);
            // 
            // popupProc
            // 
            this.popupProc.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Proc));
            this.popupProc.Name = "popupProc";
            this.popupProc.Size = new System.Drawing.Size(198, 22);
            this.popupProc.Text = "Акцептовать";
            this.popupProc.Click += new System.EventHandler(this.ProcClick);
            // 
            // popupUnproc
            // 
            this.popupUnproc.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Unproc));
            this.popupUnproc.Name = "popupUnproc";
            this.popupUnproc.Size = new System.Drawing.Size(198, 22);
            this.popupUnproc.Text = "Отменить акцептацию";
            this.popupUnproc.Click += new System.EventHandler(this.UnprocClick);
            // 
            // popupUnprocSeparator
            // 
            this.popupUnprocSeparator.Name = "popupUnprocSeparator";
            this.popupUnprocSeparator.Size = new System.Drawing.Size(195, 6);
            // 
            // popupExec
            // 
            this.popupExec.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Exec));
            this.popupExec.Name = "popupExec";
            this.popupExec.Size = new System.Drawing.Size(198, 22);
            this.popupExec.Text = "Выполнить";
            this.popupExec.Click += new System.EventHandler(this.ExecClick);
            // 
            // popupCsv
            // 
            this.popupCsv.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ResultsToFile));
            this.popupCsv.Name = "popupCsv";
            this.popupCsv.Size = new System.Drawing.Size(198, 22);
            this.popupCsv.Text = "Выгрузить в csv";
            this.popupCsv.Click += new System.EventHandler(this.CsvClick);
            // 
            // popupCsvSeparator
            // 
            this.popupCsvSeparator.Name = "popupCsvSeparator";
            this.popupCsvSeparator.Size = new System.Drawing.Size(195, 6);
            // 
            // popupPrev
            // 
            this.popupPrev.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ArrowToLeft1));
            this.popupPrev.Name = "popupPrev";
            this.popupPrev.Size = new System.Drawing.Size(198, 22);
            this.popupPrev.Text = "Предыдущий";
            this.popupPrev.Click += new System.EventHandler(this.PrevClick);
            // 
            // popupNext
            // 
            this.popupNext.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.ArrowToRight));
            this.popupNext.Name = "popupNext";
            this.popupNext.Size = new System.Drawing.Size(198, 22);
            this.popupNext.Text = "Следующий";
            this.popupNext.Click += new System.EventHandler(this.NextClick);
            // 
            // popupNextSeparator
            // 
            this.popupNextSeparator.Name = "popupNextSeparator";
            this.popupNextSeparator.Size = new System.Drawing.Size(195, 6);
            // 
            // popupPermissions
            // 
            this.popupPermissions.Image = ((System.Drawing.Image)(global::ralraRex.QueryExecutor.Properties.Resources.Role));
            this.popupPermissions.Name = "popupPermissions";
            this.popupPermissions.Size = new System.Drawing.Size(198, 22);
            this.popupPermissions.Text = "Разрешения";
            this.popupPermissions.Click += new System.EventHandler(this.PermissionsClick);
            // 
            // QueryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 453);
            this.ContextMenuStrip = this.popup;
            this.Controls.Add(this.table);
            this.MinimizeBox = false;
            this.Name = "QueryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QueryForm";
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.tabDescription.ResumeLayout(false);
            this.tableDescription.ResumeLayout(false);
            this.tableDescription.PerformLayout();
            this.tabEditor.ResumeLayout(false);
            this.tabParameters.ResumeLayout(false);
            this.tabResults.ResumeLayout(false);
            this.popup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #region Properties

        #endregion

        #region Methods

        #region Gui
        /// <summary>
        /// Opens a query for editing; Guid.Empty marks a new query. The Load result is required to
        /// be non-null, so an unknown id throws. A new query is moved into the group currently
        /// selected in the list window, and a fresh log with MODE "EXEC" is prepared for later
        /// runs. The results tab stays hidden until ExecClick adds it back.
        /// </summary>
        public void Initialize(Guid queryId, QueriesForm queriesForm)
        {
            // The tab is removed so that a query does not show results before its first run in
            // this window; ExecClick adds it back.
            this.tabs.TabPages.Remove(this.tabResults);

            this._isAdd = queryId == Guid.Empty;
            var @object = this._queryBl.Load(queryId);

            if (@object == null)
            {
                throw new Exception(string.Format("Не найден объект \"{0}\"", queryId));
            }

            this._queriesForm = queriesForm;
            this._query = new QueryWrapper(@object);
            this.editMode = EEditMode.View;

            if (this._isAdd)
            {
                this.Text = "Новый отчет";
            }
            else
            {
                this.Text = string.Format("Изменение отчета \"{0}\"", this._query.Query.NAME);
            }

            // Only new queries are regrouped; existing ones keep their stored group.
            if (queryId == Guid.Empty && this._queriesForm != null && this._queriesForm.QueryGroup != null)
            {
                this._queryBl.ChangeGroup(this._queriesForm.QueryGroup.ID_QUERY_GROUP_GLOBAL, this._query.Query.ID_QUERY_GLOBAL);
            }

            this._queryLog = new QueryLogWrapper(
                new QUERY_LOG
                    {
                        ID_QUERY_GLOBAL = this._query.Query.ID_QUERY_GLOBAL,
                        MODE = "EXEC"
                    }, true);

            this.Object2Control();

            // Restores the commands that Initialize(QueryLogWrapper, bool) hides when the same
            // window is reused through Prev/Next; permissions are not included because the
            // constructor sets them by admin rights.
            this.toolSave.Visible = separatorSave.Visible = toolProc.Visible = toolUnproc.Visible = separatorUnproc.Visible = toolExec.Visible = toolCsv.Visible = separatorCsv.Visible = toolPrev.Visible = toolNext.Visible = separatorNext.Visible = true;
            popupSave.Visible = popupSaveSeparator.Visible = popupProc.Visible = popupUnproc.Visible = popupUnprocSeparator.Visible = popupExec.Visible = popupCsv.Visible = popupCsvSeparator.Visible = popupPrev.Visible = popupNext.Visible = popupNextSeparator.Visible = true;

            this.SetControlState();
        }

        /// <summary>
        /// Opens a logged run: only the results tab and the CSV command remain, and the stored
        /// tables are shown first. When exec is true the query's parameters are loaded into the
        /// hidden controls and ExecClick runs it again, which clears the stored grids and shows the
        /// new results in their place.
        /// </summary>
        public void Initialize(QueryLogWrapper queryLog, bool exec)
        {
            this._queryLog = queryLog;

            this.tabs.TabPages.Remove(this.tabDescription);
            this.tabs.TabPages.Remove(this.tabEditor);
            this.tabs.TabPages.Remove(this.tabParameters);

            this.toolCsv.Visible = this.popupCsv.Visible = true;
            this.toolSave.Visible = separatorSave.Visible = toolProc.Visible = toolUnproc.Visible = separatorUnproc.Visible = toolExec.Visible = separatorCsv.Visible = toolPrev.Visible = toolNext.Visible = separatorNext.Visible = toolPermissions.Visible = false;
            popupSave.Visible = popupSaveSeparator.Visible = popupProc.Visible = popupUnproc.Visible = popupUnprocSeparator.Visible = popupExec.Visible = popupCsvSeparator.Visible = popupPrev.Visible = popupNext.Visible = popupNextSeparator.Visible = popupPermissions.Visible = false;

            this.AddResult(queryLog.Result.Tables);

            var @object = this._queryBl.Load(queryLog.QueryLog.ID_QUERY_GLOBAL);

            if (@object == null)
            {
                throw new Exception(string.Format("Не найден объект \"{0}\"", queryLog.QueryLog.ID_QUERY_GLOBAL));
            }

            this._query = new QueryWrapper(@object);
            // Set before ExecClick so that the Control2Object it calls keeps the loaded query
            // instead of copying from the removed editor tabs.
            this.editMode = EEditMode.Executed;

            if (exec)
            {
                this.Text = string.Format("Выполнение отчета \"{0}\"", this._query.Query.NAME);

                this.Object2Control();
                this.ExecClick(null, null);
            }

            this.tileResults.TryAllLocateInWindow();
            this.SetControlState();
        }

        /// <summary>
        /// Fills the controls from _query and always creates eight parameter slots. With three
        /// stored parameters, slots 1 to 3 get their values and slots 4 to 8 stay empty.
        /// </summary>
        private void Object2Control()
        {
            this._sqlPostText.Text = this._query.SqlPost;
            this._sqlPreText.Text = this._query.SqlPre;
            this._sqlText.Text = this._query.Sql;

            this.textNumber.Text = this._query.Query.ID_QUERY.ToString();
            this.textDate.Text = this._query.Query.DATE_CREATED.ToString("dd.MM.yyyy");
            
            this.textName.Text = this._query.Query.NAME;
            this.textNote.Text = this._query.Query.NOTE;
            this.promptUserControl.Clear();

            for (int i = 0; i < 8; i++)
            {
                var value = i < this._query.Parameters.Count ? this._query.Parameters[i] : "";
                this.promptUserControl.Add("Параметр " + (i + 1), value);
            }
        }

        /// <summary>
        /// Copies the controls back into _query, except for a logged run. Blank parameter slots are
        /// dropped and the rest close up, so slots "a", "", "b" become the two parameters "a" and
        /// "b" and are shown as slots 1 and 2 on the next Object2Control.
        /// </summary>
        private void Control2Object()
        {
            if (this.editMode == EEditMode.Executed)
            {
                return;
            }

            this._query.SqlPost = this._sqlPostText.Text;
            this._query.SqlPre = this._sqlPreText.Text;
            this._query.Sql = this._sqlText.Text;

            this._query.Query.NAME = this.textName.Text;
            this._query.Query.NOTE = this.textNote.Text;

            this._query.Parameters.Clear();

            for (int i = 0; i < this.promptUserControl.Count; i++)
            {
                if (this.promptUserControl[i] != "")
                {
                    this._query.Parameters.Add(this.promptUserControl[i]);
                }
            }

        }

        /// <summary>
        /// Builds one numbered list of every missing field and throws it as a single Exception
        /// message. Only the first failure selects its tab and takes focus, because later failures
        /// find errors non-empty and only add a line break. SQL counts as missing only when PRE-SQL
        /// is blank as well, so a query made only of PRE-SQL passes.
        /// </summary>
        private void ValidControls()
        {
            var errors = new StringBuilder();
            var count = 0;

            if (this.textName.Text == null || this.textName.Text.Trim() == "")
            {
                if (errors.Length > 0)
                {
                    errors.Append(Environment.NewLine);
                }
                else
                {
                    this.tabs.SelectedTab = this.tabDescription;
                    this.textName.Focus();
                }

                errors.AppendFormat("{0}. Не заполнено поле \"Наименование\"", ++count);
            }

            if (this.textNote.Text == null || this.textNote.Text.Trim() == "")
            {
                if (errors.Length > 0)
                {
                    errors.Append(Environment.NewLine);
                }
                else
                {
                    this.tabs.SelectedTab = this.tabDescription;
                    this.textNote.Focus();
                }

                errors.AppendFormat("{0}. Не заполнено поле \"Описание\"", ++count);
            }

            if ((this._sqlPreText.Text == null || this._sqlPreText.Text.Trim() == ""))
            {

                if ((this._sqlText.Text == null || this._sqlText.Text.Trim() == ""))
                {
                    if (errors.Length > 0)
                    {
                        errors.Append(Environment.NewLine);
                    }
                    else
                    {
                        this.tabs.SelectedTab = this.tabEditor;
                        this._sqlText.Focus();
                    }

                    errors.AppendFormat("{0}. Не заполнено поле \"SQL\"", ++count);
                }
            }

            if (errors.Length > 0)
            {
                throw new Exception(errors.ToString());
            }
        }
        #endregion

        #region Action
        /// <summary>
        /// Validates, copies the controls into the query and stores it only if IsChanged reports a
        /// change; the group is saved first. Any exception, including validation errors, is shown
        /// in a message box rather than passed on.
        /// </summary>
        private void Save()
        {
            try
            {
                this.ValidControls();
                this.Control2Object();

                if (this._query.IsChanged())
                {
                    this._queriesForm.SaveGroup();
                    this._queryBl.Save(this._query);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Reloads even when Save showed an error, so that the wrapper and the toolbar match the
        /// stored record.
        /// </summary>
        private void SaveClick(object sender, EventArgs e)
        {
            this.Save();

            this.ReloadQuery();
        }

        /// <summary>
        /// Proc and Unproc change the stored STATE; the reload makes SetControlState see the new
        /// state ("PROC" locks the editors and allows Exec and Unproc, "SAVE" allows Proc).
        /// </summary>
        private void ProcClick(object sender, EventArgs e)
        {
            this._queryBl.Proc(this._query.Query.ID_QUERY_GLOBAL);

            this.ReloadQuery();
        }

        private void UnprocClick(object sender, EventArgs e)
        {
            this._queryBl.Unproc(this._query.Query.ID_QUERY_GLOBAL);

            this.ReloadQuery();
        }

        /// <summary>
        /// Replaces _query with a fresh copy from the store and refreshes the commands; the editors
        /// are not refilled from it. Clearing _isAdd means a query that was saved once is no longer
        /// removed when the user declines to save on close.
        /// </summary>
        private void ReloadQuery()
        {
            var obj = this._queryBl.Load(this._query.Query.ID_QUERY_GLOBAL);

            if (obj == null)
            {
                throw new Exception(string.Format("Не найден объект \"{0}\"", this._query.Query.ID_QUERY_GLOBAL));
            }

            this._query = new QueryWrapper(obj);

            this.SetControlState();
            this._isAdd = false;
        }

        /// <summary>
        /// Asks for parameters (null means the user cancelled) and then runs PRE-SQL and SQL on the
        /// worker thread behind the modal progress dialog. The dialog's Shown event wakes the
        /// thread with the parameters. Execute closes the dialog on success, and a user close goes
        /// through QueryExecuteFormClosedPreSql. ShowDialog returns only after one of the two, then
        /// the error location is reported and the layout and commands are refreshed.
        /// </summary>
        private void ExecClick(object sender, EventArgs e)
        {
            var parameters = this.GetParametersFromUser();

            if (parameters == null)
            {
                return;
            }

            _parameters = parameters;
            this._isExec = true;

            this.tileResults.ClearContainer();

            if (!tabs.TabPages.Contains(tabResults))
            {
                tabs.TabPages.Add(tabResults);
            }

            this.tabs.SelectedTab = this.tabResults;

            // When both texts are empty the results tab has already been cleared and selected, but
            // nothing is run and ERROR keeps its old value.
            if (string.IsNullOrEmpty(this._query.SqlPre) && string.IsNullOrEmpty(this._query.Sql))
            {
                return;
            }

            try
            {
                this._action = this.Execute;
                this._threadException = null;
                // 255 marks a run that has not started; Execute resets it to 0 when the thread
                // actually picks up the work.
                this._queryLog.QueryLog.ERROR = 255;

                this._queryExecuteForm = new QueryExecuteForm { IsStart = true };
                this._queryExecuteForm.Closed += this.QueryExecuteFormClosedPreSql;
                // Abort only wakes the sleeping worker: ThreadFunction catches the abort, takes
                // the dictionary from ExceptionState as the argument and calls _action with it.
                // Waiting for Shown ensures the dialog exists before the worker calls its Add and
                // Invoke.
                this._queryExecuteForm.Shown += (param0, param1) => this._thread.Abort(parameters);
                this._queryExecuteForm.ShowDialog();

                // Only an ERROR of exactly 0, 1 or 2 gives a location; a run with PRE-SQL and SQL
                // both successful leaves 0 | 2 | 16 = 18, which maps to "" and shows no message.
                var location = GetErrorLocation();

                if (location != "")
                {
                    ShowError(string.Format("Ошибка при выполнении [{0}]{1}Сообщите разработчику отчета", location, Environment.NewLine));
                }

                this.tileResults.TryAllLocateInWindow();
                this.SetControlState();
            }
            finally
            {
                this._queryExecuteForm.Dispose();
                this._queryExecuteForm = null;
            }
        }

        private string GetErrorLocation()
        {
            switch (this._queryLog.QueryLog.ERROR)
            {
                case 0: return "PRE-SQL";
                case 1: return "SQL";
                case 2: return "POST-SQL";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Runs when the user closes the progress dialog before Execute unsubscribes this handler.
        /// TaskCount 0 or 1 adds bits 8 and 64, and 2 adds only 64. The action is then cleared and
        /// the worker aborted, which interrupts the running statement; because _disposing is false
        /// the abort is reset and the thread goes back to sleep.
        /// </summary>
        private void QueryExecuteFormClosedPreSql(object sender, EventArgs e)
        {
            if (this._queryExecuteForm.TaskCount == 0 || this._queryExecuteForm.TaskCount == 1)
            {
                this._queryLog.QueryLog.ERROR |= 8;
                this._queryLog.QueryLog.ERROR |= 64;
            }
            else if (this._queryExecuteForm.TaskCount == 2)
                {
                    this._queryLog.QueryLog.ERROR |= 64;
                }

            this._threadException = null;
            this._action = null;
            this._thread.Abort();

            var mode = (QueryExecuteResultMode)this._queryLog.QueryLog.ERROR;

            var hasErrors = (mode & QueryExecuteResultMode.PreError) == QueryExecuteResultMode.PreError ||
                   (mode & QueryExecuteResultMode.SqlError) == QueryExecuteResultMode.SqlError;

            if (hasErrors)
            {
                ShowError("При выполнении отчета произошла ошибка");
            }
        }

        /// <summary>
        /// Runs on the worker thread. It clears the log's tables and sets ERROR to 0, then runs
        /// PRE-SQL, adding 4 on failure or 2 on success; SQL runs only after PRE-SQL succeeded,
        /// adding 32 or 16. Grids are created on the UI thread through Invoke, which works because
        /// the UI thread is pumping messages inside ShowDialog.
        /// </summary>
        private void Execute(object args)
        {
            var parameters = (Dictionary<string, string>)args;

            this._queryLog.Result.Tables.Clear();

            this._queryLog.QueryLog.ERROR = 0;

            var tables = new List<DataTable>();
            bool error;
            // SetControlState marshals itself to the UI thread because this runs on the worker.
            var preSql = this.ExecutePreSql(parameters, out error); this.SetControlState();

            tables.AddRange(preSql);
            this._queryLog.Result.Tables.AddRange(preSql);

            if (error)
            {
                this._queryLog.QueryLog.ERROR |= 4;
            }
            else
            {
                this._queryLog.QueryLog.ERROR |= 2;

                var sql = this.ExecuteSql(parameters, out error);
                tables.AddRange(sql);
                this._queryLog.Result.Tables.AddRange(sql);

                if (error)
                {
                    this._queryLog.QueryLog.ERROR |= 32;
                }
                else
                {
                    this._queryLog.QueryLog.ERROR |= 16;
                }
            }

            this.Invoke(new MethodInvoker(() => this.AddResult(tables)));

            // The handler is removed before closing so that a normal close is not treated as a
            // user cancel, which would abort this same thread.
            this._queryExecuteForm.Closed -= this.QueryExecuteFormClosedPreSql;
            this._threadException = null;
            this._action = null;

            // The dialog belongs to the UI thread, so Close is called through its Invoke rather
            // than directly.
            ThreadStart fn = _queryExecuteForm.Close;

            QueryExecutorUtils.Wait(1000);
            _queryExecuteForm.Invoke(fn);
        }

        /// <summary>
        /// Returns no tables and no error when PRE-SQL is blank, without touching its log times or
        /// the progress list. Otherwise it writes a start row and then a finish row with the result
        /// mode, both under the same "PRE-SQL" label, into the progress dialog.
        /// </summary>
        private DataTable[] ExecutePreSql(Dictionary<string, string> parameters, out bool error)
        {
            if (string.IsNullOrEmpty(this._query.SqlPre))
            {
                error = false;
                return new DataTable[0];
            }

            this._queryLog.QueryLog.DATE_FROM_PRE = DateTime.Now;
            this._queryExecuteForm.Add("PRE-SQL", this._queryLog.QueryLog.DATE_FROM_PRE, DateTime.MinValue, QueryExecuteMode.Execute);

            var tables = this._queryWrapperBl.Execute(this._query.SqlPre, parameters, this._queryExecuteForm, out error);

            this._queryLog.QueryLog.DATE_TO_PRE = DateTime.Now;

            var mode = error ? QueryExecuteMode.Error : QueryExecuteMode.Success;
            this._queryExecuteForm.Add("PRE-SQL", this._queryLog.QueryLog.DATE_FROM_PRE, this._queryLog.QueryLog.DATE_TO_PRE, mode);

            return tables;
        }

        /// <summary>
        /// Same two-row progress pattern as PRE-SQL but always runs, so a blank SQL text is still
        /// passed to Execute; the times go into DATE_FROM and DATE_TO.
        /// </summary>
        private DataTable[] ExecuteSql(Dictionary<string, string> parameters, out bool error)
        {
            this._queryLog.QueryLog.DATE_FROM = DateTime.Now;
            this._queryExecuteForm.Add("SQL", this._queryLog.QueryLog.DATE_FROM, DateTime.MinValue, QueryExecuteMode.Execute);

            var tables = this._queryWrapperBl.Execute(this._query.Sql, parameters, this._queryExecuteForm, out error);

            this._queryLog.QueryLog.DATE_TO = DateTime.Now;

            var mode = error ? QueryExecuteMode.Error : QueryExecuteMode.Success;
            this._queryExecuteForm.Add("SQL", this._queryLog.QueryLog.DATE_FROM, this._queryLog.QueryLog.DATE_TO, mode);

            return tables;
        }

        /// <summary>
        /// Called only from ExecutePost; fills DATE_FROM_POST and DATE_TO_POST and reports under
        /// the "POST-SQL" label.
        /// </summary>
        private DataTable[] ExecutePostSql(Dictionary<string, string> parameters, out bool error)
        {
            this._queryLog.QueryLog.DATE_FROM_POST = DateTime.Now;
            this._queryExecuteForm.Add("POST-SQL", this._queryLog.QueryLog.DATE_FROM_POST, DateTime.MinValue, QueryExecuteMode.Execute);

            var tables = this._queryWrapperBl.Execute(this._query.SqlPost, parameters, this._queryExecuteForm, out error);

            this._queryLog.QueryLog.DATE_TO_POST = DateTime.Now;

            var mode = error ? QueryExecuteMode.Error : QueryExecuteMode.Success;
            this._queryExecuteForm.Add("POST-SQL", this._queryLog.QueryLog.DATE_FROM_POST, this._queryLog.QueryLog.DATE_TO_POST, mode);

            return tables;
        }

        /// <summary>
        /// Makes one read-only grid per DataTable, in order, and appends each to tileResults; a
        /// null collection adds nothing. A list of tables from Execute and the stored tables of a
        /// log both pass through here.
        /// </summary>
        private void AddResult(System.Collections.IEnumerable tables)
        {
            if (tables == null)
            {
                return;
            }

            foreach (DataTable table in tables)
            {
                var grid = new DataGridView();

                // Cell format errors are swallowed by GridDataError instead of raising the default
                // error dialog.
                grid.DataError += GridDataError;
                grid.BackColor = Color.FromKnownColor(KnownColor.Window);
                grid.BorderStyle = BorderStyle.Fixed3D;
                grid.BackgroundColor = grid.BackColor;
                grid.RowPostPaint += GridRowPostPaint;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToAddRows = false;
                grid.DataSource = table;
                grid.ReadOnly = true;

                this.tileResults.AddControl(grid);
            }
        }

        private static void GridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// Draws the 1-based row number in the row header, centered vertically and right-aligned
        /// with a 3-pixel margin. Example: a row at Y 40 and 22 high with text 13 high gives top =
        /// 40 + (22 - 13) / 2 = 44 in integer division; a 41-pixel header and 8-pixel-wide text
        /// give left = max(3, 33) - 3 = 30. Text wider than the header is placed at 0.
        /// </summary>
        private static void GridRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var grid = sender as DataGridView;

            // Nothing is drawn when row headers are hidden.
            if (grid == null || !grid.RowHeadersVisible)
            {
                return;
            }

            var rowString = (e.RowIndex + 1).ToString();
            var size = e.Graphics.MeasureString(rowString, e.InheritedRowStyle.Font);

            var top = e.RowBounds.Location.Y + (int) (e.RowBounds.Height - Math.Round(size.Height)) / 2;
            var left = Math.Max(3, grid.RowHeadersWidth - (int) size.Width) - 3;

            var bounds = new RectangleF(new PointF(left, top), size);

            // The text color follows the selection color only when the row state equals Selected
            // exactly.
            var color = e.State == DataGridViewElementStates.Selected
                            ? e.InheritedRowStyle.SelectionForeColor
                            : e.InheritedRowStyle.ForeColor;

            var brush = new SolidBrush(color);
            e.Graphics.DrawString(rowString, e.InheritedRowStyle.Font, brush, bounds);
        }

        /// <summary>
        /// Returns an empty dictionary without showing a dialog when the query has no parameters,
        /// and null when the user cancels. Otherwise it builds keys "&lt;P1&gt;" to "&lt;P8&gt;"
        /// from the eight dialog values, even when fewer parameters are defined. Control2Object
        /// runs first so that unsaved parameter edits are what the dialog shows.
        /// </summary>
        private Dictionary<string, string> GetParametersFromUser()
        {
            using (var form = new QueryParameters())
            {
                this.Control2Object();

                var parameters = new Dictionary<string, string>();

                if (this._query.Parameters.Count == 0)
                {
                    return parameters;
                }

                form.Initialize(this._query.Parameters);
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                for (var i = 0; i < 8; i++)
                {
                    var key = string.Format("<P{0}>", i+1);
                    var value = form.GetValue(i);

                    parameters.Add(key, value);
                }

                return parameters;
            }
        }

        /// <summary>
        /// Exports the table behind the selected result grid; it does nothing if no grid is
        /// selected or its source is not a DataTable. The default file name is the query name with
        /// spaces removed, "Sales by month" giving "Salesbymonth", or "query" when the name is
        /// blank. SaveToCsv returns an exception instead of throwing, and it is thrown here.
        /// </summary>
        private void CsvClick(object sender, EventArgs e)
        {
            var grid = tileResults.Selected as DataGridView;

            if (grid == null)
            {
                return;
            }

            var table = grid.DataSource as DataTable;
            if (table == null)
            {
                return;
            }

            using (var dialog = new SaveFileDialog())
            {
                dialog.FileName = (this._query.Query.NAME != null && this._query.Query.NAME.Trim() != "" ? this._query.Query.NAME.Replace(" ", "") : "query");
                dialog.Title = "Выгрузка данных в csv";
                dialog.Filter = "Файлы csv|*.csv";
                dialog.CheckPathExists = true;
                dialog.DefaultExt = ".csv";
                dialog.AddExtension = true;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var error = this._queryWrapperBl.SaveToCsv(dialog.FileName, table);

                if (error != null)
                {
                    throw error;
                }
            }
        }

        /// <summary>
        /// Edits role permissions for the current query in a dialog and stores them only when the
        /// dialog returns OK; the note shows group name and query name.
        /// </summary>
        private void PermissionsClick(object sender, EventArgs e)
        {
            using (var form = new PermissionsForm())
            {
                form.Source = this._queryBl.LoadRolePermissions(this._query.Query.ID_QUERY_GLOBAL);
                form.Note = string.Format("Класс:\t{0}\r\n\r\nОтчет:\t{1}", this._query.Query.GROUP_NAME, this._query.Query.NAME);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    this._queryBl.SavePermissions(form.Source);
                }
            }
        }

        /// <summary>
        /// Moves to the previous query of the list window. The current query is offered for saving
        /// (and its run log stored) before the same window is reinitialized with the neighbor.
        /// Nothing happens without a list window or when QueryPrev returns null.
        /// </summary>
        private void PrevClick(object sender, EventArgs e)
        {
            if (this._queriesForm == null)
            {
                return;
            }

            var prev = this._queriesForm.QueryPrev();

            if (prev == null)
            {
                return;
            }

            this.AskAndSave();
            this.Initialize(prev.ID_QUERY_GLOBAL, this._queriesForm);
        }

        /// <summary>
        /// Mirror of PrevClick using QueryNext.
        /// </summary>
        private void NextClick(object sender, EventArgs e)
        {
            if (this._queriesForm == null)
            {
                return;
            }

            var next = this._queriesForm.QueryNext();

            if (next == null)
            {
                return;
            }

            this.AskAndSave();
            this.Initialize(next.ID_QUERY_GLOBAL, this._queriesForm);
        }

        /// <summary>
        /// User cancel during POST-SQL: adds bit 512 and aborts the worker the same way as the
        /// PRE-SQL cancel.
        /// </summary>
        private void QueryExecuteFormClosedPost(object sender, EventArgs e)
        {
            this._queryLog.QueryLog.ERROR |= 512;

            this._threadException = null;
            this._action = null;
            this._thread.Abort();
        }

        /// <summary>
        /// Runs POST-SQL before the window closes, but only after a run in this window and when the
        /// query has POST-SQL text. It takes the current editor text, so unsaved POST-SQL edits are
        /// what runs, and it reuses the last run's parameters. The same wake-by-abort and modal
        /// dialog pattern as ExecClick is used, with QueryExecuteFormClosedPost handling a user
        /// cancel.
        /// </summary>
        private void QueryFormClosing(object sender, CancelEventArgs e)
        {
            if (!this._isExec || this._queryLog == null || this._query == null || string.IsNullOrEmpty(this._query.SqlPost))
            {
                return;
            }

            if (!this.tabs.TabPages.Contains(this.tabResults))
            {
                this.tabs.TabPages.Add(this.tabResults);
            }

            this.tabs.SelectedTab = this.tabResults;

            try
            {
                this._action = this.ExecutePost;
                this._threadException = null;

                this._query.SqlPost = this._sqlPostText.Text;
                
                this._queryExecuteForm = new QueryExecuteForm { IsStart = true };
                this._queryExecuteForm.Closed += this.QueryExecuteFormClosedPost;
                this._queryExecuteForm.Shown += (param0, param1) => this._thread.Abort(this._parameters);
                this._queryExecuteForm.ShowDialog();

                var location = GetErrorLocation();

                if (location != "")
                {
                    ShowError(string.Format("Ошибка при выполнении [{0}]{1}Сообщите разработчику отчета", location, Environment.NewLine));
                }

                this.tileResults.TryAllLocateInWindow();
                this.SetControlState();
            }
            finally
            {
                this._queryExecuteForm.Dispose();
                this._queryExecuteForm = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread; the POST-SQL tables are appended to the log after the earlier
        /// ones. A failure adds 256, shows a warning from this thread and closes the dialog at
        /// once; success adds 128 and closes it after the same pause Execute uses. In both paths
        /// the cancel handler is removed before the dialog is closed.
        /// </summary>
        private void ExecutePost(object args)
        {
            var parameters = (Dictionary<string, string>)args;

            bool error;
            var results = this.ExecutePostSql(parameters, out error);

            this._queryLog.Result.Tables.AddRange(results);

            if (error)
            {
                this._queryLog.QueryLog.ERROR |= 256;
                ShowError("Внимание! POST SQL запрос отработал с ошибкой. Обратитесь к разработчику отчёта.");

                this._queryExecuteForm.Closed -= this.QueryExecuteFormClosedPost;
                this._threadException = null;
                this._action = null;

                ThreadStart t = this._queryExecuteForm.Close;
                this._queryExecuteForm.Invoke(t);

                return;
            }

            this._queryLog.QueryLog.ERROR |= 128;

            this._queryExecuteForm.Closed -= this.QueryExecuteFormClosedPost;
            this._threadException = null;
            this._action = null;

            ThreadStart fn = _queryExecuteForm.Close;

            QueryExecutorUtils.Wait(1000);
            _queryExecuteForm.Invoke(fn);
        }

        /// <summary>
        /// Runs after QueryFormClosing. _disposing is set before the abort so that ThreadFunction
        /// does not reset it and the worker ends. The log and query edits are then offered for
        /// saving, and the list window refreshes to show any changes.
        /// </summary>
        private void QueryFormClosed(object sender, EventArgs e)
        {
            this._disposing = true;
            this._thread.Abort();

            this.AskAndSave();

            if (this._queriesForm != null)
            {
                this._queriesForm.RefreshQueries();
            }
        }

        /// <summary>
        /// Stores the run log once per run, then copies the controls into the query. It asks to
        /// save only when the query is new or changed and the user may save it. For a new query,
        /// answering No removes its record by global id, so declining discards it.
        /// </summary>
        private void AskAndSave()
        {
            if (this._query == null)
            {
                return;
            }

            if (this._queryLog != null && this._isExec)
            {
                this._isExec = false;
                this._queryLogBl.Save(this._queryLog);
            }

            this.Control2Object();

            if ((!this._isAdd && !this._query.IsChanged()) || !this._permissions.AllowedSave(this._query))
            {
                return;
            }

            if (MessageBox.Show("Сохранить изменения ?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Save();
            }
            else
            {
                if (this._isAdd)
                {
                    this._queryBl.Remove(this._query.Query.ID_QUERY_GLOBAL);
                }
            }
        }
        #endregion

        #region ControlPanel
        /// <summary>
        /// Recomputes enabled commands and the status text from _query, _queryLog and the selected
        /// grid; _queryLog must already be set when this runs. A call from the worker thread is
        /// re-sent to the UI thread. Accepted queries ("PROC") lock the editors and may be run or
        /// unaccepted; saved ones ("SAVE") may be accepted. CSV export needs a selected grid and no
        /// PreError or SqlError bit in ERROR.
        /// </summary>
        private void SetControlState()
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.SetControlState));
                return;
            }

            this.tableDescription.Enabled = this.tileSql.Enabled = this.promptUserControl.Enabled = this._query == null || this._query.Query.STATE != "PROC";

            this.toolSave.Enabled = popupSave.Enabled = this._permissions.AllowedSave(this._query);
            this.toolExec.Enabled = popupExec.Enabled = this._permissions.AllowedExec(this._query) && this._query.Query.STATE == "PROC";
            this.toolPrev.Enabled = popupPrev.Enabled = this._queriesForm != null && this._queriesForm.CanQueryPrev();
            this.toolNext.Enabled = popupNext.Enabled = this._queriesForm != null && this._queriesForm.CanQueryNext();
            this.toolProc.Enabled = popupProc.Enabled = this._permissions.AllowedProc(this._query) && this._query.Query.STATE == "SAVE";
            this.toolUnproc.Enabled = popupUnproc.Enabled = this._permissions.AllowedUnproc(this._query) && this._query.Query.STATE == "PROC";

            var grid = this.tileResults.Selected as DataGridView;
            var mode = (QueryExecuteResultMode)this._queryLog.QueryLog.ERROR;
            var hasErrors = (mode & QueryExecuteResultMode.PreError) == QueryExecuteResultMode.PreError ||
                       (mode & QueryExecuteResultMode.SqlError) == QueryExecuteResultMode.SqlError;

            this.toolCsv.Enabled = popupCsv.Enabled = grid != null && this._query != null && !hasErrors;

            // With a grid selected the status shows its row count; otherwise it shows the
            // signature check from QueryWrapper.Correct, or "no data" when there is no query.
            if (grid != null)
            {
                status0.ForeColor = Color.DarkGreen;
                status0.Text = string.Format("Количество строк: {0}", ((DataTable)grid.DataSource).Rows.Count);
            }
            else
            {
                if (this._query == null)
                {
                    status0.ForeColor = Color.DarkGreen;
                    status0.Text = "Нет данных";
                }
                else
                {
                    if (this._query.Correct)
                    {
                        status0.ForeColor = Color.DarkGreen;
                        status0.Text = "Цифровая подпись верна";
                    }
                    else
                    {
                        status0.ForeColor = Color.DarkRed;
                        status0.Text = "Цифровая подпись неверна";
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Worker loop: run the pending action if there is one and no earlier exception, then sleep
        /// until aborted. Each abort is caught, its ExceptionState becomes the argument for the
        /// next pass, and ResetAbort keeps the thread alive unless the window is closing. Other
        /// exceptions are stored in _threadException and the loop sleeps again.
        /// </summary>
        private void ThreadFunction(object args)
        {
            while (true)
            {
                if (this._disposing)
                {
                    return;
                }

                try
                {
                    if (this._action != null && this._threadException == null)
                    {
                        this._action.Invoke(args);
                    }

                    // The infinite sleep is left only by an abort; a finished action therefore
                    // waits here for the next run.
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
                catch (ThreadAbortException e)
                {
                    args = e.ExceptionState;

                    if (!this._disposing)
                    {
                        Thread.ResetAbort();
                    }
                }
                catch (Exception exception)
                {
                    this._threadException = exception;
                }
            }
        }

        /// <summary>
        /// Blank or null messages are ignored, so callers can pass an exception message without
        /// checking it first.
        /// </summary>
        private static void ShowError(string message)
        {
            if (message != null && message.Trim() != "")
            {
                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
