using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Lets the user change the previous price of each goods of the label job; the edits go into
    /// the given list, which the caller applies on OK.
    /// </summary>
    public class GardeliaLabelPrintChangeOldPriceForm : Form
    {
        public GardeliaLabelPrintChangeOldPriceForm(List<GardeliaLabelPrintOldPrice> oldPrices)
        {
            Text = "Изменить предыдущую цену";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 400);
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                DataSource = new BindingSource { DataSource = oldPrices }
            };
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn column in grid.Columns)
                    column.ReadOnly = column.DataPropertyName != "OldPrice";
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            bOk.Click += (s, e) => grid.EndEdit();
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOk);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }
    }
}
