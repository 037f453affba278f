/*
 * A Windows Forms user control that wraps one DevExpress grid control and its single grid view. It
 * adds columns whose base widths are kept in a side list, and attaches in-place editors for
 * selection buttons, numbers, combo boxes and check boxes. Each select editor's delegate is stored
 * under its column's hash code. Clicks, double-clicks and the Space, Return, F4 and F8 keys look
 * up the focused column's delegate and call it with the focused DataRow and an action. Callers
 * wrap column setup in BeginUpdate and EndUpdate so that widths are recomputed once the columns
 * are rebuilt.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.Interfaces;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

using DevExpress.XtraGrid.Columns;
using gvs = DevExpress.XtraGrid.Views.Grid;
using System.Data;
using ralraRex.Controls.Controls;
using DevExpress.Utils;

namespace ralraRex.Controls {
	public class ralraRexGridEdit : UserControl
	{
        /// <summary>
        /// Holds GridColumn2 entries pairing each added column with its base width, which the
        /// resize handler scales. BeginUpdate and AddColumnRange reset it.
        /// </summary>
        private ArrayList gridColumns = new ArrayList();
        /// <summary>
        /// Maps a column's hash code to the EventHandlerGridEditor delegate registered by
        /// AddSelectEditor, and is read by the click, double-click and key handlers. BeginUpdate
        /// does not clear it, so entries outlive cleared columns.
        /// </summary>
        public Hashtable tableEditors = new Hashtable();
        /// <summary>
        /// Backing delegate for GridAction, invoked only from gridControl1_KeyDown for the Insert
        /// and Delete keys.
        /// </summary>
        private EventHandlerGridAction2 cg;

        public event EventHandlerGridAction2 GridAction {
            add {
                cg = (EventHandlerGridAction2)Delegate.Combine(cg, value);
            }
            remove {
                cg = (EventHandlerGridAction2)Delegate.Remove(cg, value);
            }
        }

        private EventHandler ch;
        /// <summary>
        /// Hides the inherited Control event of the same name. Handlers attached through this type
        /// receive the inner grid's double-clicks, forwarded by gridControl1_DoubleClick.
        /// </summary>
        public event EventHandler DoubleClick {
            add {
                ch = (EventHandler)Delegate.Combine(ch, value);
            }
            remove {
                ch = (EventHandler)Delegate.Remove(ch, value);
            }
        }

        /// <summary>
        /// Reports the inner grid's focus. Assigning false does nothing.
        /// </summary>
        public bool Focused {
            get { return this.gridControl1.Focused; }
            set {
                if (value) gridControl1.Focus();
            }
        }

        /// <summary>
        /// Running the resize handler once moves the grid to 0,0 and stretches it over the whole
        /// control, instead of the designer's inset position. With no columns and WidthPercent at
        /// 0, it only best-fits.
        /// </summary>
        public ralraRexGridEdit()
        {

            // Required designer 
            InitializeComponent();

            this.InitializeAppearance(); 
            ralraRexGridEdit_Resize(null, null);
		}

        public void InitializeAppearance()
        {
            this.gridView1.Appearance.HeaderPanel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.gridView1.Appearance.HeaderPanel.Options.UseFont = true;

            // hide group box
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsBehavior.AllowIncrementalSearch = true;
            // With auto width off, the view keeps the column widths the resize handler assigns
            // instead of stretching them to fill the grid.
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.ColumnPanelRowHeight = 22;

            this.gridView1.Appearance.FocusedRow.BackColor = Color.WhiteSmoke;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.ForeColor = Color.Black;
            this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView1.Appearance.FocusedCell.BackColor = Color.WhiteSmoke;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
        }

		/// <summary>
		/// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaches the handlers this control may have attached to each column's repository
			// item and then disposes the item. Removing a handler that was never attached has no
			// effect. The cast assumes the main view is a GridView.
			if( disposing )
			{
                if (Grid.MainView != null) {
                    foreach (GridColumn col in ((gvs.GridView)Grid.MainView).Columns) {
                        RepositoryItem re = col.ColumnEdit;
                        if (re != null) {
                            re.KeyDown -= new KeyEventHandler(GridEditor_KeyDown);
                            re.DoubleClick -= new EventHandler(GridEditor_DoubleClick);
                            re.KeyPress -= new KeyPressEventHandler(ItemTextEdit_KeyPress);

                            RepositoryItemButtonEdit item = re as RepositoryItemButtonEdit;
                            if (item != null) {
                                item.ButtonClick -= new ButtonPressedEventHandler(this.GridEditor_Click);;
                            }
                            re.Dispose();
                        }
                    }
                }
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new ralraRex.Controls.Controls.ralraRexGridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.components.Add(this.gridControl1);
            this.components.Add(this.gridView1);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(4, 4);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(324, 120);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            // 
            // ralraRexGridEdit
            // 
            this.Controls.Add(this.gridControl1);
            this.Name = "ralraRexGridEdit";
            this.Size = new System.Drawing.Size(348, 132);
            this.Resize += new System.EventHandler(this.ralraRexGridEdit_Resize);
            this.Load += new System.EventHandler(this.ralraRexGridEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Protected, so derived controls can reach the inner grid and view directly.
		/// </summary>
		protected ralraRex.Controls.Controls.ralraRexGridControl gridControl1;
		protected DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.ComponentModel.Container components;

        public GridColumn AddColumn(int width, int visibleIndex, string fieldName, string caption, 
				bool allowEdit, ENumFormat frm)
        {
            GridColumn c = this.AddColumn(width, visibleIndex, fieldName, caption, allowEdit);
            this.SetFormat(c, frm);
            return c;
        }

        /// <summary>
        /// The width goes only into the GridColumn2 entry, where it acts as a share in the resize
        /// calculation; the column's own Width is set only when WidthPercent is nonzero.
        /// VisibleIndex is taken from the list count after adding, so columns show in call order
        /// starting at 1.
        /// </summary>
        public GridColumn AddColumn(int width, int visibleIndex, string fieldName, string caption,
				bool allowEdit)
        {
            GridColumn c = new GridColumn(); 
            gridColumns.Add(new GridColumn2(c, width));
            c.VisibleIndex = gridColumns.Count;
            c.OptionsColumn.AllowEdit = allowEdit;
            c.OptionsFilter.AllowFilter = false;
            c.Name = fieldName;
            c.FieldName = fieldName;
            c.Caption = caption;
            c.Visible = true;
            this.gridView1.Columns.Add(c);
            return c;
        }

        /// <summary>
        /// Replaces the width list with the given columns' current widths, but appends the columns
        /// to the view without removing those already there.
        /// </summary>
        public void AddColumnRange(GridColumn[] cols)
        {
            gridColumns.Clear();
            for (int i = 0; i < cols.Length; i++)
                gridColumns.Add(new GridColumn2(cols[i], cols[i].Width));
            this.gridView1.Columns.AddRange(cols);
        }

        /// <summary>
        /// The Close-kind button raises Select and the Right-kind button raises Clear (see
        /// GridEditor_Click). A second call for the same column replaces its delegate. The column
        /// is forced editable so the buttons can be used. When allowEdit is false, the text box is
        /// hidden and only the buttons act.
        /// </summary>
        public RepositoryItemButtonEdit AddSelectEditor(GridColumn col, EventHandlerGridEditor gridEditor,
            bool allowEdit)
        {
            EditorButton bt1 = new EditorButton(ButtonPredefines.Close);
            EditorButton bt2 = new EditorButton(ButtonPredefines.Right);

            RepositoryItemButtonEdit item = new RepositoryItemButtonEdit();
            item.Buttons.Clear();
            item.Buttons.Add(bt1);
            item.Buttons.Add(bt2);

            int hash = col.GetHashCode();
            tableEditors[hash] = gridEditor;

            item.ButtonClick += new ButtonPressedEventHandler(this.GridEditor_Click);
            item.KeyDown += new KeyEventHandler(GridEditor_KeyDown);
            item.DoubleClick += new EventHandler(GridEditor_DoubleClick);
            col.OptionsColumn.AllowEdit = true;
            col.ColumnEdit = item;
            if(!allowEdit)
                item.TextEditStyle  = TextEditStyles.HideTextEditor;
            return item;
        }

        /// <summary>
        /// Only Num0 and Num2 map to a pattern. Any other ENumFormat value leaves an empty custom
        /// format string.
        /// </summary>
        public void SetFormat(GridColumn col, ENumFormat frm) {
            string s ="";
            if (frm == ENumFormat.Num0) s = "### ### ###,##0";
            if (frm == ENumFormat.Num2) s = "### ### ###,##0.00";
            col.DisplayFormat.FormatString = s;
            col.DisplayFormat.FormatType = FormatType.Custom;
        }

        /// <summary>
        /// The same pattern serves as the numeric edit mask and as the column's display format, so
        /// a value looks the same while edited and while shown.
        /// </summary>
        public RepositoryItemTextEdit AddNumEditor(GridColumn col, ENumFormat frm) {
            string s = "";
            if (frm == ENumFormat.Num0) s = "### ### ###,##0";
            if (frm == ENumFormat.Num2) s = "### ### ###,##0.00";

            RepositoryItemTextEdit item = new RepositoryItemTextEdit();
            item.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            item.Mask.EditMask = s;
            item.Mask.UseMaskAsDisplayFormat = true;
            
            col.DisplayFormat.FormatString = s;
            col.DisplayFormat.FormatType = FormatType.Custom;
            col.ColumnEdit = item;
            return item;
        }

        /// <summary>
        /// Adds a KeyPress handler that swallows the '-' character, so a minus sign cannot be
        /// typed.
        /// </summary>
        public RepositoryItemTextEdit AddPositiveNumEditor(GridColumn col, ENumFormat frm)
        {
            RepositoryItemTextEdit item = this.AddNumEditor(col, frm);
            item.KeyPress +=new KeyPressEventHandler(ItemTextEdit_KeyPress);
            return item; 
        }

        public RepositoryItemComboBox AddComboEditor(GridColumn col)
        {
            RepositoryItemComboBox item = new RepositoryItemComboBox();
            col.ColumnEdit = item;
            return item;
        }

        public RepositoryItemCheckEdit AddCheckEdit(GridColumn col)
        {
            RepositoryItemCheckEdit item = new RepositoryItemCheckEdit();
            col.ColumnEdit = item;
            return item;
        }

        /// <summary>
        /// The getter uses a direct cast, so it throws if the grid is bound to anything other than
        /// a DataTable; a null data source returns null.
        /// </summary>
        public DataTable DataSource
        {
            get {
                return (DataTable)this.gridControl1.DataSource;
            }
            set
            {
                this.gridControl1.DataSource = value;
            }
    }

        /// <summary>
        /// Discards the width list and the view's columns and suspends grid updates. It must be
        /// paired with EndUpdate, which recomputes widths before resuming.
        /// </summary>
        public void BeginUpdate()
        {
            gridColumns = new ArrayList();
            gridView1.Columns.Clear();
            gridControl1.BeginUpdate();
        }

        public void EndUpdate()
        {
            ralraRexGridEdit_Resize(null, null);
            gridControl1.EndUpdate();
        }

        /// <summary>
        /// The delegate is found through the focused column, not the sender. The sender, when it is
        /// a ButtonEdit, is passed as the editor, otherwise null is passed. Buttons of any other
        /// kind are ignored.
        /// </summary>
        private void GridEditor_Click(object sender, ButtonPressedEventArgs e)
        {
            GridColumn col = this.gridView1.FocusedColumn;
            int hash = col.GetHashCode();
            DataRow dataRow = this.gridView1.GetDataRow(this.gridView1.FocusedRowHandle);
            
            EventHandlerGridEditor gridEditor = tableEditors[hash] as EventHandlerGridEditor;
            if (gridEditor != null && e.Button.Kind == ButtonPredefines.Right)
            {
                ButtonEdit btn = sender as ButtonEdit;
                gridEditor(dataRow, col, btn, ESelectItemAction.Clear);
            }

            if (gridEditor != null && e.Button.Kind == ButtonPredefines.Close)
            {
                ButtonEdit btn = sender as ButtonEdit;
                gridEditor(dataRow, col, btn, ESelectItemAction.Select);
            }
        }

        private void GridEditor_DoubleClick(object sender, EventArgs e)
        {
            GridColumn col = this.gridView1.FocusedColumn;
            int hash = col.GetHashCode();

            DataRow dataRow = this.gridView1.GetDataRow(this.gridView1.FocusedRowHandle);
            

            EventHandlerGridEditor gridEditor = tableEditors[hash] as EventHandlerGridEditor;
            if (gridEditor != null) {            
                ButtonEdit btn = sender as ButtonEdit;
                gridEditor(dataRow, col, btn, ESelectItemAction.DblClick);
            }
        }

        /// <summary>
        /// With GridAction subscribers, Insert and Delete raise AddRow or DeleteRow with the
        /// selected object and stop there. Every other key, and these two keys when there are no
        /// subscribers, falls through to GridEditor_KeyDown. So Space, Return, F4 and F8 on the
        /// grid also run the focused column's editor delegate.
        /// </summary>
        private void gridControl1_KeyDown(object sender, KeyEventArgs e) {
            if (this.cg != null) {
                if (e.KeyCode == Keys.Insert) {
                    object obj = UtilsEx.SelectedObject(this.gridView1);                     
                    this.cg(obj, this.gridView1.FocusedColumn, EGridAction.AddRow);
                    return;
                } 
                if(e.KeyCode == Keys.Delete) {
                    object obj = UtilsEx.SelectedObject(this.gridView1);                     
                    this.cg(obj, this.gridView1.FocusedColumn, EGridAction.DeleteRow);
                    return;
                } 
            }
            this.GridEditor_KeyDown(sender, e); 
        }

        /// <summary>
        /// Space, Return and F4 map to Select and F8 to Clear. Marking the key handled keeps the
        /// grid or editor from also acting on it.
        /// </summary>
        private void GridEditor_KeyDown(object sender, KeyEventArgs e) {
            if ((e.KeyCode == Keys.Space) || (e.KeyCode == System.Windows.Forms.Keys.Return) ||
                (e.KeyCode == System.Windows.Forms.Keys.Return) || (e.KeyCode == Keys.F4)) {
                e.Handled = true;
                RunAction(sender, e, ESelectItemAction.Select);
                return;
            } else if (e.KeyCode == Keys.F8) {
                e.Handled = true;
                RunAction(sender, e, ESelectItemAction.Clear);
            }
        }

        /// <summary>
        /// Returns quietly when no column is focused, or when the focused column has no registered
        /// delegate.
        /// </summary>
        private void RunAction(object sender, KeyEventArgs e, ESelectItemAction action) {
            GridColumn col = this.gridView1.FocusedColumn;
            if (col == null) return;
			int hash = col.GetHashCode();

            DataRow dataRow = this.gridView1.GetDataRow(this.gridView1.FocusedRowHandle);

            EventHandlerGridEditor gridEditor = tableEditors[hash] as EventHandlerGridEditor;
			if(gridEditor != null )
			{
				ButtonEdit btn = sender as ButtonEdit;
                gridEditor(dataRow, col, btn, action);
			}
        }

        /// <summary>
        /// For example, a control 530 wide with WidthPercent 100 gives max(100, 500) * 100 / 100 =
        /// 500, and a column with base width 40 becomes 40 * 500 / 100 = 200. The Math.Max keeps
        /// the base at 100 or more on narrow controls. Integer division truncates. When
        /// WidthPercent is 0, the columns are best-fitted to their content instead.
        /// </summary>
        private void ralraRexGridEdit_Resize(object sender, EventArgs e)
        {

            this.gridControl1.Top  = 0;
            this.gridControl1.Left = 0;
            this.gridControl1.Width  = this.Width;
            this.gridControl1.Height = this.Height;

            if (this.WidthPercent != 0) {
                int width =
                    Math.Max(100, this.gridControl1.Width - 30) * this.WidthPercent / 100;
                foreach (GridColumn2 gridColumn in gridColumns) {
                    gridColumn.GridColumn.Width = gridColumn.Width * width / 100;
                }
            } else this.gridView1.BestFitColumns();
        }

        private void gridControl1_DoubleClick(object sender, EventArgs e) {
            if (ch != null) ch(sender, e);
        }

        public DevExpress.XtraGrid.GridControl Grid {
            get { return gridControl1; }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView View {
            get { return gridView1; }
        }

        /// <summary>
        /// Zero turns proportional sizing off. Setting the value does not resize anything; it takes
        /// effect on the next resize or EndUpdate.
        /// </summary>
        private int widthPercent = 0;
        public int WidthPercent {
            get {
                return widthPercent;
            }
            set {
                widthPercent = value;
            }
        }

        private void ItemTextEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '-')
                e.Handled = true;
        }

        private void ralraRexGridEdit_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns null when nothing is selected or the selection is not a DomainObject.
        /// </summary>
        public DomainObject SelectedObject {
            get {
                DomainObject obj = UtilsEx.SelectedObject(this.gridView1) as DomainObject;
                return obj; 
            }
        }
    }

    /// <summary>
    /// Pairs a grid column with the base width used as its share in proportional sizing. A negative
    /// width becomes 100; for example, a column passed to AddColumnRange with Width -1 is stored as
    /// 100.
    /// </summary>
    public class GridColumn2 {
        public int Width;
        public GridColumn GridColumn;
        public GridColumn2(GridColumn gridColumn, int width) {
            GridColumn = gridColumn;
            if (width < 0)
                width = 100;
            Width = width;
        }
    }
}
