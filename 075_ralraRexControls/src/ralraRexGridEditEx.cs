/*
 * A UserControl that wraps a DevExpress grid with an advanced banded view, sizing bands and
 * columns by percentages. A caller calls BeginUpdate, adds bands with AddGridBand and columns with
 * AddColumn, attaches editors, then calls EndUpdate, which recomputes widths and ends the grid
 * update. AddSelectEditor stores a callback per column in tableEditors, keyed by the column's hash
 * code. Editor buttons, double-clicks and the Enter, F4, Space and F8 keys look up the callback
 * for the focused column and pass it the focused row and an action. A context menu raises
 * GridAction to add, delete or restore a row; it is taken off while a cell editor is open.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using ralraRex.CommonEx;

using ralraRex.Interfaces;
#endregion

namespace ralraRex.Controls
{
    /// <summary>
    /// Pairs a band with its width as a percentage of the usable grid width, which NormalizeColumns
    /// reads. A negative width becomes 100, the full width; zero is kept.
    /// </summary>
    public class GridBand2
    {
        public int Width;
        public GridBand GridBand;

        public GridBand2(GridBand gridBand, int width)
        {
            GridBand = gridBand;
            if (width < 0)
            {
                width = 100;
            }
            Width = width;
        }
    }
    /// <summary>
    /// Контрол для отображения DataGrid, унаследованый от UserControl
    /// Упрощает использование DevExpress контрола DataGrid
    /// </summary>
    public partial class ralraRexGridEditEx : UserControl
	{
        #region События контрола

        private bool isChanged;
        /// <summary>
        /// Private backing event behind the GridAction accessors, so the menu handlers can check
        /// for subscribers before raising it.
        /// </summary>
        private event EventHandlerGridAction2 gridAction;
		/// <summary>
		/// Событие контрола для обработки нажатий на Edit
		/// </summary>
		public event EventHandlerGridAction2 GridAction
		{
			add { gridAction += value; }
			remove { gridAction -= value; }
		}

        public bool IsChanged { get { return isChanged; } }
        
        #endregion

		#region Вложенный класс GridColumn
		/// <summary>
		/// Stored in a column's Tag. Width is a percentage of the owning band's width. A negative
		/// value becomes 100.
		/// </summary>
		private class GridColumn2
		{
			public int Width;
			public BandedGridColumn GridColumn;

			public GridColumn2(BandedGridColumn column, int width)
			{
				GridColumn = column;
				if (width < 0)
				{	
					width = 100;
				}
				Width = width;
			}
		}
		#endregion

		#region Поля и свойства

		/// <summary>
		/// GridBand2 entries in the order the bands were added. BeginUpdate clears it and
		/// NormalizeColumns walks it.
		/// </summary>
		private ArrayList gridBands = new ArrayList();

		/// <summary>
		/// Maps a column's GetHashCode value to its EventHandlerGridEditor2 callback. BeginUpdate
		/// does not clear it.
		/// </summary>
		private Hashtable tableEditors = new System.Collections.Hashtable();


		/// <summary>
		/// InitializeAppearance needs gridControl1 from InitializeComponent to build bandedView1.
		/// NormalizeColumns then fits the grid to the control and returns early, because no bands
		/// exist yet.
		/// </summary>
		public ralraRexGridEditEx()
		{
			InitializeComponent();
			InitializeAppearance();
			NormalizeColumns();
		}
		#endregion
		


		#region  Public Methods

		/// <summary>
		/// The band cannot be moved by the user. widthPct takes effect only at the next
		/// NormalizeColumns, that is on EndUpdate or a resize. For example, 50 on a 432-pixel
		/// control gives 50 * 400 / 100 = 200.
		/// </summary>
		public GridBand AddGridBand(string caption, int widthPct)
		{
			GridBand gridBand = new GridBand();
			gridBand.Caption = caption;
			gridBand.OptionsBand.AllowMove = false;
			bandedView1.Bands.Add(gridBand);
			gridBands.Add(new GridBand2(gridBand, widthPct));

			return gridBand;
		}

        /// <summary>
        /// Adds the column, then a numeric editor with the given format that also rejects the '-'
        /// key.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn AddColumn(GridBand gridBand, int bandRowIndex, int width, string fieldName, string caption, bool allowEdit, ENumFormat frm)
        {
            GridColumn col = AddColumn(gridBand, bandRowIndex, width, fieldName, caption, allowEdit);
            AddPositiveNumEditor(col, frm);
            return col;
        }

        /// <summary>
        /// Hides both items but leaves the context menu itself attached.
        /// </summary>
        public void HideContexMenu()
        {
            menuItemAdd.Visible = false;
            menuItemDel.Visible = false;
        }

		/// <summary>
		/// width is a percentage of the band's width. ColVIndex takes the band's column count
		/// before the add, so columns line up left to right in the order added. fieldName is used
		/// as both the name and the data binding.
		/// </summary>
		public DevExpress.XtraGrid.Columns.GridColumn AddColumn(GridBand gridBand, int bandRowIndex, int width, string fieldName, string caption, bool allowEdit)
		{
			BandedGridColumn col = new BandedGridColumn();
			col.Tag = new GridColumn2(col, width);
			col.RowIndex = bandRowIndex;
			col.ColVIndex = gridBand.Columns.Count;
			col.OptionsColumn.AllowEdit = allowEdit;
			col.OptionsFilter.AllowFilter = false;
			col.Name = fieldName;
			col.FieldName = fieldName;
			col.Caption = caption;
			col.Visible = true;

			gridBand.Columns.Add(col);

			return col;

		}

		/// <summary>
		/// Stores the callback under the column's hash key, replacing any earlier one for that
		/// column. AllowEdit is forced on so the editor opens and its buttons can be pressed. When
		/// allowEdit is false, the text box is hidden and only the buttons remain.
		/// </summary>
		public RepositoryItemButtonEdit AddSelectEditor(GridColumn col, EventHandlerGridEditor2 gridEditor, bool allowEdit)
		{
			// Оставляем только кнопку выбора !!!
			DevExpress.XtraEditors.Controls.EditorButton btn1 = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis);
			DevExpress.XtraEditors.Controls.EditorButton btn2 = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete);

			RepositoryItemButtonEdit itemButtonEdit = new RepositoryItemButtonEdit();
			itemButtonEdit.Buttons.Clear();
			itemButtonEdit.Buttons.Add(btn1);// выбрать объект
			itemButtonEdit.Buttons.Add(btn2);// очистить объект

			// зарегистрировать обработчик
			int key = col.GetHashCode();
			tableEditors[key] = gridEditor;

			itemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GridEditor_Click);
			itemButtonEdit.KeyDown += new KeyEventHandler(this.GridEditor_KeyDown);
			itemButtonEdit.DoubleClick += new EventHandler(this.GridEditor_DoubleClick);
            
			col.OptionsColumn.AllowEdit = true;
			col.ColumnEdit = itemButtonEdit;
			if (!allowEdit)
			{	// только просмотр
				itemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			}

			return itemButtonEdit;
		}

        /// <summary>
        /// Any ENumFormat value other than Num, Num2 or NumAllRoundInt leaves the format string
        /// empty.
        /// </summary>
        public void SetFormat(GridColumn col, ralraRex.Controls.ENumFormat frm)
        {
            string formatNumString = "";
            if (frm == ralraRex.Controls.ENumFormat.Num)
                formatNumString = "### ### ###,##0";
            if (frm == ralraRex.Controls.ENumFormat.Num2)
                formatNumString = "### ### ###,##0.00";
            if (frm == ralraRex.Controls.ENumFormat.NumAllRoundInt)
                formatNumString = "##################";
            col.DisplayFormat.FormatString = formatNumString;
            col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        }

        /// <summary>
        /// Uses the same format mapping as SetFormat, both as the numeric edit mask and as the
        /// column's display format.
        /// </summary>
        public RepositoryItemTextEdit AddNumEditor(GridColumn col, ENumFormat frm)
        {
            string formatNumString = "";
	    if (frm == ENumFormat.Num)
		    formatNumString = "### ### ###,##0";
	    if (frm == ENumFormat.Num2)
		    formatNumString = "### ### ###,##0.00";
	    if (frm == ENumFormat.NumAllRoundInt)
		    formatNumString = "##################";

	    RepositoryItemTextEdit itemText = new RepositoryItemTextEdit();
	    itemText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
	    itemText.Mask.EditMask = formatNumString;
	    itemText.Mask.UseMaskAsDisplayFormat = true;

	    col.DisplayFormat.FormatString = formatNumString;
	    col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        
	    col.ColumnEdit = itemText;

	    return itemText;
        }

        /// <summary>
        /// Adds a KeyPress handler to the numeric editor that swallows '-'.
        /// </summary>
        public RepositoryItemTextEdit AddPositiveNumEditor(GridColumn col, ENumFormat frm)
        {
            RepositoryItemTextEdit itemText = AddNumEditor(col, frm);
            itemText.KeyPress += new KeyPressEventHandler(this.ItemTextEdit_KeyPress);

            return itemText;
        }

		public RepositoryItemComboBox AddComboEditor(GridColumn col)
		{
			RepositoryItemComboBox itemEdit = new RepositoryItemComboBox();
			col.ColumnEdit = itemEdit;
			return itemEdit;
		}

		/// <summary>
		/// The mask "d" is the standard .NET short date pattern of the current culture.
		/// </summary>
		public RepositoryItemDateEdit AddDateEditor(GridColumn col)
		{
			RepositoryItemDateEdit itemText = new RepositoryItemDateEdit();
			itemText.Mask.EditMask = "d";
			itemText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			itemText.Mask.UseMaskAsDisplayFormat = true;

			col.ColumnEdit = itemText;

			return itemText;
		}

		/// <summary>
		/// The getter casts the grid's source to IList, so a source of any other type throws
		/// InvalidCastException.
		/// </summary>
		public IList DataSource
		{
			get { return (IList)gridControl1.DataSource; }
			set { gridControl1.DataSource = value; }
		}

		/// <summary>
		/// Drops all bands, columns and stored band widths so the caller rebuilds the layout from
		/// scratch. Each call must be paired with EndUpdate.
		/// </summary>
		public void BeginUpdate()
		{
			gridBands.Clear();
			this.bandedView1.Bands.Clear();
			this.bandedView1.Columns.Clear();

			gridControl1.BeginUpdate();
		}

		/// <summary>
		/// Widths are recomputed before EndUpdate so the grid redraws once, with its final sizes.
		/// </summary>
		public void EndUpdate()
		{
			this.ralraRexGridEdit_Resize(null, null);
			gridControl1.EndUpdate();
		}
		#endregion

		#region Events
		/// <summary>
		/// The Delete button maps to Clear, Ellipsis to Select, and any other button kind to
		/// Select2. If the focused column has no callback or the focused row handle is negative,
		/// nothing happens.
		/// </summary>
		private void GridEditor_Click(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			GridColumn gridColumn = this.bandedView1.FocusedColumn;
			int key = gridColumn.GetHashCode();

			EventHandlerGridEditor2 gridEditor = tableEditors[key] as EventHandlerGridEditor2;
			if (gridEditor == null || bandedView1.FocusedRowHandle < 0)
			{
				return;
			}
			object gridRow = this.bandedView1.GetRow(bandedView1.FocusedRowHandle);
			ESelectItemAction action = ESelectItemAction.Select2;
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
			{
				action = ESelectItemAction.Clear;
			}
			else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
			{
				action = ESelectItemAction.Select;
			}
			DevExpress.XtraEditors.ButtonEdit butEdit = sender as DevExpress.XtraEditors.ButtonEdit;
			gridEditor(gridRow, gridColumn, butEdit, action);
		}

		/// <summary>
		/// Same lookup as GridEditor_Click, but always passes DblClick.
		/// </summary>
		private void GridEditor_DoubleClick(object sender, EventArgs e)
		{
			GridColumn gridColumn = this.bandedView1.FocusedColumn;
			int key = gridColumn.GetHashCode();
			EventHandlerGridEditor2 gridEditor = tableEditors[key] as EventHandlerGridEditor2;
			if (gridEditor == null || bandedView1.FocusedRowHandle < 0)
			{
				return;
			}
			object gridRow = this.bandedView1.GetRow(bandedView1.FocusedRowHandle);

			DevExpress.XtraEditors.ButtonEdit butEdit = sender as DevExpress.XtraEditors.ButtonEdit;
			gridEditor(gridRow, gridColumn, butEdit, ESelectItemAction.DblClick);
		}

		/// <summary>
		/// Fills the control with the grid, then splits the widths with integer division. For
		/// example, on a 432-pixel control the usable width is 400, a 50% band gets 200 and a 25%
		/// column inside it gets 50. Percentages are not checked to add up to 100.
		/// </summary>
		public void NormalizeColumns()
		{
			this.gridControl1.Top = 0;
			this.gridControl1.Left = 0;
			this.gridControl1.Width = this.Width;
			this.gridControl1.Height = this.Height;	

			//
			// перераспределяем ширины колонок
			//
			if (gridBands == null || gridBands.Count == 0)
				return;

			// The grid width minus 32, but never below 100.
			int gridWidth = Math.Max(100, (gridControl1.Width - 32));
			foreach (GridBand2 gb in gridBands)
			{
				int bandWidth = gb.Width * gridWidth / 100;
				gb.GridBand.Width = bandWidth;

				foreach (BandedGridColumn col in gb.GridBand.Columns)
				{
					GridColumn2 column = col.Tag as GridColumn2;
					if (column != null)
					{
						column.GridColumn.Width = column.Width * bandWidth / 100;
					}
				}
			}
		}

		private void ralraRexGridEdit_Resize(object sender, EventArgs e)
		{
			NormalizeColumns();
		}

		/// <summary>
		/// Keys.Return and Keys.Enter are the same value. Enter, F4 and Space select, F8 clears,
		/// and every other key is ignored. The grid's own KeyDown also calls this handler.
		/// </summary>
		private void GridEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return 
				||  e.KeyCode == Keys.Enter
				||  e.KeyCode == Keys.F4
				||  e.KeyCode == Keys.Space)
			{	// выбрать
				RunAction(sender, e, ESelectItemAction.Select);
			}
			else if (e.KeyCode == Keys.F8)
			{	// очистить
				RunAction(sender, e, ESelectItemAction.Clear);
			}
		}

		/// <summary>
		/// Unlike the click handlers, this returns early when no column has focus.
		/// </summary>
		private void RunAction(object sender, KeyEventArgs e, ESelectItemAction action)
		{
			GridColumn gridColumn = this.bandedView1.FocusedColumn;
			if (gridColumn == null)
				return;
			int key = gridColumn.GetHashCode();

			EventHandlerGridEditor2 gridEditor = tableEditors[key] as EventHandlerGridEditor2;
			if (gridEditor == null || bandedView1.FocusedRowHandle < 0)
			{
				return;
			}
			object gridRow = this.bandedView1.GetRow(bandedView1.FocusedRowHandle);
			DevExpress.XtraEditors.ButtonEdit butEdit = sender as DevExpress.XtraEditors.ButtonEdit;
			gridEditor(gridRow, gridColumn, butEdit, action);
		}

		/// <summary>
		/// Sends grid-level keys through the same mapping, so they work even while no editor is
		/// open.
		/// </summary>
		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			GridEditor_KeyDown(sender, e);
		}

		private void ItemTextEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			// запрещаем ввод отрицательных чисел
			if (e.KeyChar == '-')
			{
				e.Handled = true;
			}
		}
		#endregion

		#region All usefull methods of GridControl

		public DevExpress.XtraGrid.GridControl Grid
		{
			get { return gridControl1; }
		}

		public DevExpress.XtraGrid.Views.Grid.GridView View
		{
			get { return bandedView1; }
		}

		/// <summary>
		/// Passing true makes the open editor reload its cell's current value.
		/// </summary>
		public void RefreshCell()
		{
			bandedView1.RefreshEditor(true);
		}

		/// <summary>
		/// After deleting, focus goes back to the same handle, which now holds the next row. Any
		/// exception is swallowed.
		/// </summary>
		public void DeleteRow()
		{
			try
			{
				int curRowHandle = bandedView1.FocusedRowHandle;
				if (curRowHandle < 0)
				{
					return;
				}
				bandedView1.DeleteRow(curRowHandle);
				bandedView1.FocusedRowHandle = curRowHandle;
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Acts only when the view's data source is an ArrayList. A handle past the end focuses the
		/// last row; on an empty list that is -1. The data is then refreshed.
		/// </summary>
		public void RefreshRow(int rowHandle)
		{
			ArrayList dataList = this.bandedView1.DataSource as ArrayList;
			if (dataList == null)
			{
				return;
			}
			if (rowHandle >= dataList.Count)
			{
				bandedView1.FocusedRowHandle = dataList.Count - 1;
			}
			else if (rowHandle < dataList.Count)
			{
				bandedView1.FocusedRowHandle = rowHandle;
			}
			this.bandedView1.RefreshData();

		}
		#endregion

		#region Events
        /// <summary>
        /// The selected row and focused column are passed along with AddRow. Nothing happens when
        /// no handler is subscribed.
        /// </summary>
        private void menuItemAdd_Click(object sender, EventArgs e)
        {
            if (gridAction != null)
            {
                object row = UtilsEx.SelectedObject(bandedView1);
                gridAction(row,bandedView1.FocusedColumn, EGridAction.AddRow);
            }
        }

        /// <summary>
        /// The restore flag, set through Restore, decides whether RestoreRow or DeleteRow is
        /// raised.
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            if (gridAction != null)
            {
                if (!restore)
                {
                    object row = UtilsEx.SelectedObject(bandedView1);

                    gridAction(row, bandedView1.FocusedColumn, EGridAction.DeleteRow);
                }
                else
                {
                    object row = UtilsEx.SelectedObject(bandedView1);

                    gridAction(row, bandedView1.FocusedColumn, EGridAction.RestoreRow);
                }
                    
            }
        }

        /// <summary>
        /// The context menu is removed while a cell editor is shown. GridView_HiddenEditor puts it
        /// back.
        /// </summary>
        private void GridView_ShownEditor(object sender, EventArgs e)
        {
            this.ContextMenu = null;
        }

        private void GridView_HiddenEditor(object sender, EventArgs e)
        {
            this.ContextMenu = contextMenu;
        }
        #endregion

        private void gridControl1_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Because of the "as" cast, a selected row that is not a DomainObject yields null.
        /// </summary>
        public DomainObject SelectedObject {
            get
            {
                DomainObject obj = UtilsEx.SelectedObject(View) as DomainObject;
                return obj;
            }
        }

        private bool restore = false;

        /// <summary>
        /// Write-only. True turns the delete item into a restore item on Shift+Del; false brings
        /// back the delete text and the Del key.
        /// </summary>
        public bool Restore {
            set
            {
                if (value)
                {
                    menuItemDel.Text = "Восстановить";
                    menuItemDel.Shortcut = Shortcut.ShiftDel;
                }
                else
                {
                    menuItemDel.Text = "Удалить";
                    menuItemDel.Shortcut = Shortcut.Del;
                }
                restore = value;
            }
        }

        /// <summary>
        /// Событие при перемещении курсора на другой объект
        /// </summary>
        public event DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler FocusedRowChanged
        {
            // The handler is attached directly to bandedView1, so the view is the sender of the
            // event.
            add
            {
                bandedView1.FocusedRowChanged += value;
            }
            remove
            {
                bandedView1.FocusedRowChanged -= value;
            }
        }
    }
}
