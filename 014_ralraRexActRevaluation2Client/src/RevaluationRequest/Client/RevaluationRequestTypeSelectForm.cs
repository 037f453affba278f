/*
 * A small modal dialog that offers two radio buttons and maps the choice to a request type string:
 * "ISG" for the ISG request, or null for an ordinary one. The caller reads RequestType once the
 * dialog is closed.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
	/// <summary>
	/// Выбор вида заявки на переоценку перед выбором самой заявки: обычная заявка (RequestType null)
	/// или заявка ИСГ ("ISG").
	/// </summary>
	public class RevaluationRequestTypeSelectForm : Form
	{
		private RadioButton rbRequest;
		private RadioButton rbIsgRequest;
		private Button btnOK;
		private Button btnCancel;

		/// <param name="requestType">Вид, выбранный ранее (отмечается при открытии); null - обычная заявка.</param>
		public RevaluationRequestTypeSelectForm(string requestType)
		{
			InitializeComponent();
			// Any value other than "ISG", null included, selects the ordinary request.
			rbIsgRequest.Checked = requestType == "ISG";
			rbRequest.Checked = !rbIsgRequest.Checked;
		}

		/// <summary>
		/// Выбранный вид заявки: "ISG" или null (обычная заявка).
		/// </summary>
		public string RequestType
		{
			// OK and Cancel close the dialog through their DialogResult settings.
			get { return rbIsgRequest.Checked ? "ISG" : null; }
		}

		private void InitializeComponent()
		{
			rbRequest = new RadioButton();
			rbIsgRequest = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			rbRequest.AutoSize = true;
			rbRequest.Location = new System.Drawing.Point(12, 12);
			rbRequest.Name = "rbRequest";
			rbRequest.Text = "Заявка на переоценку";
			rbIsgRequest.AutoSize = true;
			rbIsgRequest.Location = new System.Drawing.Point(12, 35);
			rbIsgRequest.Name = "rbIsgRequest";
			rbIsgRequest.Text = "Заявка на переоценку ИСГ";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new System.Drawing.Point(72, 66);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.Text = "OK";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(153, 66);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.Text = "Отмена";
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(240, 101);
			Controls.Add(rbRequest);
			Controls.Add(rbIsgRequest);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RevaluationRequestTypeSelectForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Вид заявки";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
