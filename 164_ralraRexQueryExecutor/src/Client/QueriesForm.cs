/*
 * Shows report groups in a tree, the reports of the selected group in one grid, and the change and
 * run history of the selected report in a second grid limited by a date period. Loading cascades
 * downward: RefreshGroups fills the tree and calls RefreshQueries, which fills _queries and calls
 * RefreshLogs, which fills _logs. The grids are bound to those lists, and a grid row index is used
 * directly as the position in the list. Toolbar buttons and context-menu items share one handler
 * per action, and each handler then reloads the affected level. A timer recomputes which commands
 * are enabled from the selected report, its STATE and the user's permissions. Dragging a report
 * row onto a tree node moves the report to that group.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.QueryExecutor.BusinessLogic;
using ralraRex.QueryExecutor.BusinessObject;
using ralraRex.QueryExecutor.Properties;

#endregion

namespace ralraRex.QueryExecutor.Client
{
    using Resources = ralraRex.QueryExecutor.Properties.Resources;
	public partial class QueriesForm : Form
	{
		#region Fields

		/// <summary>
		/// Matched with string.Contains, so a column counts as an image column whenever its name
		/// appears anywhere in this comma-joined text, not only as a whole entry.
		/// </summary>
		private const string ImageColumnNames = "MODE_DESCRIPTION,STATE_DESCRIPTION,ERROR_TYPE,RESULT_PRE,RESULT_SQL,RESULT_POST";

		private readonly QueryUserPermissionsHelper _permissions = new QueryUserPermissionsHelper();

		private readonly QUERY_GROUP_BL _groupBl = new QUERY_GROUP_BL();

		private readonly QUERY_LOG_BL _logBl = new QUERY_LOG_BL();

		private readonly QUERY_BL _queryBl = new QUERY_BL();

		private readonly List<QUERY_GROUP> _groups = new List<QUERY_GROUP>();

		private readonly List<QUERY_LOG> _logs = new List<QUERY_LOG>();

		private readonly List<QUERY> _queries = new List<QUERY>();

		/// <summary>
		/// Row whose logs were last loaded, or -1 when none. RefreshQueries resets it so that the
		/// next cell change reloads the logs.
		/// </summary>
		private int _rowIndex = -1;

		/// <summary>
		/// Drag threshold box centred on the mouse-down point. Rectangle.Empty means no drag is
		/// pending.
		/// </summary>
		private Rectangle _dragBoxFromMouseDown;

		#endregion

		#region Constructor, Destructor

		public QueriesForm()
		{
			InitializeComponent();

			panelTree.Text = @"Классы отчетов";
			// Collapsing the tree panel to zero width works because splitterTree has MinSize 0.
			panelTree.ButtonClick += delegate { panelTree.Width = 0; };

			treeGroup.DefaultName = @"Новый класс отчетов";
			treeGroup.Saved += TreeGroupSaved;
			treeGroup.NodeAdded += TreeGroupNodeAdded;
			treeGroup.NodeEdited += TreeGroupNodeEdited;
			treeGroup.AfterSelect += TreeGroupAfterSelect;
			treeGroup.NodeDeleting += TreeGroupNodeDeleting;
			treeGroup.DragDropTreeView += TreeGroupDragDrop;
			// Only admins get the tree's edit actions. Further down, the Permissions commands are
			// hidden the same way.
			treeGroup.VisibleActions = _permissions.IsAdmin;

			panelQuery.Text = @"Отчеты";
			gridQuery.BorderStyle = BorderStyle.None;
			gridQuery.DataGridView.BorderStyle = BorderStyle.None;
			gridQuery.DataGridView.ContextMenuStrip = popupQuery;
			gridQuery.DataGridView.CellMouseUp += GridQueryCellMouseUp;
			gridQuery.DataGridView.CellMouseDown += GridQueryCellMouseDown;
			gridQuery.DataGridView.CellMouseMove += GridQueryCellMouseMove;
			gridQuery.DataGridView.CellPainting += DataGridViewCellPainting;
			gridQuery.DataGridView.CurrentCellChanged += GridQueryCurrentCellChanged;
			// Double-click goes through QueryEditClick, which checks toolQueryEdit.Enabled, so it
			// obeys the same permission state as the button.
			gridQuery.DataGridView.DoubleClick += delegate { QueryEditClick(this, EventArgs.Empty); };

			toolQueryPermissions.Visible = popupQueryPermissions.Visible = _permissions.IsAdmin;

			panelLog.Text = @"История изменений";
			period.ValueChanged += delegate { RefreshLogs(); };
			period.SetPeriodNow();
			gridLog.BorderStyle = BorderStyle.None;
			gridLog.DataGridView.BorderStyle = BorderStyle.None;
			gridLog.ContextMenuGrid.Dispose();
			gridLog.DataGridView.DoubleClick += GridLogDoubleClick;
			gridLog.DataGridView.CellPainting += DataGridViewCellPainting;

			Closed += QueriesFormClosed;
			// Image columns are locked before the first load. RefreshGroups then cascades to
			// queries and logs.
			Load += delegate
			{
				FixedColumns(gridQuery.DataGridView);
				FixedColumns(gridLog.DataGridView);
				RefreshGroups();
			};
			// No Interval is set, so the WinForms default of 100 ms applies. Each tick
			// re-evaluates command availability.
			timer.Start();

			// These run after the designer-wired action handlers on the same buttons, so focus
			// returns to the grid once an action finishes.
			toolQueryRefresh.Click += ToolQueryClick;
			toolQueryAdd.Click += ToolQueryClick;
			toolQueryEdit.Click += ToolQueryClick;
			toolQueryDelete.Click += ToolQueryClick;
			toolQueryProc.Click += ToolQueryClick;
			toolQueryUnproc.Click += ToolQueryClick;
			toolQueryPermissions.Click += ToolQueryClick;
		}

		#endregion

		private void ToolQueryClick(object sender, EventArgs e)
		{
			gridQuery.Focus();
		}

		/// <summary>
		/// Reloads logs only when the row changes. Moving between columns of the same row does
		/// nothing. A null current cell maps to -1.
		/// </summary>
		private void GridQueryCurrentCellChanged(object sender, EventArgs e)
		{
			var rowIndex = gridQuery.DataGridView.CurrentCell != null ? gridQuery.DataGridView.CurrentCell.RowIndex : -1;
			if (rowIndex == _rowIndex)
			{
				return;
			}
			_rowIndex = rowIndex;
			RefreshLogs();
		}

		private void GridQueryCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (gridQuery.DataGridView.Rows.Count > 0)
			{
				var dragSize = SystemInformation.DragSize;
				// If SystemInformation.DragSize is 4x4 and the press is at (50,20), the box spans
				// (48,18) to (52,22). A drag starts only after the cursor leaves it.
				_dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width/2, e.Y - dragSize.Height/2), dragSize);
			}
			else
			{
				_dragBoxFromMouseDown = Rectangle.Empty;
			}
		}

		private void GridQueryCellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
		{
			_dragBoxFromMouseDown = Rectangle.Empty;
		}

		private void GridQueryCellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (0 == (e.Button & MouseButtons.Left))
			{
				return;
			}
			// An empty box means the press happened with no rows or has since been released, so no
			// drag starts.
			if (_dragBoxFromMouseDown == Rectangle.Empty || _dragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				return;
			}
			// Carries the selected QUERY. TreeGroupDragDrop reads Query again on drop rather than
			// the dragged data.
			gridQuery.DataGridView.DoDragDrop(Query, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
		}

		/// <summary>
		/// Uses the first selected cell, not CurrentCell. Returns -1 for an empty grid or when
		/// nothing is selected.
		/// </summary>
		private int QueryRowIndex
		{
			get
			{
				if (gridQuery.DataGridView.Rows.Count == 0)
				{
					return -1;
				}
				var selectedCellCollection = gridQuery.DataGridView.SelectedCells;
				return selectedCellCollection.Count > 0 ? selectedCellCollection[0].RowIndex : -1;
			}
		}

		private int LogRowIndex
		{
			get
			{
				if (gridLog.DataGridView.Rows.Count == 0)
				{
					return -1;
				}
				var selectedCellCollection = gridLog.DataGridView.SelectedCells;
				return selectedCellCollection.Count > 0 ? selectedCellCollection[0].RowIndex : -1;
			}
		}

		#region Methods

		public QUERY_GROUP QueryGroup
		{
			get
			{
				return treeGroup.CurrentItem;
			}
		}

		public QUERY Query
		{
			get
			{
				var rowIndex = QueryRowIndex;
				// Bounds-checked against _queries, so a stale index after a reload yields null
				// instead of throwing.
				return rowIndex >= 0 && rowIndex < _queries.Count ? _queries[rowIndex] : null;
			}
		}

		public QUERY_LOG QueryLog
		{
			get
			{
				var rowIndex = LogRowIndex;
				return rowIndex >= 0 && rowIndex < _logs.Count ? _logs[rowIndex] : null;
			}
		}

		public bool CanQueryNext()
		{
			var query = Query;
			return query != null && _queries.IndexOf(query) != _queries.Count - 1;
		}

		/// <summary>
		/// Moves the grid selection one row down in the same column and returns that report.
		/// Returns null when nothing is selected or the last row is current. For example, with 3
		/// reports and row 1 selected, it selects row 2 and returns _queries[2]. With row 2
		/// selected it returns null.
		/// </summary>
		public QUERY QueryNext()
		{
			var query = Query;
			if (query == null)
			{
				return null;
			}
			var index = _queries.IndexOf(query);
			if (index == _queries.Count - 1)
			{
				return null;
			}
			var columnIndex = gridQuery.DataGridView.CurrentCell.ColumnIndex;
			// The old cell is deselected first because Query reads SelectedCells. Leaving it
			// selected could keep returning the old row.
			gridQuery.DataGridView.CurrentCell.Selected = false;
			gridQuery.DataGridView.CurrentCell = gridQuery.DataGridView.Rows[++index].Cells[columnIndex];
			gridQuery.DataGridView.CurrentCell.Selected = true;
			return _queries[index];
		}

		public bool CanQueryPrev()
		{
			var query = Query;
			return query != null && _queries.IndexOf(query) != 0;
		}

		/// <summary>
		/// Mirror of QueryNext: moves one row up and returns null at index 0.
		/// </summary>
		public QUERY QueryPrev()
		{
			var query = Query;
			if (query == null)
			{
				return null;
			}
			var index = _queries.IndexOf(query);
			if (0 == index)
			{
				return null;
			}
			var columnIndex = gridQuery.DataGridView.CurrentCell.ColumnIndex;
			gridQuery.DataGridView.CurrentCell.Selected = false;
			gridQuery.DataGridView.CurrentCell = gridQuery.DataGridView.Rows[--index].Cells[columnIndex];
			gridQuery.DataGridView.CurrentCell.Selected = true;
			return _queries[index];
		}

		public void RefreshGroups()
		{
			_groups.Clear();
			_groups.AddRange(_groupBl.List());
			treeGroup.Source = _groups;
			RefreshQueries();
		}

		public void RefreshQueries()
		{
			_rowIndex = -1;
			_queries.Clear();
			// Without a selected group the list stays empty, and permissions are not refreshed.
			if (treeGroup.CurrentItem != null)
			{
				_permissions.RefreshPermissions();
				_queries.AddRange(_queryBl.List(treeGroup.CurrentItem.ID_QUERY_GROUP_GLOBAL, string.Empty));
			}
			// The same list instance is rebound after being refilled.
			gridQuery.DataSource = _queries;
			RefreshLogs();
		}

		public void RefreshLogs()
		{
			_logs.Clear();
			var query = Query;
			if (query != null)
			{
				// The log query is limited to the period control's DateFrom and DateTo range.
				_logs.AddRange(_logBl.List(query.ID_QUERY_GLOBAL, period.DateFrom, period.DateTo, string.Empty));
			}
			gridLog.DataSource = _logs;
		}

		#endregion

		/// <summary>
		/// Offers to save only when the tree reports unsaved changes. Declining discards them.
		/// </summary>
		private void QueriesFormClosed(object sender, EventArgs e)
		{
			if (!treeGroup.IsChanged())
			{
				return;
			}
			if (MessageBox.Show(@"Сохранить изменения в классах отчетов ?", @"Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			TreeGroupSaved(sender, e);
		}

		private void TreeGroupDragDrop(object sender, DragEventArgs e)
		{
			// A drop outside any node or with no selected report is ignored. Otherwise the report
			// is reassigned and the grid reloaded, so it drops out of view unless the target is
			// the current group.
			var group = treeGroup.GetItemAt(e.X, e.Y);
			if (group == null)
			{
				return;
			}
			var query = Query;
			if (query == null)
			{
				return;
			}
			_queryBl.ChangeGroup(group.ID_QUERY_GROUP_GLOBAL, query.ID_QUERY_GLOBAL);
			RefreshQueries();
		}

		private void TreeGroupAfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshQueries();
		}

		private void TreeGroupSaved(object sender, EventArgs e)
		{
			SaveGroup();
		}

		public void SaveGroup()
		{
			// The tree's state is saved only after the business layer's Save returns, so an
			// exception there leaves it unmarked.
			_groupBl.Save(treeGroup.Source);
			treeGroup.SaveState();
		}

		private void TreeGroupNodeDeleting(object sender, TreeViewCancelEventArgs e)
		{
			var group = (QUERY_GROUP) e.Node.Tag;
			// CheckCanDelete returns a message explaining the refusal. Null or empty allows
			// deletion, and ShowError shows nothing for that case.
			var result = _groupBl.CheckCanDelete(group.ID_QUERY_GROUP_GLOBAL);
			e.Cancel = !string.IsNullOrEmpty(result);
			ShowError(result);
		}

		private static void TreeGroupNodeEdited(object sender, TreeViewEventArgs e)
		{
			var group = (QUERY_GROUP) e.Node.Tag;
			// Copies the node label into NAME so a later Save persists the rename. Added nodes get
			// the same treatment below.
			group.NAME = e.Node.Text;
		}

		private static void TreeGroupNodeAdded(object sender, TreeViewEventArgs e)
		{
			var group = (QUERY_GROUP) e.Node.Tag;
			group.NAME = e.Node.Text;
		}

		private void MainRefreshClick(object sender, EventArgs e)
		{
			RefreshGroups();
		}

		private void QueryRefreshClick(object sender, EventArgs e)
		{
			RefreshQueries();
		}

		private void GridLogDoubleClick(object sender, EventArgs e)
		{
			var log = QueryLog;
			if (log == null)
			{
				return;
			}
			// ERROR is read as flags. The viewer opens only when at least one of the six pre, SQL
			// or post result flags is set, so a value of 0 does nothing.
			var mode = (QueryExecuteResultMode) log.ERROR;
			if ((mode & QueryExecuteResultMode.PreAbort) != QueryExecuteResultMode.PreAbort
				&& (mode & QueryExecuteResultMode.PreError) != QueryExecuteResultMode.PreError
				&& (mode & QueryExecuteResultMode.SqlError) != QueryExecuteResultMode.SqlError
				&& (mode & QueryExecuteResultMode.SqlSuccess) != QueryExecuteResultMode.SqlSuccess
				&& (mode & QueryExecuteResultMode.PostError) != QueryExecuteResultMode.PostError
				&& (mode & QueryExecuteResultMode.PostSuccess) != QueryExecuteResultMode.PostSuccess)
			{
				return;
			}
			// The entry is reloaded by its ID, and that loaded object is what the viewer receives,
			// not the list row.
			log = _logBl.Load(log.ID_QUERY_LOG_GLOBAL);
			using (var form = new QueryForm())
			{
				form.Initialize(new QueryLogWrapper(log, false), false);
				form.Text = @"Результат выполнения отчета";
				form.ShowDialog();
			}
		}

		private void QueryAddClick(object sender, EventArgs e)
		{
			using (var form = new QueryForm())
			{
				// Guid.Empty asks the editor for a new report. The list reloads after the dialog
				// whatever its result.
				form.Initialize(Guid.Empty, this);
				form.ShowDialog();
				RefreshQueries();
			}
		}

		private void QueryEditClick(object sender, EventArgs e)
		{
			// Needed for the double-click path, which bypasses the button's enabled state.
			if (!toolQueryEdit.Enabled)
			{
				return;
			}
			var query = Query;
			if (query == null)
			{
				return;
			}
			using (var form = new QueryForm())
			{
				form.Initialize(query.ID_QUERY_GLOBAL, this);
				form.ShowDialog();
				RefreshQueries();
			}
		}

		private void QueryDeleteClick(object sender, EventArgs e)
		{
			var query = Query;
			if (query == null)
			{
				return;
			}
			// Deletion, acceptance and its reversal run without confirmation and then reload the
			// list.
			_queryBl.Delete(query.ID_QUERY_GLOBAL);
			RefreshQueries();
		}

		private void QueryProcClick(object sender, EventArgs e)
		{
			var query = Query;
			if (query == null)
			{
				return;
			}
			_queryBl.Proc(query.ID_QUERY_GLOBAL);
			RefreshQueries();
		}

		private void QueryUnprocClick(object sender, EventArgs e)
		{
			var query = Query;
			if (query == null)
			{
				return;
			}
			_queryBl.Unproc(query.ID_QUERY_GLOBAL);
			RefreshQueries();
		}

		private void QueryPermissionsClick(object sender, EventArgs e)
		{
			var query = Query;
			if (query == null)
			{
				return;
			}
			using (var form = new PermissionsForm())
			{
				form.Source = _queryBl.LoadRolePermissions(query.ID_QUERY_GLOBAL);
				form.Note = string.Format("Класс:\t{0}\r\n\r\nОтчет:\t{1}", query.GROUP_NAME, query.NAME);
				// Changes are saved only when the dialog returns OK.
				if (form.ShowDialog() == DialogResult.OK)
				{
					_queryBl.SavePermissions(form.Source);
				}
			}
		}

		private void QueryExecClick(object sender, EventArgs e)
		{
			var query = Query;
			if (query == null)
			{
				return;
			}
			using (var form = new QueryForm())
			{
				// A fresh log entry with MODE "EXEC" starts the run. Afterwards only the logs
				// reload, since the report itself is unchanged.
				var queryLog = new QUERY_LOG {ID_QUERY_GLOBAL = query.ID_QUERY_GLOBAL, MODE = "EXEC"};
				var wrapper = new QueryLogWrapper(queryLog, true);
				form.Initialize(wrapper, true);
				form.ShowDialog();
				RefreshLogs();
			}
		}

		private static void DataGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (sender == null || e.Value == null || e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			var dgv = sender as DataGridView;
			if (dgv == null)
			{
				return;
			}
			if (!ImageColumnNames.Contains(dgv.Columns[e.ColumnIndex].Name))
			{
				return;
			}
			// Handled suppresses default painting, so the text of these columns is never drawn,
			// only an icon.
			e.Handled = true;
			var cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
			using (Brush backColorBrush = new SolidBrush(cell.Selected ? dgv.DefaultCellStyle.SelectionBackColor : dgv.DefaultCellStyle.BackColor))
			{
				using (Pen gridLinePen = new Pen(dgv.GridColor))
				{
					// The fill stops 1 px short of the right and bottom edges, and the two lines
					// redraw the grid borders there.
					e.Graphics.FillRectangle(backColorBrush, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right - e.CellBounds.Left - 1, e.CellBounds.Bottom - e.CellBounds.Top - 1);
					e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Top);
					e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
					var image = GetImage(e.Value.ToString());
					if (image != null)
					{
						// Centres a 16x16 icon. A cell 50x22 at (100,40) draws it at x = 100 +
						// (50-16)/2 = 117 and y = 40 + (22-16)/2 = 43.
						e.Graphics.DrawImage(image, e.CellBounds.Left + (e.CellBounds.Right - e.CellBounds.Left - 16)/2, e.CellBounds.Top + (e.CellBounds.Bottom - e.CellBounds.Top - 16)/2, 16, 16);
					}
				}
			}
			e.Graphics.Flush();
		}

		private static Image GetImage(string value)
		{
			// Maps the displayed description text to an icon by exact match. Any other text,
			// including an empty string, gets the blue circle.
			switch (value)
			{
				case "Сохранение":
				case "Изменение":
				case "Сохранен":
					return Resources.Save;
				case "Акцептация":
				case "Акцептован":
					return Resources.Proc;
				case "Удаление":
				case "Удален":
					return Resources.Delete;
				case "Выполнение":
					return Resources.Exec;
				case "Отмена акцептации":
					return Resources.Unproc;
				case "Ошибка при выполнении PRE-SQL":
				case "Ошибка при выполнении SQL":
				case "Ошибка при выполнении POST-SQL":
					return Resources.RedCircle;
				case "Запрос прерван пользователем":
					return Resources.YellowCircle;
				case "Нет ошибок":
					return Resources.GreenCircle;
				default:
					return Resources.BlueCircle;
			}
		}

		private static void FixedColumns(DataGridView grid)
		{
			foreach (var column in grid.Columns)
			{
				if (ImageColumnNames.Contains(((DataGridViewColumn) column).Name))
				{
					((DataGridViewColumn) column).Resizable = DataGridViewTriState.False;
				}
			}
		}

		private static void ShowError(string message)
		{
			if (!string.IsNullOrEmpty(message))
			{
				MessageBox.Show(message, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void TimerTick(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void SetControlState()
		{
			// The status text reads toolQueryAdd.Enabled before it is recomputed below, so it
			// reflects the previous tick.
			status0.Text = toolQueryAdd.Enabled ? string.Format("Загружено отчетов: {0}, позиций: {1}", _queries.Count, _logs.Count) : "Для начала работы создайте класс отчетов";
			var query = Query;
			// First every selection-dependent command is enabled exactly when a report is
			// selected. The permission and state checks below then narrow them.
			toolQueryEdit.Enabled = popupQueryEdit.Enabled = toolQueryDelete.Enabled = popupQueryDelete.Enabled =
				toolQueryProc.Enabled = popupQueryProc.Enabled = toolQueryExec.Enabled = popupQueryExec.Enabled =
					toolQueryUnproc.Enabled = popupQueryUnproc.Enabled = toolQueryPermissions.Enabled = popupQueryPermissions.Enabled = query != null;
			// Adding needs at least one group and admin rights. Source is set by RefreshGroups
			// during Load.
			toolQueryAdd.Enabled = popupQueryAdd.Enabled = (treeGroup.Source.Count > 0) && _permissions.IsAdmin;
			if (query == null)
			{
				return;
			}
			toolQueryExec.Enabled = popupQueryExec.Enabled = !query.STATE.Equals("DEL");
			toolQueryEdit.Enabled = popupQueryEdit.Enabled = _permissions.AllowedSave(query);
			toolQueryDelete.Enabled = popupQueryDelete.Enabled = _permissions.AllowedDel(query);
			toolQueryProc.Enabled = popupQueryProc.Enabled = _permissions.AllowedProc(query);
			toolQueryUnproc.Enabled = popupQueryUnproc.Enabled = _permissions.AllowedUnproc(query);
			// Running requires both permission and STATE "PROC". This assignment is the one that
			// takes effect for the Exec commands.
			toolQueryExec.Enabled = popupQueryExec.Enabled = _permissions.AllowedExec(query) && (query.STATE == "PROC");
			// State narrows the permission result. Acceptance is offered only from "SAVE", and its
			// reversal only from "PROC". For example, a permitted report in "SAVE" enables Proc
			// and disables Unproc and Exec.
			if (toolQueryProc.Enabled)
			{
				toolQueryProc.Enabled = popupQueryProc.Enabled = (query.STATE == "SAVE");
			}
			if (toolQueryUnproc.Enabled)
			{
				toolQueryUnproc.Enabled = popupQueryUnproc.Enabled = (query.STATE == "PROC");
			}
		}

		/// <summary>
		/// Designer-wired to period.ValueChanged. Reloads the history for the new date range.
		/// </summary>
		private void period_ValueChanged(object sender, EventArgs e)
		{
			RefreshLogs();
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the image list, the context menu and the timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
