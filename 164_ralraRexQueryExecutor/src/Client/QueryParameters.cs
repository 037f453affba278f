/*
 * Asks the user for report parameter values before a query runs. The caller fills the dialog with
 * Initialize, shows it modally, and after an OK result reads each value with GetValue at the
 * position its title had in the list. The OK handler closes the dialog only once the prompt
 * control reports every field filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.QueryExecutor.Client
{
    /// <summary>
    /// Запрос значений параметров отчёта перед выполнением: по полю на параметр, подписи - тексты
    /// параметров отчёта. "ОК" - только когда заполнены все поля.
    /// </summary>
    public class QueryParameters : Form
    {
        private readonly PromptUserControl promptUserControl = new PromptUserControl { Dock = DockStyle.Fill };
        private readonly Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly Button buttonOk = new Button { Text = "ОК", Location = new Point(8, 6) };
        /// <summary>
        /// Cancel carries its own DialogResult, so it closes the dialog directly. OK has none, so
        /// ButtonOkClick decides whether the dialog closes.
        /// </summary>
        private readonly Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(90, 6) };

        public QueryParameters()
        {
            Text = "Параметры отчета";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            panelButtons.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            Controls.Add(promptUserControl);
            // The bottom panel is added after the fill control, so it docks first and the prompt
            // control gets only the space above it.
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            buttonOk.Click += ButtonOkClick;
        }

        public void Initialize(List<string> parameters)
        {
            promptUserControl.Clear();
            foreach (var title in parameters)
            {
                promptUserControl.Add(title, "");
            }
            // The width is at least 200. For a 150 by 80 field area the client size becomes 200 by
            // 116, where the extra 36 is the button panel.
            ClientSize = new Size(Math.Max(promptUserControl.ContainerWidth, 200), promptUserControl.ContainerHeight + panelButtons.Height);
        }

        /// <summary>
        /// Значение параметра по номеру; "" для номера без параметра.
        /// </summary>
        public string GetValue(int index)
        {
            return promptUserControl[index];
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            if (!promptUserControl.AllFilled)
            {
                MessageBox.Show("Заполните все параметры отчета", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
