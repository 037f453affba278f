/*
 * Dialog for choosing an export format. Init lists every ExporterCode except Empty and selects the
 * current one. OK or a double click closes the dialog, and OnClosing stores the selection in Code.
 * If the dialog closes any other way, Code stays as it was passed to Init.
 */
using System;
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Выбор формата выгрузки справочной системы.
    /// </summary>
    public class SelectExporterForm : Form
    {
        private readonly ListBox lbExporters = new ListBox { Dock = DockStyle.Fill };
        private ExporterCode code;

        public SelectExporterForm()
        {
            Text = "Формат выгрузки";
            Width = 360;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            lbExporters.DoubleClick += delegate { DialogResult = DialogResult.OK; };
            Controls.Add(lbExporters);
            Controls.Add(bOk);
            AcceptButton = bOk;
        }

        public ExporterCode Code
        {
            get { return code; }
        }

        public void Init(ExporterCode current)
        {
            lbExporters.Items.Clear();
            foreach (ExporterCode c in Enum.GetValues(typeof(ExporterCode)))
            {
                // Empty is never offered. When the current value is Empty, nothing in the list
                // matches, so the user has to pick a format before OK will close.
                if (c != ExporterCode.Empty)
                    lbExporters.Items.Add(new ExporterCodeDescription(c));
            }
            code = current;
            // This match depends on ExporterCodeDescription comparing equal by its code, because
            // the new instance is not one of the list items.
            lbExporters.SelectedItem = new ExporterCodeDescription(current);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                ExporterCodeDescription desc = lbExporters.SelectedItem as ExporterCodeDescription;
                if (desc == null)
                {
                    // Setting Cancel keeps the dialog open. Returning early also skips
                    // base.OnClosing, so Closing handlers do not run for the refused close.
                    e.Cancel = true;
                    return;
                }
                code = desc.ExporterCode;
            }
            base.OnClosing(e);
        }
    }
}
