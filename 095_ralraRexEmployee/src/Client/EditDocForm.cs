/*
 * Dialog that edits one identity document in place. Init copies the document's fields into the
 * controls. The OK handler checks that a document type is chosen, writes the controls back into
 * that same object and closes with DialogResult.OK. Cancel closes without touching the document,
 * because values are written only in the OK handler. All controls are created and positioned in
 * code, in the field initializers and the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Employee.BusinessObjects;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// Документ, удостоверяющий личность: вид (справочник IDENTITY_DOC_TYPE), номер, кем и когда
    /// выдан, признак основного. По "ОК" значения записываются в переданный документ, Doc - он же.
    /// </summary>
    public class EditDocForm : Form
    {
        private readonly Label lblType = new Label { Text = "Вид документа", Location = new Point(12, 15), AutoSize = true };
        private readonly MetaPluginDictionarySelectControl mpType = new MetaPluginDictionarySelectControl { PluginMnemocode = "IDENTITY_DOC_TYPE", Location = new Point(110, 12), Width = 270 };
        private readonly Label lblNum = new Label { Text = "Номер", Location = new Point(12, 43), AutoSize = true };
        private readonly TextBox tbNum = new TextBox { Location = new Point(110, 40), Width = 270 };
        private readonly Label lblIssuedBy = new Label { Text = "Кем выдан", Location = new Point(12, 71), AutoSize = true };
        private readonly TextBox tbIssuedBy = new TextBox { Location = new Point(110, 68), Width = 270 };
        private readonly Label lblDateIssued = new Label { Text = "Дата выдачи", Location = new Point(12, 99), AutoSize = true };
        /// <summary>
        /// ShowCheckBox lets the date stay unset; an unchecked picker stands for DateTime.MinValue
        /// in the document.
        /// </summary>
        private readonly DateTimePicker dtpDateIssued = new DateTimePicker { Location = new Point(110, 96), Width = 120, Format = DateTimePickerFormat.Short, ShowCheckBox = true };
        private readonly CheckBox chbDefault = new CheckBox { Text = "Основной документ", Location = new Point(110, 124), AutoSize = true };
        private readonly Button btnOk = new Button { Text = "ОК", Location = new Point(224, 156) };
        /// <summary>
        /// Only Cancel carries a DialogResult. OK has none, so the form stays open when validation
        /// fails, and the handler sets DialogResult itself.
        /// </summary>
        private readonly Button btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(305, 156) };
        private IDENTITY_DOC doc;

        public EditDocForm()
        {
            Text = "Документ сотрудника";
            ClientSize = new Size(392, 191);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { lblType, mpType, lblNum, tbNum, lblIssuedBy, tbIssuedBy, lblDateIssued, dtpDateIssued, chbDefault, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        public IDENTITY_DOC Doc
        {
            get { return doc; }
        }

        /// <summary>
        /// Must be called before the form is shown, because the OK handler writes into the object
        /// stored here.
        /// </summary>
        public void Init(IDENTITY_DOC doc)
        {
            this.doc = doc;
            // An empty type guid marks a document with no type yet, so the selector is left as it
            // is instead of being set to Guid.Empty.
            if (doc.ID_IDENTITY_DOC_TYPE != Guid.Empty)
                mpType.Guid = doc.ID_IDENTITY_DOC_TYPE;
            tbNum.Text = doc.DOC_NUM;
            tbIssuedBy.Text = doc.ISSUED_BY;
            // DateTime.MinValue is the "no date" marker. For example, a new document with a
            // default DATE_ISSUED shows an unchecked picker.
            dtpDateIssued.Checked = doc.DATE_ISSUED != DateTime.MinValue;
            if (dtpDateIssued.Checked)
                dtpDateIssued.Value = doc.DATE_ISSUED;
            chbDefault.Checked = doc.IS_DEFAULT;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The type is the only required field; number, issuer and date may stay empty.
            if (mpType.ValueIsEmpty)
            {
                mpType.Focus();
                MessageBox.Show(string.Format("Не заполнено поле '{0}'", lblType.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            doc.ID_IDENTITY_DOC_TYPE = mpType.Guid;
            doc.IDENTITY_DOC_TYPE = mpType.Value.Text;
            doc.DOC_NUM = tbNum.Text;
            doc.ISSUED_BY = tbIssuedBy.Text;
            // .Date drops the time of day. An unchecked picker writes back the MinValue marker
            // that Init reads.
            doc.DATE_ISSUED = dtpDateIssued.Checked ? dtpDateIssued.Value.Date : DateTime.MinValue;
            doc.IS_DEFAULT = chbDefault.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
