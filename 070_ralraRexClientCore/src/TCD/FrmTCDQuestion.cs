/*
 * Modal three-way question shown before terminal data are loaded into a document that already has
 * rows. The caller reads the answer from DialogResult: Abort means replace, OK means append and
 * Cancel means do not load.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// Вопрос при загрузке данных терминала в документ, где уже есть строки: Abort - заменить
    /// строки документа, OK - добавить к ним, Cancel - не загружать.
    /// </summary>
    public class FrmTCDQuestion : Form
    {
        public FrmTCDQuestion()
        {
            Text = "Загрузка данных терминала";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 100);

            var label = new Label
            {
                Text = "В документе уже есть строки. Заменить их данными терминала или добавить?",
                Location = new Point(12, 12),
                Size = new Size(356, 40)
            };
            // Abort is reused as the replace answer, so callers must test for DialogResult.Abort
            // rather than treat it as a failure or a cancel.
            var btnReplace = new Button { Text = "Заменить", DialogResult = DialogResult.Abort, Location = new Point(12, 62), Size = new Size(110, 26) };
            var btnAdd = new Button { Text = "Добавить", DialogResult = DialogResult.OK, Location = new Point(135, 62), Size = new Size(110, 26) };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(258, 62), Size = new Size(110, 26) };
            Controls.AddRange(new Control[] { label, btnReplace, btnAdd, btnCancel });
            // Enter picks append, which keeps the existing rows, and Esc gives Cancel.
            AcceptButton = btnAdd;
            CancelButton = btnCancel;
        }
    }
}
