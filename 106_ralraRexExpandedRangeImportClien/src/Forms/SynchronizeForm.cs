/*
 * Drives a two-tab form for linking records of an outer directory to records of an inner one. Each
 * tab's setup is kept in a KeeperSynchronizeForm: its business logic, its pair of filter controls,
 * its metadata editors, its loaded lists and its saved grid states. The two grids and the toolbar
 * are shared by both tabs. Switching tabs through CurrentKeeper saves the grids' view state into
 * the old keeper, then rebinds both grids to the new keeper's metadata and lists. Bind, unbind,
 * refresh and filter events all act on whichever keeper is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ralraRex.ExpandedRangeImport.BusinessObjects;
using ralraRex.ExpandedRangeImport.Client.Interfases;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.ExpandedRangeImport.Client.Forms
{
    public partial class SynchronizeForm : Form
    {
        /// <summary>
        /// Captures a DataGridView's view state as plain indices so it can be reapplied after the
        /// grid is rebound. It holds the current cell, the selection, the scroll origin and the
        /// first displayed cell.
        /// </summary>
        private class KeeperDataGridViewState
        {
            private int _firstDisplayedScrollingColumnIndex;
            private int _firstDisplayedScrollingRowIndex;
            private Point _firstDisplayedCellAddress;
            private Point[] _selectedCellsAddresses;
            private Point _currentCellsAddress;

            /// <summary>
            /// When the grid has no current cell, CurrentCellAddress yields (-1,-1), and the scroll
            /// indices also come back as -1 on an empty grid. Load treats those -1 values as
            /// "nothing to restore".
            /// </summary>
            public void Save(DataGridView grid)
            {
                _currentCellsAddress = grid.CurrentCellAddress;
                _selectedCellsAddresses = new Point[grid.SelectedCells.Count];
                int i = 0;
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    _selectedCellsAddresses[i++] = new Point(cell.ColumnIndex, cell.RowIndex);
                }
                _firstDisplayedScrollingColumnIndex = grid.FirstDisplayedScrollingColumnIndex;
                _firstDisplayedScrollingRowIndex = grid.FirstDisplayedScrollingRowIndex;
                // When FirstDisplayedCell is null, the same (-1,-1) marker is stored so Load skips
                // it.
                _firstDisplayedCellAddress = grid.FirstDisplayedCell != null ? new Point(grid.FirstDisplayedCell.ColumnIndex, grid.FirstDisplayedCell.RowIndex) : new Point(-1, -1);
            }

            /// <summary>
            /// Each stored index is checked against the grid's current column and row counts, so
            /// state saved from a longer list is clipped rather than throwing. For example, a saved
            /// current cell (1,40) is ignored if the new list has only 12 rows. Setting CurrentCell
            /// can scroll the grid, so the first displayed cell is reapplied last to put the saved
            /// scroll position back.
            /// </summary>
            public void Load(DataGridView grid)
            {
                grid.ClearSelection();
                foreach (Point point in _selectedCellsAddresses)
                {
                    if (point.X >= 0 && point.Y >= 0 && point.X < grid.Columns.Count && point.Y < grid.Rows.Count)
                    {
                        grid[point.X, point.Y].Selected = true;
                    }
                }
                if (_firstDisplayedScrollingColumnIndex >= 0 && _firstDisplayedScrollingColumnIndex < grid.Columns.Count)
                {
                    grid.FirstDisplayedScrollingColumnIndex = _firstDisplayedScrollingColumnIndex;
                }
                if (_firstDisplayedScrollingRowIndex >= 0 && _firstDisplayedScrollingRowIndex < grid.Rows.Count)
                {
                    grid.FirstDisplayedScrollingRowIndex = _firstDisplayedScrollingRowIndex;
                }
                if (_currentCellsAddress.X >= 0 && _currentCellsAddress.Y >= 0 && _currentCellsAddress.X < grid.Columns.Count && _currentCellsAddress.Y < grid.Rows.Count)
                {
                    grid.CurrentCell = grid[_currentCellsAddress.X, _currentCellsAddress.Y];
                }
                if (_firstDisplayedCellAddress.X >= 0 && _firstDisplayedCellAddress.Y >= 0 && _firstDisplayedCellAddress.X < grid.Columns.Count && _firstDisplayedCellAddress.Y < grid.Rows.Count)
                {
                    grid.FirstDisplayedCell = grid[_firstDisplayedCellAddress.X, _firstDisplayedCellAddress.Y];
                }
            }
        }

        /// <summary>
        /// Per-tab bundle. OuterList and InnerList are the very objects bound as the grids'
        /// DataSource, so a grid's CurrentRowIndex indexes straight into them.
        /// </summary>
        private class KeeperSynchronizeForm
        {
            public readonly KeeperDataGridViewState OuterGridKeeper = new KeeperDataGridViewState();
            public readonly KeeperDataGridViewState InnerGridKeeper = new KeeperDataGridViewState();
            public MetaTableEditor OuterMetaTableEditor;
            public MetaTableEditor InnerMetaTableEditor;
            public ISqlExpressionControl OuterFilter;
            public ISqlExpressionControl InnerFilter;
            public ISynchronizeBusinessLogic Bl;
            public IList OuterList;
            public IList InnerList;
        }

        private readonly KeeperSynchronizeForm _keeperAtc;
        private readonly KeeperSynchronizeForm _keeperInn;
        private KeeperSynchronizeForm _currentKeeper;
        /// <summary>
        /// Last current cell of the outer grid, used to tell a row change from a column move within
        /// the same row.
        /// </summary>
        private DataGridViewCell _outerCurrentCell;

        public SynchronizeForm()
        {
            InitializeComponent();

            panelOuterGrid.Text = "Внешний справочник";
            panelInnerGrid.Text = "Справочник еФармы";

            outerGrid.DataGridView.BorderStyle = BorderStyle.None;
            innerGrid.DataGridView.BorderStyle = BorderStyle.None;

            // Moving to another outer row resets the inner filter of the current tab.
            outerGrid.DataGridView.CurrentCellChanged += OuterDataGridView_CurrentCellChanged;

            #region _keeperAtc
            _keeperAtc = new KeeperSynchronizeForm();
            _keeperAtc.Bl = new SYNCHRONIZE_ATC_BL();

            _keeperAtc.InnerFilter = atcInnerFilterUserControl;
            _keeperAtc.OuterFilter = atcOuterFilterUserControl;

            // The grids are still unbound here, so the saved states are empty and the first Load
            // for this tab restores nothing.
            _keeperAtc.OuterGridKeeper.Save(outerGrid.DataGridView);
            _keeperAtc.InnerGridKeeper.Save(innerGrid.DataGridView);
            _keeperAtc.OuterList = _keeperAtc.Bl.GetListOuterObjects(_keeperAtc.OuterFilter.GetSqlExpression());
            _keeperAtc.InnerList = _keeperAtc.Bl.GetListInnerObjects(_keeperAtc.InnerFilter.GetSqlExpression());

            // The metadata codes match the Mnemocode values set in the designer for the two grids.
            _keeperAtc.InnerMetaTableEditor = (MetaTableEditor)AppManager.MetaStoreBl.LoadByCode("SYNCHRONIZE_ATS_CLASSIFIER", typeof(MetaTableEditor));
            _keeperAtc.OuterMetaTableEditor = (MetaTableEditor)AppManager.MetaStoreBl.LoadByCode("SYNCHRONIZE_EXT_DCT_ATC_ROW", typeof(MetaTableEditor));

            pageAtc.Tag = _keeperAtc;
            // Making this keeper current binds both grids to the ATC lists, so the ATC tab is
            // populated before any tab event fires.
            CurrentKeeper = _keeperAtc;
            #endregion

            #region _keeperInn
            _keeperInn = new KeeperSynchronizeForm();
            _keeperInn.Bl = new SYNCHRONIZE_INN_BL();

            _keeperInn.InnerFilter = innInnerFilterUserControl;
            _keeperInn.OuterFilter = innOuterFilterUserControl;

            // By this point the grids already show the ATC data. The state captured here is what
            // Load applies on the first switch to the INN tab, clipped to that tab's row and
            // column counts.
            _keeperInn.OuterGridKeeper.Save(outerGrid.DataGridView);
            _keeperInn.InnerGridKeeper.Save(innerGrid.DataGridView);
            _keeperInn.OuterList = _keeperInn.Bl.GetListOuterObjects(_keeperInn.OuterFilter.GetSqlExpression());
            _keeperInn.InnerList = _keeperInn.Bl.GetListInnerObjects(_keeperInn.InnerFilter.GetSqlExpression());

            _keeperInn.InnerMetaTableEditor = (MetaTableEditor)AppManager.MetaStoreBl.LoadByCode("SYNCHRONIZE_SUBSTANCE", typeof(MetaTableEditor));
            _keeperInn.OuterMetaTableEditor = (MetaTableEditor)AppManager.MetaStoreBl.LoadByCode("SYNCHRONIZE_EXT_DCT_INN_ROW", typeof(MetaTableEditor));

            // Tabs_SelectedIndexChanged reads the keeper back from this Tag.
            pageInn.Tag = _keeperInn;
            #endregion

            // Starts the periodic status-bar update in Timer_Tick.
            timer.Start();
        }

        private void OuterDataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Fires again when the same cell is reassigned; ignoring that avoids needless filter
            // resets.
            if (_outerCurrentCell == outerGrid.DataGridView.CurrentCell)
            {
                return;
            }
            int oRowIndex = _outerCurrentCell != null ? _outerCurrentCell.RowIndex : -1;
            int nRowIndex = outerGrid.DataGridView.CurrentCell != null ? outerGrid.DataGridView.CurrentCell.RowIndex : -1;
            // Stored before the row comparison so that column-only moves are still tracked as the
            // latest cell.
            _outerCurrentCell = outerGrid.DataGridView.CurrentCell;
            // For example, moving from (0,3) to (2,3) stays on row 3 and leaves the inner filter
            // alone.
            if (oRowIndex == nRowIndex)
            {
                return;
            }
            CurrentKeeper.InnerFilter.Reset();
        }

        private KeeperSynchronizeForm CurrentKeeper
        {
            get 
            {
                return _currentKeeper;
            }
            set
            {
                // Reassigning the same keeper does nothing, so reselecting the current tab does
                // not rebind the grids.
                if (_currentKeeper == value)
                {
                    return;
                }
                // Both tabs' filter controls are docked to fill the same panels, so only the
                // current keeper's pair is made visible. The outgoing tab's scroll and selection
                // are stored so it can be restored later.
                if (_currentKeeper != null)
                {
                    ((UserControl)_currentKeeper.InnerFilter).Visible = false;
                    ((UserControl)_currentKeeper.OuterFilter).Visible = false;
                    _currentKeeper.OuterGridKeeper.Save(outerGrid.DataGridView);
                    _currentKeeper.InnerGridKeeper.Save(innerGrid.DataGridView);
                }
                _currentKeeper = value;
                if (_currentKeeper == null)
                {
                    return;
                }
                ((UserControl)_currentKeeper.InnerFilter).Visible = true;
                ((UserControl)_currentKeeper.OuterFilter).Visible = true;
                
                // The handler is detached while the outer grid is rebound and its state restored.
                // Otherwise those programmatic cell changes would reset the inner filter.
                outerGrid.DataGridView.CurrentCellChanged -= OuterDataGridView_CurrentCellChanged;
                // The data source is cleared before Initialize so the new metadata is applied to
                // an unbound grid.
                outerGrid.DataSource = null;
                outerGrid.Mnemocode = _currentKeeper.OuterMetaTableEditor.Mnemocode;
                outerGrid.Initialize(_currentKeeper.OuterMetaTableEditor);
                outerGrid.DataSource = _currentKeeper.OuterList;
                _currentKeeper.OuterGridKeeper.Load(outerGrid.DataGridView);
                outerGrid.DataGridView.CurrentCellChanged += OuterDataGridView_CurrentCellChanged;

                innerGrid.DataSource = null;
                innerGrid.Mnemocode = _currentKeeper.InnerMetaTableEditor.Mnemocode;
                innerGrid.Initialize(_currentKeeper.InnerMetaTableEditor);
                innerGrid.DataSource = _currentKeeper.InnerList;
                _currentKeeper.InnerGridKeeper.Load(innerGrid.DataGridView);

                outerGrid.Focus();
            }
        }

        private void ToolRefresh_Click(object sender, EventArgs e)
        {
            RefreshGrid(outerGrid, CurrentKeeper.Bl.GetListOuterObjects(CurrentKeeper.OuterFilter.GetSqlExpression()));
            RefreshGrid(innerGrid, CurrentKeeper.Bl.GetListInnerObjects(CurrentKeeper.InnerFilter.GetSqlExpression()));
        }

        /// <summary>
        /// Refills the grid's bound list in place instead of binding a new one, which keeps the
        /// keeper's OuterList or InnerList the same object as the DataSource. Returns without
        /// change when nothing is bound. The foreach casts every item to
        /// ISynchronizeBusinessObject, so an item of another type throws InvalidCastException after
        /// the old contents are already cleared.
        /// </summary>
        private static void RefreshGrid(TableEditorControl editor, IList list)
        {
            if (editor.DataSource == null)
            {
                return;
            }
            IList data = (IList)editor.DataSource;
            data.Clear();
            foreach (ISynchronizeBusinessObject bo in list)
            {
                data.Add(bo);
            }
            // Assigns the same list object back after it has been refilled.
            editor.DataSource = data;
        }

        /// <summary>
        /// Needs a current row in both grids; each row index is looked up in the keeper's lists.
        /// For example, outer row 2 and inner row 5 lead to Bind(OuterList[2].Id, InnerList[5].Id).
        /// Only the outer grid is reloaded afterwards, and its current filter is reapplied.
        /// </summary>
        private void ToolBind_Click(object sender, EventArgs e)
        {
            ISynchronizeBusinessObject outerBo = outerGrid.CurrentRowIndex > -1 ? CurrentKeeper.OuterList[outerGrid.CurrentRowIndex] as ISynchronizeBusinessObject : null;
            ISynchronizeBusinessObject innerBo = innerGrid.CurrentRowIndex > -1 ? CurrentKeeper.InnerList[innerGrid.CurrentRowIndex] as ISynchronizeBusinessObject : null;
            if (outerBo == null || innerBo == null)
            {
                return;
            }
            CurrentKeeper.Bl.Bind(outerBo.Id, innerBo.Id);
            RefreshGrid(outerGrid, CurrentKeeper.Bl.GetListOuterObjects(CurrentKeeper.OuterFilter.GetSqlExpression()));
        }

        /// <summary>
        /// Only the outer side's current row is needed. The outer grid is then reloaded with the
        /// current outer filter.
        /// </summary>
        private void ToolUnbind_Click(object sender, EventArgs e)
        {
            ISynchronizeBusinessObject outerBo = outerGrid.CurrentRowIndex > -1 ? CurrentKeeper.OuterList[outerGrid.CurrentRowIndex] as ISynchronizeBusinessObject : null;
            if (outerBo == null)
            {
                return;
            }
            CurrentKeeper.Bl.Unbind(outerBo.Id);
            RefreshGrid(outerGrid, CurrentKeeper.Bl.GetListOuterObjects(CurrentKeeper.OuterFilter.GetSqlExpression()));
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each tab page's Tag holds its keeper, set in the constructor.
            CurrentKeeper = (KeeperSynchronizeForm)tabs.SelectedTab.Tag;
        }

        /// <summary>
        /// The four filter handlers below ignore the sender and read the filter from CurrentKeeper;
        /// only the current keeper's filter controls are visible.
        /// </summary>
        private void InnOuterFilterUserControl_RefreshData(object sender, EventArgs e)
        {
            RefreshGrid(outerGrid, CurrentKeeper.Bl.GetListOuterObjects(CurrentKeeper.OuterFilter.GetSqlExpression()));
        }

        private void InnInnerFilterUserControl_RefreshData(object sender, EventArgs e)
        {
            RefreshGrid(innerGrid, CurrentKeeper.Bl.GetListInnerObjects(CurrentKeeper.InnerFilter.GetSqlExpression()));
        }

        private void AtcInnerFilterUserControl_RefreshData(object sender, EventArgs e)
        {
            RefreshGrid(innerGrid, CurrentKeeper.Bl.GetListInnerObjects(CurrentKeeper.InnerFilter.GetSqlExpression()));
        }

        private void AtcOuterFilterUserControl_RefreshData(object sender, EventArgs e)
        {
            RefreshGrid(outerGrid, CurrentKeeper.Bl.GetListOuterObjects(CurrentKeeper.OuterFilter.GetSqlExpression()));
        }

        /// <summary>
        /// Runs on every timer tick; no interval is set, so the Windows Forms default applies. The
        /// text shows outer then inner grid row counts, for example 120/45.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            statusText.Text = string.Format("Загружено строк {0}/{1}", outerGrid.DataGridView.Rows.Count, innerGrid.DataGridView.Rows.Count);
        }
    }
}
