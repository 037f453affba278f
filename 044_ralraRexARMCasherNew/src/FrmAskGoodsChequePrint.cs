/*
 * Asks whether to print a goods receipt, and the caller reads the answer from DialogResult: OK for
 * "Да" and Cancel for "Нет".
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Вопрос после печати чека: печатать ли товарный чек. "Да" — DialogResult.OK, "Нет" — Cancel.
    /// </summary>
    public class FrmAskGoodsChequePrint : Form
    {
        public FrmAskGoodsChequePrint()
        {
            Text = "Товарный чек";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(320, 90);

            Label label = new Label { Location = new Point(12, 12), Size = new Size(296, 30), Text = "Напечатать товарный чек?" };
            Button yes = new Button { Text = "Да", Location = new Point(130, 54), Size = new Size(86, 26), DialogResult = DialogResult.OK };
            Button no = new Button { Text = "Нет", Location = new Point(222, 54), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, yes, no });
            // Enter answers "Да" and Esc answers "Нет". Closing from the title bar also returns
            // Cancel.
            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
