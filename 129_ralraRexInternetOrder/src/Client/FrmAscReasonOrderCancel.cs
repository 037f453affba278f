// Written for the build: the cancel-reason dialog that the list's cancel action opens. The reason is
// chosen from the reasons of cancellation (INTERNET_ORDER_REASON_CANCEL) or typed as free text
// ("Другая причина", an entry with an empty id); the action reads InternetOrderReasonCancel and TextReason.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Причина отмены интернет-заказа
    /// </summary>
    public class FrmAscReasonOrderCancel : Form
    {
        /// <summary>Название пункта "своя причина" (текст вводится вручную).</summary>
        public const string OtherReasonName = "Другая причина";

        private readonly ComboBox cbReason;
        private readonly TextBox txtReason;

        public FrmAscReasonOrderCancel()
            : this(null)
        {
        }

        /// <summary>reasons - причины отмены; null - загрузить из базы при открытии.</summary>
        public FrmAscReasonOrderCancel(IList<INTERNET_ORDER_REASON_CANCEL> reasons)
        {
            Text = "Отмена интернет-заказа";
            Label lbReason = new Label { Text = "Причина отмены:", Location = new Point(12, 9), AutoSize = true };
            cbReason = new ComboBox { Location = new Point(12, 28), Size = new Size(400, 21), DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "NAME" };
            txtReason = new TextBox { Location = new Point(12, 56), Size = new Size(400, 60), Multiline = true };
            Button btnOk = new Button { Text = "OK", Location = new Point(256, 126), Size = new Size(75, 23) };
            Button btnCancel = new Button { Text = "Отмена", Location = new Point(337, 126), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            cbReason.SelectedIndexChanged += (s, e) => txtReason.Enabled = IsOtherReason;
            Controls.AddRange(new Control[] { lbReason, cbReason, txtReason, btnOk, btnCancel });
            ClientSize = new Size(424, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            if (reasons != null)
                FillReasons(reasons);
        }

        /// <summary>Выбранная причина; у "своей причины" пустой идентификатор.</summary>
        public INTERNET_ORDER_REASON_CANCEL InternetOrderReasonCancel
        {
            get { return cbReason.SelectedItem as INTERNET_ORDER_REASON_CANCEL; }
        }

        /// <summary>Введённый текст причины (для "своей причины").</summary>
        public string TextReason
        {
            get { return txtReason.Text.Trim(); }
            set { txtReason.Text = value; }
        }

        /// <summary>Выбран пункт по индексу (0 - "своя причина", далее причины из справочника).</summary>
        public int SelectedReasonIndex
        {
            get { return cbReason.SelectedIndex; }
            set { cbReason.SelectedIndex = value; }
        }

        private bool IsOtherReason
        {
            get
            {
                INTERNET_ORDER_REASON_CANCEL reason = InternetOrderReasonCancel;
                return reason == null || reason.ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL == Guid.Empty;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (cbReason.Items.Count == 0)
                FillReasons(new INTERNET_ORDER_BL().GetInternetOrderReasonCancelList());
        }

        private void FillReasons(IList<INTERNET_ORDER_REASON_CANCEL> reasons)
        {
            cbReason.Items.Clear();
            cbReason.Items.Add(new INTERNET_ORDER_REASON_CANCEL { ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL = Guid.Empty, NAME = OtherReasonName });
            foreach (INTERNET_ORDER_REASON_CANCEL reason in reasons)
                cbReason.Items.Add(reason);
            cbReason.SelectedIndex = reasons.Count > 0 ? 1 : 0;
        }

        /// <summary>Можно ли закрыть окно с OK: выбрана причина из справочника или введён текст своей.</summary>
        public bool CanAccept()
        {
            return InternetOrderReasonCancel != null && (!IsOtherReason || TextReason.Length > 0);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!CanAccept())
            {
                MessageBox.Show(this, "Необходимо указать причину отмены", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtReason.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
