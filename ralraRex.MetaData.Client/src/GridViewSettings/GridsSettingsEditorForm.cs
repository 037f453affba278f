/*
 * Dialog that splits a grid's columns into a hidden list and a shown list. The user moves columns
 * between the lists and reorders the shown one. The lists hold the grid's own column objects,
 * loaded in display order; buttons and double-clicks call MoveSelected and Shift. GetAddedColumns
 * and GetNotAddedColumns set Visible on those objects before returning them, so calling them
 * changes the grid. Applying the new column order is left to the caller.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client.GridViewSettings
{
    /// <summary>
    /// Настройка видимых столбцов сетки: пользователь переносит столбцы между списками
    /// "Скрытые" и "Отображаемые" и задаёт порядок отображаемых. Сама сетка не меняется:
    /// вызывающий берёт столбцы из GetAddedColumns (видимые, в выбранном порядке) и
    /// GetNotAddedColumns (скрытые).
    /// </summary>
    public class GridsSettingsEditorForm : Form
    {
        private readonly ListBox listHidden = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        private readonly ListBox listShown = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };

        public GridsSettingsEditorForm(DataGridView grid)
        {
            Text = "Настройка видимых столбцов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 360);
            MinimizeBox = false;

            listHidden.DisplayMember = "HeaderText";
            listShown.DisplayMember = "HeaderText";
            // Columns are sorted by DisplayIndex, so the shown list starts in the order the user
            // sees.
            foreach (DataGridViewColumn column in grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex))
                (column.Visible ? listShown : listHidden).Items.Add(column);

            Button add = new Button { Text = ">", Width = 40 };
            Button remove = new Button { Text = "<", Width = 40 };
            Button up = new Button { Text = "Вверх", Width = 70 };
            Button down = new Button { Text = "Вниз", Width = 70 };
            add.Click += (s, e) => MoveSelected(listHidden, listShown);
            remove.Click += (s, e) => MoveSelected(listShown, listHidden);
            up.Click += (s, e) => Shift(-1);
            down.Click += (s, e) => Shift(1);
            listHidden.DoubleClick += (s, e) => MoveSelected(listHidden, listShown);
            listShown.DoubleClick += (s, e) => MoveSelected(listShown, listHidden);

            // Four columns: hidden list, move buttons, shown list, order buttons. The two lists
            // share the spare width equally, and the label row takes only its own height.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.Controls.Add(new Label { Text = "Скрытые столбцы", AutoSize = true }, 0, 0);
            table.Controls.Add(new Label { Text = "Отображаемые столбцы", AutoSize = true }, 2, 0);
            table.Controls.Add(listHidden, 0, 1);
            table.Controls.Add(Column(add, remove), 1, 1);
            table.Controls.Add(listShown, 2, 1);
            table.Controls.Add(Column(up, down), 3, 1);

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The filling table is added before the bottom-docked button bar, so the bar keeps its
            // height.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static FlowLayoutPanel Column(params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            panel.Controls.AddRange(controls);
            return panel;
        }

        private static void MoveSelected(ListBox from, ListBox to)
        {
            // SelectedItems is copied first because removing items changes the selection while it
            // is being walked. Moved columns go to the end of the target list.
            foreach (object item in from.SelectedItems.Cast<object>().ToList())
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        private void Shift(int step)
        {
            // Reorders only when exactly one column is selected.
            if (listShown.SelectedItems.Count != 1)
                return;
            int index = listShown.SelectedIndex;
            int target = index + step;
            // Stops at the ends: with three columns, index 0 and step -1 give -1, so nothing
            // moves; index 1 and step 1 move the column to index 2.
            if (target < 0 || target >= listShown.Items.Count)
                return;
            object item = listShown.Items[index];
            listShown.Items.RemoveAt(index);
            listShown.Items.Insert(target, item);
            // Reselects the moved column so that repeated clicks keep moving it.
            listShown.SelectedIndex = target;
        }

        /// <summary>
        /// Отображаемые столбцы сетки в выбранном порядке; каждый помечен видимым.
        /// </summary>
        public List<DataGridViewColumn> GetAddedColumns()
        {
            return Columns(listShown, true);
        }

        /// <summary>
        /// Скрытые столбцы сетки; каждый помечен невидимым.
        /// </summary>
        public List<DataGridViewColumn> GetNotAddedColumns()
        {
            return Columns(listHidden, false);
        }

        private static List<DataGridViewColumn> Columns(ListBox list, bool visible)
        {
            // The result follows the list order; DisplayIndex is not set here.
            List<DataGridViewColumn> result = list.Items.Cast<DataGridViewColumn>().ToList();
            foreach (DataGridViewColumn column in result)
                column.Visible = visible;
            return result;
        }
    }
}
