/*
 * Text box that the grid hosts while a numeric cell is being edited. OnKeyPress filters what can
 * be typed, and OnTextChanged tells the grid the cell is dirty. The IDataGridViewEditingControl
 * members let the grid pass text in and out, style the box and decide which keys stay inside it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Поле правки числовой ячейки: принимает цифры, один десятичный разделитель (точку или
    /// запятую) и минус в начале.
    /// </summary>
    public class DataGridViewNumericEditingControl : TextBox, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;
        private int rowIndex;
        /// <summary>
        /// Set on every text change; the grid reads and resets it through
        /// EditingControlValueChanged.
        /// </summary>
        private bool valueChanged;

        public DataGridViewNumericEditingControl()
        {
            TextAlign = HorizontalAlignment.Right;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Keys already handled, control keys such as Backspace, and digits pass through
            // unchanged.
            if (e.Handled || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return;
            if (e.KeyChar == '.' || e.KeyChar == ',')
            {
                // The selected text is ignored in the check because typing replaces it. In "1.5"
                // with nothing selected a comma is refused, but with ".5" selected a comma is
                // accepted.
                string rest = Text.Remove(SelectionStart, SelectionLength);
                if (rest.IndexOf('.') >= 0 || rest.IndexOf(',') >= 0)
                    e.Handled = true;
                return;
            }
            // A minus is allowed only at the start, and only if the text left after replacing the
            // selection does not already begin with one; any other character is refused.
            if (e.KeyChar == '-' && SelectionStart == 0 && !Text.Remove(SelectionStart, SelectionLength).StartsWith("-"))
                return;
            e.Handled = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            valueChanged = true;
            // Marking the current cell dirty tells the grid it holds an uncommitted edit.
            if (dataGridView != null)
                dataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// Введённое число; пустое поле даёт 0.
        /// </summary>
        public decimal Value
        {
            get { return Utils.ParseDecimalCultureSafe(Text); }
        }

        /// <summary>Число в поле (с его знаками после запятой); текст выделяется для замены.</summary>
        public void SetValue(decimal value)
        {
            // Written in the current culture, so the separator is the one the user sees and types.
            Text = value.ToString(CultureInfo.CurrentCulture);
            SelectAll();
        }

        #region IDataGridViewEditingControl

        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Modifiers are masked off, so Shift+Left also stays in the box. Left, Right, Home,
            // End and Delete move the caret or delete within the text instead of moving to another
            // cell. Any other key stays with the box only when the grid does not want it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Either the whole text is selected for replacement, or the caret goes to the end so
            // the user can append.
            if (selectAll)
                SelectAll();
            else
                SelectionStart = Text.Length;
        }

        #endregion
    }
}
