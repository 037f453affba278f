using System;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Предупреждение о найденных фальсификатах: таблица препаратов (наименование, серия, срок годности).
    /// "Продолжить" закрывает форму с OK, "Отмена" - с Cancel (документ тогда не сохраняется).
    /// Служебные столбцы (имя начинается с "__") не показываются.
    /// </summary>
    public class FormDefectDetect : Form
    {
        private readonly DataGridView gridDefects;
        private readonly Button bOK;
        private readonly Button bCancel;

        public FormDefectDetect(DataTable defects)
        {
            Text = "ВНИМАНИЕ!!! Обнаружены фальсификаты";
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 400;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            gridDefects = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            gridDefects.DataBindingComplete += GridDefectsDataBindingComplete;

            bOK = new Button { Text = "Продолжить", DialogResult = DialogResult.OK, Width = 100 };
            bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOK);

            Controls.Add(gridDefects);
            Controls.Add(buttons);
            AcceptButton = bOK;
            CancelButton = bCancel;

            gridDefects.DataSource = defects;
        }

        private void GridDefectsDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in gridDefects.Columns)
            {
                column.Visible = !column.DataPropertyName.StartsWith("__", StringComparison.Ordinal);
                column.HeaderText = Caption(column.DataPropertyName);
            }
        }

        private static string Caption(string columnName)
        {
            switch (columnName)
            {
                case "NAME":
                    return "Наименование";
                case "SERIES_NUMBER":
                    return "Серия";
                case "BEST_BEFORE":
                    return "Срок годности";
                default:
                    return columnName;
            }
        }
    }
}
