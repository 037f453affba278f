/*
 * Modal list dialog for choosing one connection name from the array passed to the constructor. The
 * caller reads SelectedConnection after DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Communication
{
	/// <summary>
	/// Asks the user which of the configured dial-up connections to use.
	/// </summary>
	public class SelectNetworkConnectionForm : Form
	{
		private Label _lblCaption;
		private ListBox _lbConnections;
		private Button _btnOk;
		private Button _btnCancel;

		public SelectNetworkConnectionForm(string[] connections)
		{
			InitializeComponent();
			_lbConnections.Items.AddRange(connections);
			// With an empty array nothing is selected, yet the OK button still returns
			// DialogResult.OK, so SelectedConnection can be null after OK.
			if (connections.Length > 0)
				_lbConnections.SelectedIndex = 0;
		}

		/// <summary>
		/// The name of the connection chosen; null when none is selected.
		/// </summary>
		public string SelectedConnection
		{
			get { return _lbConnections.SelectedItem as string; }
		}

		private void LbConnections_DoubleClick(object sender, EventArgs e)
		{
			// A double-click that hits no item leaves the dialog open.
			if (_lbConnections.SelectedItem != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void InitializeComponent()
		{
			this._lblCaption = new Label();
			this._lbConnections = new ListBox();
			this._btnOk = new Button();
			this._btnCancel = new Button();
			this.SuspendLayout();

			this._lblCaption.Location = new Point(12, 9);
			this._lblCaption.Size = new Size(296, 18);
			this._lblCaption.Name = "_lblCaption";
			this._lblCaption.Text = "Выберите сетевое подключение:";

			this._lbConnections.Location = new Point(12, 30);
			this._lbConnections.Size = new Size(296, 134);
			this._lbConnections.Name = "_lbConnections";
			this._lbConnections.DoubleClick += new EventHandler(this.LbConnections_DoubleClick);

			this._btnOk.Location = new Point(152, 172);
			this._btnOk.Size = new Size(75, 23);
			this._btnOk.Name = "_btnOk";
			this._btnOk.Text = "OK";
			this._btnOk.DialogResult = DialogResult.OK;

			this._btnCancel.Location = new Point(233, 172);
			this._btnCancel.Size = new Size(75, 23);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Text = "Отмена";
			this._btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this._btnOk;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(320, 205);
			this.Controls.Add(this._lblCaption);
			this.Controls.Add(this._lbConnections);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "SelectNetworkConnectionForm";
			this.Text = "Сетевое подключение";
			this.ResumeLayout(false);
		}
	}
}
