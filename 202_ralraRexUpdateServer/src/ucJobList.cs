/*
 * A Windows Forms control that shows jobs from the client's job store in a grid, with the selected
 * job's tasks and log in tabs below, and lets the user add, edit, delete or queue a job. Jobs are
 * loaded into the _jobs list, which srcJobList binds to the grid. A change of selection re-binds
 * srcTaskList, rebuilds the log control and enables or disables the toolbar buttons. The status
 * column has no bound value and is drawn by hand from running, error and active state. Server
 * notifications and connection changes are subscribed in OnLoad and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    using Resources = ralraRex.UpdateServer.Properties.Resources;

    /// <summary>
    /// Панель списка и редактирования заданий
    /// </summary>
    [DisplayName("JobControl")]
    [ToolboxItem(true)]
    public class ucJobList : UserControl
    {
        /// <summary>
        /// Supplies the job store, the run and error state for status icons, job queueing and
        /// server events; it is cast to UpdateHostClient2 to reach ConnectedChanged.
        /// </summary>
        private readonly RemoteControlHostClient _client;
        /// <summary>
        /// Used only to build a JobLogger for the selected job's log tab.
        /// </summary>
        private readonly JobListMessageCache _jobListMessageCache;
        private IContainer components;
        private DataGridView dgvJobList;
        private DataGridView dgvTaskList;
        private SplitContainer spltJob2Task;
        private BindingSource srcJobList;
        private ToolStrip toolStripButtons;
        private ToolStripButton btnAdd;
        private ToolStripButton btnEdit;
        private ToolStripButton btnDelete;
        private BindingSource srcTaskList;
        private ToolStripButton tsbRun;
        private DataGridViewTextBoxColumn colStatus;
        private DataGridViewTextBoxColumn ColumnJobName;
        private DataGridViewTextBoxColumn ColumnJobShedule;
        private TabControl tcJobTasks;
        private TabPage tpTasks;
        private TabPage tpLog;
        private DataGridViewTextBoxColumn ColumnTaskName;
        /// <summary>
        /// The grid's rows come from this list in order, so the row index equals the list index;
        /// OnJobListCellFormatting relies on that.
        /// </summary>
        private readonly BindingList<Job> _jobs = new BindingList<Job>();

        public ucJobList(JobListMessageCache jobListMessageCache, RemoteControlHostClient client)
        {
            _jobListMessageCache = jobListMessageCache;
            _client = client;
            InitializeComponent();
            // Bindings are set in code because the designer sets AutoGenerateColumns to false;
            // colStatus gets no property and is painted in OnStatusCellPainting.
            ColumnJobName.DataPropertyName = "Name";
            ColumnJobShedule.DataPropertyName = "Schedule";
            ColumnTaskName.DataPropertyName = "Name";
            srcJobList.DataSource = _jobs;
            dgvJobList.CellPainting += OnStatusCellPainting;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Subscribed here rather than in the constructor, and removed in Dispose.
            _client.OnServerNotify += OnJobManagerNotify;
            ((UpdateHostClient2) _client).ConnectedChanged += OnConnectedChanged;
            RefreshJobs();
        }

        private void OnConnectedChanged(EventArgs obj)
        {
            // A connection change reloads the whole list, not just the grid.
            ServerForm.Syncronized(this, () => RefreshJobs());
        }

        /// <summary>
        /// jobId names the row to reselect after the reload; null or an unknown id selects the
        /// first row.
        /// </summary>
        private void RefreshJobs(string jobId = null)
        {
            // Binding is suspended while the list is cleared and refilled.
            srcJobList.SuspendBinding();
            try
            {
                _jobs.Clear();
                var ids = _client.JobStore.ListJobIds();
                if (ids == null)
                    return;
                Job job;
                foreach (var jobIdItem in ids)
                {
                    job = _client.JobStore.Load(jobIdItem);
                    // Ids whose Load returns null are skipped.
                    if (job != null)
                        _jobs.Add(job);
                }
            }
            finally
            {
                srcJobList.ResumeBinding();
                srcJobList.ResetBindings(false);
                dgvJobList.Refresh();
                SetPosition(jobId);
            }
        }

        private void SetPosition(string jobId)
        {
            var ind = -1;
            for (var i = 0; i < _jobs.Count; i++)
            {
                if (_jobs[i].Id != jobId)
                    continue;
                ind = i;
                break;
            }
            // Falls back to row 0 if the id was not found, or -1 if the list is empty; for
            // example, after a delete, RefreshJobs() with no id selects the first remaining job.
            ind = ind != -1 ? ind : _jobs.Count > 0 ? 0 : -1;
            if (ind != -1)
            {
                srcJobList.Position = ind;
                dgvJobList.Rows[ind].Selected = true;
            }
            // Called even when nothing is selected, so the buttons and task list match an empty
            // grid.
            RefrshTaskList();
        }

        private void OnJobManagerNotify(EventArgs e)
        {
            if (!(e is JobNotifyEventArgs))
                return;
            // Repaints only, without reloading; status icons are drawn on each paint, so they take
            // the new state.
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            ServerForm.Syncronized(this, () => dgvJobList.Refresh());
        }

        protected override void Dispose(bool disposing)
        {
            _client.OnServerNotify -= OnJobManagerNotify;
            ((UpdateHostClient2) _client).ConnectedChanged -= OnConnectedChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnStatusCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Skips cells another handler has already painted.
            if (e.Handled)
                return;
            Job job;
            if (!CanPaintJobStatus(sender, e, out job))
                return;
            var isActive = job.IsActive;
            var isRunning = _client.IsJobRunning(job.Id);
            var hasErrors = _client.IsJobHasErrors(job.Id);
            // Handled stops the default painting. That work is done here instead, through
            // PaintBackground and Paint.
            e.Handled = true;
            var paints = e.PaintParts;
            if ((paints & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                // The XOR removes Background from the parts so the final Paint call does not paint
                // over the icon; borders, content and focus are still drawn.
                paints = paints ^ DataGridViewPaintParts.Background;
                e.PaintBackground(e.CellBounds, false);
                PaintStatus(e, isActive, hasErrors, isRunning);
            }
            // If Background was not requested, no icon is drawn and only the requested parts are
            // painted.
            e.Paint(e.ClipBounds, paints);
        }

        private bool CanPaintJobStatus(object sender, DataGridViewCellPaintingEventArgs e, out Job job)
        {
            job = null;
            var dgv = (DataGridView) sender;
            var columnIndex = e.ColumnIndex;
            // Header cells have index -1, and they must not be treated as job rows.
            if ((columnIndex < 0) || (columnIndex >= dgv.ColumnCount))
                return false;
            var column = dgv.Columns[columnIndex];
            // Compared by reference, so only the status column is drawn by hand.
            if (!ReferenceEquals(column, colStatus))
                return false;
            var rowIndex = e.RowIndex;
            if ((rowIndex < 0) || (rowIndex >= dgv.RowCount))
                return false;
            job = (Job) dgv.Rows[rowIndex].DataBoundItem;
            return true;
        }

        private void PaintStatus(DataGridViewCellPaintingEventArgs e, bool isEnabled, bool hasErrors, bool isRunning)
        {
            // Checked in priority order: running, then errors, then active or inactive. A job that
            // is running and has errors shows the run icon.
            if (isRunning)
                PaintRun(e);
            else if (hasErrors)
                PaintError(e);
            else if (isEnabled)
                PaintPause(e);
            else if (!isEnabled)
                PaintStop(e);
        }

        private float GetPaintAreaWidth(Rectangle bounds, float factor)
        {
            // Uses the shorter cell side so the icon fits; a 36×22 cell with factor 0.6 gives 22 ×
            // 0.6 = 13.2.
            return (bounds.Height > bounds.Width ? bounds.Width : bounds.Height)*factor;
        }

        private PointF GetBoundsCenter(Rectangle bounds)
        {
            return new PointF(bounds.X + (bounds.Width/2f), bounds.Y + (bounds.Height/2f));
        }

        private Rectangle ToRectangle(RectangleF rectangleF)
        {
            // Casting truncates toward zero, so 13.2 becomes 13.
            return new Rectangle((int) rectangleF.X, (int) rectangleF.Y, (int) rectangleF.Width,
                                 (int) rectangleF.Height);
        }

        private Rectangle[] ToRectangles(params RectangleF[] pointsF)
        {
            var rectangles = new Rectangle[pointsF.Length];
            for (var i = 0; i < pointsF.Length; i++)
                rectangles[i] = ToRectangle(pointsF[i]);
            return rectangles;
        }

        private Point ToPoint(PointF pointF)
        {
            return new Point((int) pointF.X, (int) pointF.Y);
        }

        private Point[] ToPoints(params PointF[] pointsF)
        {
            var points = new Point[pointsF.Length];
            for (var i = 0; i < pointsF.Length; i++)
                points[i] = ToPoint(pointsF[i]);
            return points;
        }

        private void PaintRun(DataGridViewCellPaintingEventArgs e)
        {
            var bounds = e.CellBounds;
            var width = GetPaintAreaWidth(bounds, 0.6f);
            var pb = GetBoundsCenter(bounds);
            // A right-pointing triangle. In a 36×22 cell at the origin, the width is 13.2 and the
            // centre is (18, 11), giving points (11.4, 4.4), (24.6, 11) and (11.4, 17.6),
            // truncated to (11, 4), (24, 11) and (11, 17).
            var points = new[]
                             {
                                 new PointF(pb.X - (width/2), pb.Y - (width/2)),
                                 new PointF(pb.X + (width/2), pb.Y),
                                 new PointF(pb.X - (width/2), pb.Y + (width/2))
                             };
            using (var s = new SolidBrush(Color.Green))
            {
                e.Graphics.FillPolygon(s, ToPoints(points));
            }
            using (var s = new SolidBrush(Color.DarkGreen))
            {
                e.Graphics.DrawPolygon(new Pen(s), ToPoints(points));
            }
        }

        private void PaintError(DataGridViewCellPaintingEventArgs e)
        {
            var bounds = e.CellBounds;
            var width = GetPaintAreaWidth(bounds, 0.7f);
            var pb = GetBoundsCenter(bounds);
            var rectangleF = new RectangleF(pb.X - (width/2), pb.Y - (width/2), width, width);
            using (var rectBrush = new SolidBrush(Color.Red))
            {
                e.Graphics.FillEllipse(rectBrush, rectangleF);
            }
            using (var rectBrush = new SolidBrush(Color.DarkRed))
            {
                e.Graphics.DrawEllipse(new Pen(rectBrush), rectangleF);
            }
            // The white bar is inset one seventh of the circle's width on each side and fills the
            // middle fifth of its height. With a width of 15.4, the bar is 11 wide and 3.08 high,
            // starting 6.16 down.
            width = rectangleF.Width/7;
            var h = rectangleF.Height/5;
            var rect2F = new RectangleF(rectangleF.X + width, rectangleF.Y + (h*2), (width*5), h);
            using (var rectBrush = new SolidBrush(Color.White))
            {
                e.Graphics.FillRectangle(rectBrush, rect2F);
            }
        }

        private void PaintPause(DataGridViewCellPaintingEventArgs e)
        {
            var bounds = e.CellBounds;
            var width = GetPaintAreaWidth(bounds, 0.7f);
            var pb = GetBoundsCenter(bounds);
            var rectangleF= new RectangleF(pb.X-(width/2),pb.Y-(width/2),width,width);
            // The square is split into fifths: the two bars fill the second and fourth fifths at
            // full height. With a width of 15.4, each bar is 3.08 wide, at offsets 3.08 and 9.24.
            width = rectangleF.Width/5;
            var rectangle1F = new RectangleF(rectangleF.X+width,rectangleF.Y,width,rectangleF.Height);
            var rectangle2F = new RectangleF(rectangleF.X+(width*3),rectangleF.Y,width,rectangleF.Height);
            using (var rectBrush = new SolidBrush(Color.Orange))
            {
                e.Graphics.FillRectangles(rectBrush, ToRectangles(rectangle1F,rectangle2F));
            }
            using (var rectBrush = new SolidBrush(Color.DarkOrange))
            {
                e.Graphics.DrawRectangles(new Pen(rectBrush), ToRectangles(rectangle1F, rectangle2F));
            }
        }

        private void PaintStop(DataGridViewCellPaintingEventArgs e)
        {
            var bounds = e.CellBounds;
            var width = GetPaintAreaWidth(bounds, 0.6f);
            var pb = GetBoundsCenter(bounds);
            var rectangleF = new RectangleF(pb.X - (width / 2), pb.Y - (width / 2), width, width);
            using (var rectBrush = new SolidBrush(Color.Blue))
            {
                e.Graphics.FillRectangle(rectBrush, rectangleF);
            }
            using (var rectBrush = new SolidBrush(Color.DarkBlue))
            {
                e.Graphics.DrawRectangles(new Pen(rectBrush), ToRectangles(rectangleF));
            }
        }

        private Job CurrentJob
        {
            get
            {
                // MultiSelect is off and FullRowSelect is on, so at most one row is selected; null
                // means no selection.
                if (dgvJobList.SelectedRows.Count < 1)
                    return null;
                return (Job)dgvJobList.SelectedRows[0].DataBoundItem;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Add starts from a new job from JobStore.New, not from the selection, so it is never
            // blocked by an empty grid.
            JobOperate(JobOperation.Add, JobStore.New());
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            JobOperate(JobOperation.Edit, CurrentJob);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            JobOperate(JobOperation.Delete, CurrentJob);
        }

        private void tsbRun_Click(object sender, EventArgs e)
        {
            JobOperate(JobOperation.Run, CurrentJob);
        }

        private void JobOperate(JobOperation jobOp, Job job)
        {
            // Edit, Delete and Run receive CurrentJob, which is null when no row is selected.
            if (job == null)
                return;
            srcJobList.IndexOf(job);
            switch (jobOp)
            {
                case JobOperation.Delete:
                    // Deleting goes ahead only if the user answers Yes to the confirmation.
                    if (MessageBox.Show(
                        string.Format("{0}\r\n[{1}]?",
                                      Resources.JobDeletingMessage,
                                      job.Name),
                        Resources.JobDeleteCaption,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) == DialogResult.Yes)
                    try
                    {
                        try
                        {
                            // A store error is shown to the user and not rethrown, and the list is
                            // reloaded either way.
                            _client.JobStore.Delete(job.Id);
                        }
                        catch (Exception ex) { ShowError(ex); }
                    }
                    finally
                    {
                        RefreshJobs();                        
                    }
                    break;
                case JobOperation.Add:
                case JobOperation.Edit:
                    // The dialog edits a clone, so Cancel leaves the bound job unchanged; only an
                    // OK saves the clone.
                    var cloneJob = (Job)job.Clone();
                    using (var fe = new frmTaskEdit(_client,GetOpCaption(jobOp),cloneJob))
                    {
                        if (fe.ShowDialog() == DialogResult.OK)
                            try
                            {
                                try
                                {
                                    _client.JobStore.Save(cloneJob);
                                }
                                catch (Exception ex) { ShowError(ex); }
                            }
                            finally
                            {
                                // Reloads with the clone's id so the saved job is selected again,
                                // whether it is new or edited.
                                RefreshJobs(cloneJob.Id);
                            }
                    }
                    break;
                case JobOperation.Run:
                    try
                    {
                        // The information box appears only when QueueJob returns true; a false
                        // result shows nothing.
                        if (_client.QueueJob(job))
                            MessageBox.Show("Задание поставлено в очередь на выполнение", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex) { ShowError(ex); }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("jobOp");
            }
        }

        private void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message,"Ошибка",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }

        /// <summary>
        /// Run has no caption here and would throw, but JobOperate sends only Add and Edit to it.
        /// </summary>
        private string GetOpCaption(JobOperation op)
        {
            switch (op)
            {
                case JobOperation.Add:
                    return Resources.JobAddCaption;
                case JobOperation.Edit:
                    return Resources.JobEditCaption;
                case JobOperation.Delete:
                    return Resources.JobDeleteCaption;
                default:
                    throw new ArgumentOutOfRangeException("op");
            }
        }

        private void dgvJobList_SelectionChanged(object sender, EventArgs e)
        {
            RefrshTaskList();
            RefreshLog();
        }

        private void RefreshLog()
        {
            // Old log controls are disposed before being removed; Clear alone would not dispose
            // them.
            foreach (Control control in tpLog.Controls)
            {
                control.Dispose();
            }
            tpLog.Controls.Clear();
            // A new log control is built for each selection change; without a selected job, it is
            // added uninitialized and therefore shows no job's log.
            var log = CreateLogControl();
            tpLog.Controls.Add(log);
            log.Scroll2End();
        }

        private ucUpdateServerLog CreateLogControl()
        {
            var log = new ucUpdateServerLog();
            log.Dock = DockStyle.Fill;
            if (CurrentJob != null)
            {
                log.Init(new JobLogger(_jobListMessageCache,CurrentJob.Id));
            }
            return log;
        }

        private void RefrshTaskList()
        {
            // Edit, Delete and Run require a selection, while Add stays enabled.
            tsbRun.Enabled = btnEdit.Enabled = btnDelete.Enabled = CurrentJob != null;
            // Re-binding to the selected job's Tasks fills the task grid; null empties it.
            srcTaskList.DataSource = (CurrentJob == null) ? null : CurrentJob.Tasks;
        }

        private void dgvJobList_DoubleClick(object sender, EventArgs e)
        {
            if (CurrentJob == null)
                return;
            JobOperate(JobOperation.Edit, CurrentJob);
        }

        private void OnJobListCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.RowIndex >= _jobs.Count))
                return;
            var job = _jobs[e.RowIndex];
            // Inactive jobs get gray text, and a gray selection background, so they look dimmed
            // even when selected.
            if (!job.IsActive)
            {
                e.CellStyle.SelectionBackColor = Color.Gray;
                e.CellStyle.ForeColor = Color.Gray;
            }
        }

        private void dgvTaskList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if ((e.RowIndex < 0) || (e.RowIndex >= dgvTaskList.Rows.Count))
                return;
            var task = dgvTaskList.Rows[e.RowIndex].DataBoundItem as ITaskSettings;
            if (task == null)
                return;
            // Shows DisplayName instead of the bound Name when the row's item is an ITaskSettings;
            // other rows keep Name.
            e.Value = task.DisplayName;
        }

        /// <summary>
        /// Designer layout: the job grid sits above the tabs in a splitter whose top panel keeps
        /// its size. The log tab is added before the tasks tab. Edit, Delete and Run start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.dgvJobList = new DataGridView();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.ColumnJobName = new DataGridViewTextBoxColumn();
            this.ColumnJobShedule = new DataGridViewTextBoxColumn();
            this.srcJobList = new BindingSource(this.components);
            this.dgvTaskList = new DataGridView();
            this.ColumnTaskName = new DataGridViewTextBoxColumn();
            this.srcTaskList = new BindingSource(this.components);
            this.spltJob2Task = new SplitContainer();
            this.tcJobTasks = new TabControl();
            this.tpLog = new TabPage();
            this.tpTasks = new TabPage();
            this.toolStripButtons = new ToolStrip();
            this.btnAdd = new ToolStripButton();
            this.btnEdit = new ToolStripButton();
            this.btnDelete = new ToolStripButton();
            this.tsbRun = new ToolStripButton();
            ((ISupportInitialize)(this.dgvJobList)).BeginInit();
            ((ISupportInitialize)(this.srcJobList)).BeginInit();
            ((ISupportInitialize)(this.dgvTaskList)).BeginInit();
            ((ISupportInitialize)(this.srcTaskList)).BeginInit();
            ((ISupportInitialize)(this.spltJob2Task)).BeginInit();
            this.spltJob2Task.Panel1.SuspendLayout();
            this.spltJob2Task.Panel2.SuspendLayout();
            this.spltJob2Task.SuspendLayout();
            this.tcJobTasks.SuspendLayout();
            this.tpTasks.SuspendLayout();
            this.toolStripButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvJobList
            // 
            this.dgvJobList.AllowUserToAddRows = false;
            this.dgvJobList.AllowUserToDeleteRows = false;
            this.dgvJobList.AllowUserToResizeRows = false;
            this.dgvJobList.AutoGenerateColumns = false;
            this.dgvJobList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvJobList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvJobList.Columns.AddRange(new DataGridViewColumn[] {
            this.colStatus,
            this.ColumnJobName,
            this.ColumnJobShedule});
            this.dgvJobList.DataSource = this.srcJobList;
            this.dgvJobList.Dock = DockStyle.Fill;
            this.dgvJobList.Location = new Point(0, 0);
            this.dgvJobList.MultiSelect = false;
            this.dgvJobList.Name = "dgvJobList";
            this.dgvJobList.ReadOnly = true;
            this.dgvJobList.RowHeadersVisible = false;
            this.dgvJobList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvJobList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvJobList.Size = new Size(517, 149);
            this.dgvJobList.TabIndex = 2;
            this.dgvJobList.CellFormatting += new DataGridViewCellFormattingEventHandler(this.OnJobListCellFormatting);
            this.dgvJobList.SelectionChanged += new EventHandler(this.dgvJobList_SelectionChanged);
            this.dgvJobList.DoubleClick += new EventHandler(this.dgvJobList_DoubleClick);
            // 
            // colStatus
            // 
            this.colStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colStatus.Frozen = true;
            this.colStatus.HeaderText = "";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colStatus.ToolTipText = "Статус";
            this.colStatus.Width = 36;
            // 
            // ColumnJobName
            // 
            this.ColumnJobName.HeaderText = "Наименование";
            this.ColumnJobName.Name = "ColumnJobName";
            this.ColumnJobName.ReadOnly = true;
            // 
            // ColumnJobShedule
            // 
            this.ColumnJobShedule.HeaderText = "Расписание";
            this.ColumnJobShedule.Name = "ColumnJobShedule";
            this.ColumnJobShedule.ReadOnly = true;
            // 
            // dgvTaskList
            // 
            this.dgvTaskList.AllowUserToAddRows = false;
            this.dgvTaskList.AllowUserToDeleteRows = false;
            this.dgvTaskList.AllowUserToResizeRows = false;
            this.dgvTaskList.AutoGenerateColumns = false;
            this.dgvTaskList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTaskList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTaskList.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnTaskName});
            this.dgvTaskList.DataSource = this.srcTaskList;
            this.dgvTaskList.Dock = DockStyle.Fill;
            this.dgvTaskList.Location = new Point(3, 3);
            this.dgvTaskList.Name = "dgvTaskList";
            this.dgvTaskList.RowHeadersVisible = false;
            this.dgvTaskList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTaskList.Size = new Size(503, 136);
            this.dgvTaskList.TabIndex = 3;
            this.dgvTaskList.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvTaskList_CellFormatting);
            // 
            // ColumnTaskName
            // 
            this.ColumnTaskName.HeaderText = "Задача";
            this.ColumnTaskName.Name = "ColumnTaskName";
            // 
            // spltJob2Task
            // 
            this.spltJob2Task.Dock = DockStyle.Fill;
            this.spltJob2Task.FixedPanel = FixedPanel.Panel1;
            this.spltJob2Task.Location = new Point(5, 30);
            this.spltJob2Task.Name = "spltJob2Task";
            this.spltJob2Task.Orientation = Orientation.Horizontal;
            this.spltJob2Task.Panel1.Controls.Add(this.dgvJobList);
            this.spltJob2Task.Panel1MinSize = 80;
            this.spltJob2Task.Panel2.Controls.Add(this.tcJobTasks);
            this.spltJob2Task.Panel2MinSize = 80;
            this.spltJob2Task.Size = new Size(517, 321);
            this.spltJob2Task.SplitterDistance = 149;
            this.spltJob2Task.TabIndex = 4;
            // 
            // tcJobTasks
            // 
            this.tcJobTasks.Controls.Add(this.tpLog);
            this.tcJobTasks.Controls.Add(this.tpTasks);
            this.tcJobTasks.Dock = DockStyle.Fill;
            this.tcJobTasks.Location = new Point(0, 0);
            this.tcJobTasks.Name = "tcJobTasks";
            this.tcJobTasks.SelectedIndex = 0;
            this.tcJobTasks.Size = new Size(517, 168);
            this.tcJobTasks.TabIndex = 4;
            // 
            // tpLog
            // 
            this.tpLog.Location = new Point(4, 22);
            this.tpLog.Name = "tpLog";
            this.tpLog.Padding = new Padding(3);
            this.tpLog.Size = new Size(509, 142);
            this.tpLog.TabIndex = 1;
            this.tpLog.Text = "Журнал";
            this.tpLog.UseVisualStyleBackColor = true;
            // 
            // tpTasks
            // 
            this.tpTasks.Controls.Add(this.dgvTaskList);
            this.tpTasks.Location = new Point(4, 22);
            this.tpTasks.Name = "tpTasks";
            this.tpTasks.Padding = new Padding(3);
            this.tpTasks.Size = new Size(509, 142);
            this.tpTasks.TabIndex = 0;
            this.tpTasks.Text = "Задачи";
            this.tpTasks.UseVisualStyleBackColor = true;
            // 
            // toolStripButtons
            // 
            this.toolStripButtons.Items.AddRange(new ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnDelete,
            this.tsbRun});
            this.toolStripButtons.Location = new Point(5, 5);
            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.Size = new Size(517, 25);
            this.toolStripButtons.TabIndex = 5;
            this.toolStripButtons.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = Resources.add;
            this.btnAdd.ImageTransparentColor = Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(79, 22);
            this.btnAdd.Text = "Добавить";
            this.btnAdd.ToolTipText = "Добавление задания";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = Resources.edit;
            this.btnEdit.ImageTransparentColor = Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(107, 22);
            this.btnEdit.Text = "Редактировать";
            this.btnEdit.ToolTipText = "Редактирование задания";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = Resources.delete;
            this.btnDelete.ImageTransparentColor = Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(71, 22);
            this.btnDelete.Text = "Удалить";
            this.btnDelete.ToolTipText = "Удаление задания";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // tsbRun
            // 
            this.tsbRun.Enabled = false;
            this.tsbRun.Image = Resources.play;
            this.tsbRun.ImageTransparentColor = Color.Magenta;
            this.tsbRun.Name = "tsbRun";
            this.tsbRun.Size = new Size(89, 22);
            this.tsbRun.Text = "Выполнить";
            this.tsbRun.Click += new EventHandler(this.tsbRun_Click);
            // 
            // ucJobList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.spltJob2Task);
            this.Controls.Add(this.toolStripButtons);
            this.Name = "ucJobList";
            this.Padding = new Padding(5);
            this.Size = new Size(527, 356);
            ((ISupportInitialize)(this.dgvJobList)).EndInit();
            ((ISupportInitialize)(this.srcJobList)).EndInit();
            ((ISupportInitialize)(this.dgvTaskList)).EndInit();
            ((ISupportInitialize)(this.srcTaskList)).EndInit();
            this.spltJob2Task.Panel1.ResumeLayout(false);
            this.spltJob2Task.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.spltJob2Task)).EndInit();
            this.spltJob2Task.ResumeLayout(false);
            this.tcJobTasks.ResumeLayout(false);
            this.tpTasks.ResumeLayout(false);
            this.toolStripButtons.ResumeLayout(false);
            this.toolStripButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
