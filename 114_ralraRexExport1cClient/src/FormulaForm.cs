/*
 * A modal dialog that edits one formula string and inserts field names taken from the grid
 * metadata of a plugin. Fields are read once in the constructor through AppManager.LoadPlugin.
 * After that the form only edits text, and the caller reads Formula once ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client
{
    /// <summary>
    /// Редактор формулы: текст формулы и поля отчёта-источника (колонки сетки плагина), которые
    /// вставляются в формулу двойным щелчком. Formula - введённая формула после "ОК", иначе
    /// исходная.
    /// </summary>
    public class FormulaForm : Form
    {
        private readonly TextBox textFormula = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly ListBox listFields = new ListBox { Dock = DockStyle.Right, Width = 220 };
        private readonly Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly Button buttonOk = new Button { Text = "ОК", DialogResult = DialogResult.OK, Location = new Point(8, 6) };
        private readonly Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(90, 6) };
        private readonly string sourceFormula;

        /// <param name="formula">исходная формула</param>
        /// <param name="pluginCode">плагин, колонки которого доступны в формуле</param>
        /// <param name="filter">подстрока имени поля; пустая - все поля</param>
        public FormulaForm(string formula, string pluginCode, string filter)
        {
            // A null formula is kept as an empty string, so Formula never returns null.
            sourceFormula = formula ?? string.Empty;
            Text = "Формула";
            ClientSize = new Size(620, 320);
            StartPosition = FormStartPosition.CenterParent;
            panelButtons.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            // textFormula is added first so that the Right and Bottom docked controls claim their
            // edges and the Fill box takes the remaining space.
            Controls.AddRange(new Control[] { textFormula, listFields, panelButtons });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            textFormula.Text = sourceFormula;
            listFields.DoubleClick += ListFields_DoubleClick;
            LoadFields(pluginCode, filter);
        }

        public string Formula
        {
            get { return DialogResult == DialogResult.OK ? textFormula.Text : sourceFormula; }
        }

        private void LoadFields(string pluginCode, string filter)
        {
            // With no plugin code, or a plugin that does not load, the list stays empty and the
            // formula can still be typed by hand.
            if (string.IsNullOrEmpty(pluginCode))
                return;
            MetaPlugin plugin = AppManager.LoadPlugin(pluginCode);
            if (plugin == null)
                return;
            // Columns of every grid are listed in grid order, so a field present in two grids
            // appears twice. The filter is a case-insensitive substring match; for example, "sum"
            // matches TOTAL_SUM.
            foreach (MetaGrid grid in plugin.MetaGrids)
            {
                foreach (MetaGridColumn column in grid.Columns)
                {
                    if (string.IsNullOrEmpty(filter) || column.FieldName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                        listFields.Items.Add(column.FieldName);
                }
            }
        }

        private void ListFields_DoubleClick(object sender, EventArgs e)
        {
            if (listFields.SelectedItem == null)
                return;
            // SelectedText replaces any selected text or inserts at the caret. Focus returns to
            // the box so typing can continue.
            textFormula.SelectedText = listFields.SelectedItem.ToString();
            textFormula.Focus();
        }
    }
}
