/*
 * Asks for a non-blank return reason and exposes it through Comment once the dialog closes with
 * OK. The OK button and the Enter key share one check, and Escape or the Cancel button end the
 * dialog with a Cancel result.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmCreateCommentForEshopChequeReturn : Form
    {
        public string Comment { get; private set; }

        public FrmCreateCommentForEshopChequeReturn()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, System.EventArgs e)
        {
            if (!ValidateText())
            {
                MessageBoxEx.ShowErr("Необходимо заполнить причину возврата!");
                // The designer gives the OK button a Cancel result, which is applied before this
                // handler runs; resetting it to None keeps the dialog open for correction.
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    // Returning true consumes Enter, so the multiline box never gets it as a new
                    // line.
                    bOk_Click(null, null);
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            return true;
        }

        private bool ValidateText()
        {
            // Comment is set even when the check fails.
            Comment = this.textBox.Text;
            return !string.IsNullOrWhiteSpace(Comment);
        }
    }
}
