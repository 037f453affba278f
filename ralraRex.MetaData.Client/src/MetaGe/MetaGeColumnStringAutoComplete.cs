/*
 * Metadata column whose text editor suggests values already present in the same column. The built
 * grid column listens to its grid's EditingControlShowing. Each time a cell of this column starts
 * editing, it collects the distinct non-empty values of all rows and sets them as the suggestion
 * list of the editing text box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Колонка строки с подсказкой при вводе: подсказываются значения, уже введённые в этой
    /// колонке.
    /// </summary>
    [Serializable]
    public class MetaGeColumnStringAutoComplete : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            return new AutoCompleteColumn();
        }

        private class AutoCompleteColumn : DataGridViewTextBoxColumn
        {
            private DataGridView attachedGrid;

            protected override void OnDataGridViewChanged()
            {
                base.OnDataGridViewChanged();
                if (attachedGrid != null)
                    attachedGrid.EditingControlShowing -= Grid_EditingControlShowing;
                attachedGrid = DataGridView;
                if (attachedGrid != null)
                    attachedGrid.EditingControlShowing += Grid_EditingControlShowing;
            }

            private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
            {
                TextBox textBox = e.Control as TextBox;
                if (textBox == null)
                    return;
                if (attachedGrid.CurrentCell == null || attachedGrid.CurrentCell.ColumnIndex != Index)
                {
                    // Поле ввода общее для текстовых колонок сетки: у других колонок подсказки нет.
                    textBox.AutoCompleteMode = AutoCompleteMode.None;
                    return;
                }
                // The set drops repeats, so a value typed in many rows is suggested once.
                HashSet<string> values = new HashSet<string>();
                AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                // The list is rebuilt on every edit, so it follows changes made since the last
                // one; each rebuild walks every row of the grid.
                foreach (DataGridViewRow row in attachedGrid.Rows)
                {
                    // Values are turned into text with Convert.ToString, so numbers and dates are
                    // suggested as their text form.
                    string value = Convert.ToString(row.Cells[Index].Value);
                    if (!string.IsNullOrEmpty(value) && values.Add(value))
                        source.Add(value);
                }
                textBox.AutoCompleteCustomSource = source;
                textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                textBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
        }
    }
}
