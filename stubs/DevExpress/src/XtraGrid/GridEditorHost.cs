// Part of the DevExpress stand-in (no DevExpress type): the DataGridView editing control that holds a
// grid column's repository editor (TextEdit, ButtonEdit, LookUpEdit ...) while a cell is edited. The
// editor shares the column's repository item, so its events reach the caller's handlers.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    internal class GridEditorHost : Panel, IDataGridViewEditingControl
    {
        private GridPresenter presenter;
        private GridColumn column;
        private bool loading;

        public BaseEdit Editor { get; private set; }
        public bool Dirty { get; set; }

        public void Begin(GridPresenter presenter, GridColumn column, int rowIndex, DataGridViewCellStyle style)
        {
            this.presenter = presenter;
            this.column = column;
            EditingControlRowIndex = rowIndex;
            if (Editor != null) { Controls.Remove(Editor); Editor.Dispose(); }
            RepositoryItem item = column.ColumnEdit ?? new RepositoryItemTextEdit();
            Editor = item.CreateEditor();
            Editor.AttachProperties(item);
            Editor.Dock = DockStyle.Fill;
            Editor.Font = style.Font;
            loading = true;
            try { Editor.EditValue = presenter.GetEditValue(rowIndex, column); } finally { loading = false; }
            var text = Editor as TextEdit;
            if (text != null && presenter.IsReadOnlyColumn(column)) text.MaskBox.ReadOnly = true;
            Editor.EditValueChanged += Editor_EditValueChanged;
            Controls.Add(Editor);
            Dirty = false;
        }

        private void Editor_EditValueChanged(object sender, EventArgs e)
        {
            if (loading) return;
            Dirty = true;
            EditingControlValueChanged = true;
            presenter.NotifyCurrentCellDirty(true);
            presenter.OnEditorValueChanging(EditingControlRowIndex, column, Editor.EditValue);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Editor != null) Editor.Focus(); }

        public DataGridView EditingControlDataGridView { get; set; }
        public object EditingControlFormattedValue { get { return Editor == null ? "" : Editor.Text; } set { } }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor { get { return Cursors.Default; } }
        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { if (Editor != null) Editor.Font = style.Font; }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.Delete: case Keys.Back: case Keys.F4:
                    return true;
                case Keys.Up: case Keys.Down:
                    var popup = Editor as PopupBaseEdit;
                    return (popup != null && popup.IsPopupOpen) || Editor is MemoEdit;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return EditingControlFormattedValue; }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (Editor == null) return;
            Editor.Focus();
            var text = Editor as TextEdit;
            if (text != null && selectAll) text.SelectAll();
        }
    }
}
