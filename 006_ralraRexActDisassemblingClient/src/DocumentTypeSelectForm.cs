using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ActDisassembling.Client
{
    /// <summary>
    /// Выбор вида документа-основания акта разукомплектации: приходная накладная или перемещение.
    /// ОК возвращает выбранный вид в BaseDocType.
    /// </summary>
    public class DocumentTypeSelectForm : Form
    {
        private readonly RadioButton rbInvoice;
        private readonly RadioButton rbMovement;

        public DocumentTypeSelectForm()
        {
            Text = "Документ-основание";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 110);
            rbInvoice = new RadioButton { Text = "Приходная накладная", Location = new Point(15, 12), AutoSize = true, Checked = true };
            rbMovement = new RadioButton { Text = "Перемещение", Location = new Point(15, 38), AutoSize = true };
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(171, 75), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { rbInvoice, rbMovement, bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Выбранный вид документа-основания.
        /// </summary>
        public EBaseDocumentType BaseDocType
        {
            get { return rbMovement.Checked ? EBaseDocumentType.Movement : EBaseDocumentType.Invoice; }
            set
            {
                rbMovement.Checked = value == EBaseDocumentType.Movement;
                rbInvoice.Checked = !rbMovement.Checked;
            }
        }
    }
}
