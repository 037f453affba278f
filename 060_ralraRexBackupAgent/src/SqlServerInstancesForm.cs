/*
 * A Windows Forms settings dialog for choosing SQL Server instances, ticking the databases to
 * configure on each, editing the update host and port, and showing the agent's connection state.
 * The constructor loads everything from the settings object. If that object is also a service, the
 * form subscribes to connection changes and reloads its data once, when the state first leaves
 * Offline. Selecting an instance gets credentials, either stored or from FormAuthorization, tests
 * them, and then fetches databases through a delegate's BeginInvoke. AsyncShared and AsyncState
 * act as a generation counter, so results that belong to an earlier selection are thrown away.
 * Syncronized carries that work back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.BackupAgent
{
    public class SqlServerInstancesForm : Form
    {
        #region Fields

        private readonly IBackupAgentCachedSettings _settings;
        /// <summary>
        /// Last known connection state, compared with the new one in OnConnectionStateChanged to
        /// detect the switch from Offline to online.
        /// </summary>
        private BackupAgentConnectionState _state;
        /// <summary>
        /// Makes sure the reconnect reload runs at most once; it is already true when the form
        /// opens online.
        /// </summary>
        private bool _refreshed;
        /// <summary>
        /// The same object as _settings when it implements IBackupAgentService, otherwise null;
        /// null means no connection text, no subscription and no reset on cancel.
        /// </summary>
        private readonly IBackupAgentService _service;
        /// <summary>
        /// Generation counter, bumped by each clear of the trees so that pending database fetches
        /// become stale.
        /// </summary>
        private readonly AsyncShared _shared = new AsyncShared();

        #endregion

        #region Constructor

        public SqlServerInstancesForm(IBackupAgentCachedSettings settings)
        {
            _settings = settings;
            _service = settings as IBackupAgentService;
            // Without a service the state stays Offline and _refreshed stays false, but no event
            // will ever arrive to change them.
            _state = _service == null ? BackupAgentConnectionState.Offline : _service.ConnectionState;
            _refreshed = _state != BackupAgentConnectionState.Offline;
            InitializeComponent();
            RefreshConnectionLabel();
            RefreshData();
            // Subscribed only after the controls exist and are filled; Dispose removes the handler
            // so the service stops calling into a closed form.
            if (_service != null) _service.ConnectionStateChanged += OnConnectionStateChanged;
        }

        #endregion

        #region Methods - constructors

        protected override void Dispose(bool disposing)
        {
            if (_service != null) _service.ConnectionStateChanged -= OnConnectionStateChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods - event handlers

        /// <summary>
        /// May run off the UI thread, so all control access goes through Syncronized. The reload
        /// flag is computed before _state is overwritten: Offline→Remote reloads, but a later
        /// Remote→Offline→Remote does not, because _refreshed is already true.
        /// </summary>
        private void OnConnectionStateChanged(EventArgs obj)
        {
            var state = _service.ConnectionState;
            var refresh = _state == BackupAgentConnectionState.Offline && state != BackupAgentConnectionState.Offline && !_refreshed;
            _state = state;
            Syncronized(this, RefreshConnectionLabel);
            if (refresh)
            {
                Syncronized(this, RefreshData);
                // Set right away, although RefreshData is only queued with BeginInvoke and runs
                // later.
                _refreshed = true;
            }
        }

        /// <summary>
        /// The text is empty without a service, shows only the port for the in-process
        /// BackupAgentService, and host:port otherwise; the colour follows _state, and an unknown
        /// state throws.
        /// </summary>
        private void RefreshConnectionLabel()
        {
            var message = string.Empty;
            if (_service != null)
            {
                if (_service is BackupAgentService)
                {
                    message = "Встроенный сервер:" + _service.ServiceUri.Port.ToString("0");
                }
                else
                {
                    message = "Подключение к " + _service.ServiceUri.Host + ":" + _service.ServiceUri.Port.ToString("0");
                }
            }
            label4.Text = message;
            switch (_state)
            {
                case BackupAgentConnectionState.Offline:
                    label4.ForeColor = Color.Gray;
                    break;
                case BackupAgentConnectionState.Localhost:
                    label4.ForeColor = Color.Black;
                    break;
                case BackupAgentConnectionState.Remote:
                    label4.ForeColor = Color.Blue;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }

        private void RefreshData()
        {
            tbHost.Text = _settings.UpdateHost;
            nbPort.Value = _settings.UpdatePort;
            RefreshInstances();
        }

        /// <summary>
        /// Set comes before clearing, so a fetch still in flight cannot add nodes to the emptied
        /// database tree. Null Instances counts as empty, and an empty list gets a single
        /// placeholder node.
        /// </summary>
        private void RefreshInstances()
        {
            _shared.Set();
            tvInstances.Nodes.Clear();
            tvDatabases.Nodes.Clear();
            foreach (var inst in _settings.Instances ?? new SqlServerInstance[0])
            {
                var node = CreateInstanceNode(inst);
                tvInstances.Nodes.Add(node);
            }
            if (tvInstances.Nodes.Count == 0)
            {
                tvInstances.Nodes.Add(CreateInstanceNode(null));
            }
        }

        private TreeNode CreateInstanceNode(SqlServerInstance inst)
        {
            // The placeholder's null Tag is what CurrentInstance and tvDatabases_BeforeCheck use
            // to recognise it.
            var text = inst == null ? "На сервере не найдены установленные экземпляры" : inst.Description;
            return new TreeNode(text) { Tag = inst };
        }

        /// <summary>
        /// A node starts checked only if the database name matches a configured name exactly
        /// (case-sensitive); the placeholder is never checked.
        /// </summary>
        private TreeNode CreateDbNode(string[] configured, SqlServerDatabase db)
        {
            var list = new List<string>(configured ?? new string[0]);
            var text = db == null ? "Не найдено подходящих баз данных" : db.Name;
            return new TreeNode(text) { Checked = db != null && list.Exists(s => s == db.Name), Tag = db };
        }

        private SqlServerInstance CurrentInstance
        {
            get
            {
                var node = tvInstances.SelectedNode;
                if (node == null || node.Tag == null || !(node.Tag is SqlServerInstance)) return null;
                return (SqlServerInstance)node.Tag;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The snapshot is taken before the blocking call; if the
        /// user selects another instance meanwhile, the result is replaced by an empty array.
        /// Example: snapshot taken at State 3, a new selection calls Set (State 4), IsModified is
        /// true, so the list is dropped.
        /// </summary>
        private SqlServerDatabase[] GetDatabases(SqlServerInstance inst, SqlServerSecurity security)
        {
            var sync = new AsyncState(_shared);
            var list = _settings.GetDatabases(inst, security);
            return sync.IsModified() ? new SqlServerDatabase[] { } : list;
        }

        /// <summary>
        /// Called off the UI thread, it posts itself through BeginInvoke with the same arguments,
        /// and the second call then runs op on the UI thread without waiting. Work queued for a
        /// disposed or disposing control is silently skipped.
        /// </summary>
        public static void Syncronized(Control control, MethodInvoker op)
        {
            if (control.IsDisposed || control.Disposing) return;
            if (control.InvokeRequired)
            {
                control.BeginInvoke(new StaticSyncronizedDelegate(Syncronized), control, op);
            }
            else
            {
                op();
            }
        }

        /// <summary>
        /// Completion callback on a pool thread. EndInvoke rethrows any exception from
        /// GetDatabases, and that error is shown only if the selection is still current. Staleness
        /// is checked on the pool thread and again on the UI thread, because the selection can
        /// change between posting and running.
        /// </summary>
        private void GetDatabasesCompleted(IAsyncResult res)
        {
            var func = (GetDatabasesDelegate)((AsyncResult)res).AsyncDelegate;
            var sync = (AsyncState)res.AsyncState;
            SqlServerDatabase[] databases;
            try
            {
                databases = func.EndInvoke(res) ?? new SqlServerDatabase[] { };
            }
            catch (Exception ex)
            {
                Syncronized(this, () =>
                {
                    if (sync.IsModified()) return;
                    lServerName.Text = string.Empty;
                    ShowError(ex);
                });
                return;
            }
            if (sync.IsModified()) return;
            Syncronized(this, () =>
            {
                if (sync.IsModified()) return;
                // Checkboxes are turned off when only the placeholder is shown.
                tvDatabases.CheckBoxes = databases.Length > 0;
                var inst = CurrentInstance;
                var configured = _settings.ConfiguredDatabases(inst) ?? new string[] { };
                foreach (var db in databases) tvDatabases.Nodes.Add(CreateDbNode(configured, db));
                if (databases.Length == 0) tvDatabases.Nodes.Add(CreateDbNode(null, null));
                lServerName.Text = inst == null ? string.Empty : inst.Description;
            });
        }

        /// <summary>
        /// Clearing and Set happen before anything else, so a fetch for the previously selected
        /// instance is discarded even if this selection is the placeholder.
        /// </summary>
        private void tvInstances_AfterSelect(object sender, TreeViewEventArgs e)
        {
            lServerName.Text = string.Empty;
            tvDatabases.Nodes.Clear();
            _shared.Set();

            var inst = CurrentInstance;
            if (inst == null) return;

            SqlServerSecurity security;

            // Stored credentials are tried first; otherwise the user is prompted, and cancelling
            // stops the fetch.
            if (!_settings.GetSqlServerSecurity(inst, out security) &&
                !FormAuthorization.Get(_settings, inst, out security)
                ) return;

            try
            {
                // If the test fails, the stored credentials are cleared and no message is shown;
                // if it succeeds, they are saved, and a save error is shown but does not stop the
                // fetch.
                _settings.Test(inst, security);
                try
                {
                    _settings.SetSqlServerSecurity(inst, security);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
            catch (Exception)
            {
                try
                {
                    _settings.SetSqlServerSecurity(inst, null);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
                return;
            }

            lServerName.Text = string.Format("Получение списка баз данных для {0}...", inst.Description);
            var action = new GetDatabasesDelegate(GetDatabases);
            var callback = new AsyncCallback(GetDatabasesCompleted);
            // The AsyncState passed as the callback state records the generation at launch;
            // GetDatabases takes its own snapshot on the worker thread.
            _shared.Set();
            var ar = new AsyncState(_shared);
            action.BeginInvoke(inst, security, callback, ar);
        }

        /// <summary>
        /// Each check change is saved at once against the instance selected at that moment.
        /// </summary>
        private void tvDatabases_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var inst = CurrentInstance;
            if (inst == null) return;
            if (e.Node.Checked)
            {
                try
                {
                    _settings.AddConfiguredDatabase(inst, (SqlServerDatabase)e.Node.Tag);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
            else
            {
                try
                {
                    _settings.DeleteConfiguredDatabase(inst, (SqlServerDatabase)e.Node.Tag);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
        }

        private void tvDatabases_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling the check on the placeholder keeps AfterCheck from casting a null Tag.
            e.Cancel = e.Node.Tag == null;
        }

        private delegate SqlServerDatabase[] GetDatabasesDelegate(SqlServerInstance inst, SqlServerSecurity security);

        /// <summary>
        /// Matches by name case-insensitively, or matches the default instance when
        /// IsDefaultInstance accepts instanceName. The first match is selected, which raises
        /// AfterSelect and starts a fetch.
        /// </summary>
        private void FocusInstance(string instanceName)
        {
            if (string.IsNullOrEmpty(instanceName)) return;
            foreach (TreeNode node in tvInstances.Nodes)
            {
                var inst = (SqlServerInstance)node.Tag;
                if (inst == null) continue;
                var name = inst.InstanceName ?? string.Empty;
                if (instanceName.ToLower().Equals(name.ToLower()))
                {
                    tvInstances.SelectedNode = node;
                    break;
                }
                if (inst.IsDefault && SqlServerInstance.IsDefaultInstance(instanceName))
                {
                    tvInstances.SelectedNode = node;
                    break;
                }
            }
        }

        private void bDelInstance_Click(object sender, EventArgs e)
        {
            var node = tvInstances.SelectedNode;
            if (node == null) return;
            var inst = (SqlServerInstance)node.Tag;
            if (inst == null) return;
            try
            {
                try
                {
                    _settings.DeleteUserDefinedInstance(inst);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
            finally
            {
                // The tree is rebuilt even when deletion fails, so the selection is lost and the
                // database tree is cleared.
                RefreshInstances();
            }
        }

        private void bAddInstance_Click(object sender, EventArgs e)
        {
            SqlServerInstance inst;
            using (var frm = new SqlServerNewInstanceForm())
            {
                // Cancelling the dialog returns before any change or refresh; the instance is read
                // before the dialog is disposed.
                if (frm.ShowDialog() != DialogResult.OK) return;
                inst = frm.SqlServerInstance;
            }
            try
            {
                try
                {
                    _settings.AddUserDefinedInstance(inst);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
            finally
            {
                RefreshInstances();
                // After the rebuild, the newly added instance is selected again by name.
                FocusInstance(inst.InstanceName);
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            try
            {
                _settings.UpdateHost = tbHost.Text;
                // Any failure while assigning or saving is shown and keeps the dialog open.
                _settings.UpdatePort = (int)nbPort.Value;
                _settings.SaveSettings();
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            Close();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel resets the settings and reloads the editors only when a service exists; a
                // failure keeps the form open.
                if (_service != null)
                {
                    _settings.ResetSettings();
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            Close();
        }

        private void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Workbench generated

        private IContainer components;
        private Panel panel3;
        private Button bClose;
        private SplitContainer scMain;
        private TreeView tvInstances;
        private Panel panel1;
        private Label label1;
        private TreeView tvDatabases;
        private Panel panel2;
        private Label lServerName;
        private GroupBox gbConnection;
        private GroupBox gbDb;
        private Label label3;
        private Label label2;
        private TextBox tbHost;
        private Label label5;
        private ralraRexNumericBox nbPort;
        private TableLayoutPanel tableLayoutPanel1;
        private Button bDelInstance;
        private Button bAddInstance;
        private Button bOK;
        private Label label4;

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(SqlServerInstancesForm));
            panel3 = new Panel();
            bOK = new Button();
            bClose = new Button();
            scMain = new SplitContainer();
            tvInstances = new TreeView();
            tableLayoutPanel1 = new TableLayoutPanel();
            bDelInstance = new Button();
            bAddInstance = new Button();
            panel1 = new Panel();
            label1 = new Label();
            tvDatabases = new TreeView();
            panel2 = new Panel();
            lServerName = new Label();
            gbConnection = new GroupBox();
            tbHost = new TextBox();
            label5 = new Label();
            nbPort = new ralraRexNumericBox();
            label3 = new Label();
            label2 = new Label();
            gbDb = new GroupBox();
            label4 = new Label();
            panel3.SuspendLayout();
            ((ISupportInitialize)(scMain)).BeginInit();
            scMain.Panel1.SuspendLayout();
            scMain.Panel2.SuspendLayout();
            scMain.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            gbConnection.SuspendLayout();
            gbDb.SuspendLayout();
            SuspendLayout();
            // 
            // panel3
            // 
            panel3.Controls.Add(label4);
            panel3.Controls.Add(bOK);
            panel3.Controls.Add(bClose);
            panel3.Dock = DockStyle.Bottom;
            panel3.Location = new Point(0, 337);
            panel3.Name = "panel3";
            panel3.Size = new Size(428, 31);
            panel3.TabIndex = 3;
            // 
            // bOK
            // 
            bOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            bOK.Location = new Point(269, 3);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 0;
            bOK.Text = "OK";
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += bOK_Click;
            // 
            // bClose
            // 
            bClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            bClose.Location = new Point(350, 3);
            bClose.Name = "bClose";
            bClose.Size = new Size(75, 23);
            bClose.TabIndex = 0;
            bClose.Text = "Отмена";
            bClose.UseVisualStyleBackColor = true;
            bClose.Click += bClose_Click;
            // 
            // scMain
            // 
            scMain.Dock = DockStyle.Fill;
            scMain.FixedPanel = FixedPanel.Panel1;
            scMain.Location = new Point(3, 16);
            scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            scMain.Panel1.Controls.Add(tvInstances);
            scMain.Panel1.Controls.Add(tableLayoutPanel1);
            scMain.Panel1.Controls.Add(panel1);
            // 
            // scMain.Panel2
            // 
            scMain.Panel2.Controls.Add(tvDatabases);
            scMain.Panel2.Controls.Add(panel2);
            scMain.Size = new Size(422, 259);
            scMain.SplitterDistance = 164;
            scMain.TabIndex = 5;
            // 
            // tvInstances
            // 
            tvInstances.Dock = DockStyle.Fill;
            tvInstances.FullRowSelect = true;
            tvInstances.HideSelection = false;
            tvInstances.Location = new Point(0, 26);
            tvInstances.Name = "tvInstances";
            tvInstances.Size = new Size(164, 201);
            tvInstances.TabIndex = 1;
            tvInstances.AfterSelect += tvInstances_AfterSelect;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(bDelInstance, 1, 0);
            tableLayoutPanel1.Controls.Add(bAddInstance, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Bottom;
            tableLayoutPanel1.Location = new Point(0, 227);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(164, 32);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // bDelInstance
            // 
            bDelInstance.Location = new Point(85, 3);
            bDelInstance.Name = "bDelInstance";
            bDelInstance.Size = new Size(75, 23);
            bDelInstance.TabIndex = 1;
            bDelInstance.Text = "Удалить";
            bDelInstance.UseVisualStyleBackColor = true;
            bDelInstance.Click += bDelInstance_Click;
            // 
            // bAddInstance
            // 
            bAddInstance.Location = new Point(3, 3);
            bAddInstance.Name = "bAddInstance";
            bAddInstance.Size = new Size(75, 23);
            bAddInstance.TabIndex = 0;
            bAddInstance.Text = "Добавить";
            bAddInstance.UseVisualStyleBackColor = true;
            bAddInstance.Click += bAddInstance_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(164, 26);
            panel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 8);
            label1.Name = "label1";
            label1.Size = new Size(155, 13);
            label1.TabIndex = 0;
            label1.Text = "Установленные экземпляры";
            // 
            // tvDatabases
            // 
            tvDatabases.CheckBoxes = true;
            tvDatabases.Dock = DockStyle.Fill;
            tvDatabases.FullRowSelect = true;
            tvDatabases.HideSelection = false;
            tvDatabases.Location = new Point(0, 26);
            tvDatabases.Name = "tvDatabases";
            tvDatabases.Size = new Size(254, 233);
            tvDatabases.TabIndex = 1;
            tvDatabases.BeforeCheck += tvDatabases_BeforeCheck;
            tvDatabases.AfterCheck += tvDatabases_AfterCheck;
            // 
            // panel2
            // 
            panel2.Controls.Add(lServerName);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(254, 26);
            panel2.TabIndex = 0;
            // 
            // lServerName
            // 
            lServerName.AutoSize = true;
            lServerName.Location = new Point(3, 8);
            lServerName.Name = "lServerName";
            lServerName.Size = new Size(44, 13);
            lServerName.TabIndex = 0;
            lServerName.Text = "Сервер";
            // 
            // gbConnection
            // 
            gbConnection.Controls.Add(tbHost);
            gbConnection.Controls.Add(label5);
            gbConnection.Controls.Add(nbPort);
            gbConnection.Controls.Add(label3);
            gbConnection.Controls.Add(label2);
            gbConnection.Dock = DockStyle.Top;
            gbConnection.Location = new Point(0, 0);
            gbConnection.Name = "gbConnection";
            gbConnection.Size = new Size(428, 59);
            gbConnection.TabIndex = 1;
            gbConnection.TabStop = false;
            gbConnection.Text = "Соединение c сервером F3 TAIL";
            // 
            // tbHost
            // 
            tbHost.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            tbHost.Location = new Point(15, 32);
            tbHost.Name = "tbHost";
            tbHost.Size = new Size(342, 20);
            tbHost.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(363, 35);
            label5.Name = "label5";
            label5.Size = new Size(10, 13);
            label5.TabIndex = 2;
            label5.Text = ":";
            // 
            // nbPort
            // 
            nbPort.DecimalPlaces = 0;
            nbPort.DecimalSeparator = '.';
            nbPort.Location = new Point(379, 32);
            nbPort.MaxLength = 5;
            nbPort.Name = "nbPort";
            nbPort.Positive = true;
            nbPort.Size = new Size(46, 20);
            nbPort.TabIndex = 4;
            nbPort.Text = "0";
            nbPort.ThousandSeparator = '\0';
            nbPort.TypingMode = TypingMode.DigitByDigit;
            nbPort.Value = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(376, 16);
            label3.Name = "label3";
            label3.Size = new Size(35, 13);
            label3.TabIndex = 3;
            label3.Text = "Порт:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 16);
            label2.Name = "label2";
            label2.Size = new Size(34, 13);
            label2.TabIndex = 0;
            label2.Text = "Хост:";
            // 
            // gbDb
            // 
            gbDb.Controls.Add(scMain);
            gbDb.Dock = DockStyle.Fill;
            gbDb.Location = new Point(0, 59);
            gbDb.Name = "gbDb";
            gbDb.Size = new Size(428, 278);
            gbDb.TabIndex = 2;
            gbDb.TabStop = false;
            gbDb.Text = "Выбор баз данных";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(12, 8);
            label4.Name = "label4";
            label4.Size = new Size(35, 13);
            label4.TabIndex = 1;
            label4.Text = "label4";
            // 
            // SqlServerInstancesForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(428, 368);
            Controls.Add(gbDb);
            Controls.Add(gbConnection);
            Controls.Add(panel3);
            Name = "SqlServerInstancesForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Настройки";
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            scMain.Panel1.ResumeLayout(false);
            scMain.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(scMain)).EndInit();
            scMain.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            gbConnection.ResumeLayout(false);
            gbConnection.PerformLayout();
            gbDb.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Used by Syncronized to re-enter itself on the UI thread.
        /// </summary>
        private delegate void StaticSyncronizedDelegate(Control control, MethodInvoker op);

    }

    public class FormAuthorization
    {
        /// <summary>
        /// Shows the authorization dialog modally; any result other than OK returns false with
        /// security left null.
        /// </summary>
        public static bool Get(IBackupAgentSettings settings, SqlServerInstance inst, out SqlServerSecurity security)
        {
            security = null;
            using (var frm = new SqlServerAuthorizeForm(settings, inst))
            {
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                security = frm.Security;
            }
            return true;
        }
    }

    /// <summary>
    /// Counter shared by one form; each Set makes every AsyncState created earlier report
    /// IsModified.
    /// </summary>
    public class AsyncShared
    {
        private int _state;
        public int State { get { return _state; } }
        public void Set()
        {
            _state++;
        }
    }

    /// <summary>
    /// Records the counter value when it is created; IsModified is true once Set has been called
    /// since then.
    /// </summary>
    public class AsyncState
    {
        private readonly int _state;
        private readonly AsyncShared _sync;
        public AsyncState(AsyncShared sync)
        {
            _sync = sync;
            _state = sync.State;
        }
        public bool IsModified()
        {
            return _state != _sync.State;
        }
    }
}
