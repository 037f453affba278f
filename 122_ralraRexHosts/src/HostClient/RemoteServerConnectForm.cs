/*
 * A fixed dialog that asks for a host and a port, which the caller presets and reads back through
 * UpdateHost and UpdatePort. The connect button closes with OK only when the trimmed host is not
 * empty, and Cancel closes through its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Hosts.HostClient
{
	/// <summary>
	/// Asks the user for the update server to connect to (host and port) when the connection to
	/// the configured one fails.
	/// </summary>
	public class RemoteServerConnectForm : Form
	{
		private Label _lblHost;
		private TextBox _tbHost;
		private Label _lblPort;
		private NumericUpDown _nudPort;
		private Button _btnOk;
		private Button _btnCancel;

		public RemoteServerConnectForm()
		{
			InitializeComponent();
		}

		public string UpdateHost
		{
			get { return _tbHost.Text.Trim(); }
			set { _tbHost.Text = value; }
		}

		public int UpdatePort
		{
			get { return (int)_nudPort.Value; }
			// The value is clamped into 1..65535 because an out-of-range Value would throw; for
			// example, 0 becomes 1 and 70000 becomes 65535.
			set { _nudPort.Value = Math.Max(_nudPort.Minimum, Math.Min(_nudPort.Maximum, value)); }
		}

		private void BtnOk_Click(object sender, EventArgs e)
		{
			if (UpdateHost.Length == 0)
			{
				MessageBox.Show(this, "Укажите адрес сервера обновлений", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this._lblHost = new Label();
			this._tbHost = new TextBox();
			this._lblPort = new Label();
			this._nudPort = new NumericUpDown();
			this._btnOk = new Button();
			this._btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this._nudPort)).BeginInit();
			this.SuspendLayout();

			this._lblHost.Location = new Point(12, 15);
			this._lblHost.AutoSize = true;
			this._lblHost.Text = "Сервер обновлений:";

			this._tbHost.Location = new Point(128, 12);
			this._tbHost.Size = new Size(180, 20);
			this._tbHost.Name = "_tbHost";

			this._lblPort.Location = new Point(12, 43);
			this._lblPort.AutoSize = true;
			this._lblPort.Text = "Порт:";

			this._nudPort.Location = new Point(128, 40);
			this._nudPort.Size = new Size(80, 20);
			this._nudPort.Minimum = 1;
			this._nudPort.Maximum = 65535;
			this._nudPort.Name = "_nudPort";

			this._btnOk.Location = new Point(152, 74);
			this._btnOk.Size = new Size(75, 23);
			this._btnOk.AutoSize = true;
			this._btnOk.Text = "Подключить";
			this._btnOk.Click += new EventHandler(this.BtnOk_Click);

			this._btnCancel.Location = new Point(233, 74);
			this._btnCancel.Size = new Size(75, 23);
			this._btnCancel.AutoSize = true;
			this._btnCancel.Text = "Отмена";
			this._btnCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this._btnOk;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new Size(320, 108);
			this.Controls.Add(this._lblHost);
			this.Controls.Add(this._tbHost);
			this.Controls.Add(this._lblPort);
			this.Controls.Add(this._nudPort);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Name = "RemoteServerConnectForm";
			this.Text = "Подключение к серверу обновлений";
			((System.ComponentModel.ISupportInitialize)(this._nudPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			// The captions take the width of their text in the system's font; the fields and the
			// buttons stand after them.
			this._tbHost.Left = this._nudPort.Left = Math.Max(this._lblHost.Right, this._lblPort.Right) + 6;
			this._btnCancel.Left = this._tbHost.Right - this._btnCancel.Width;
			this._btnOk.Left = this._btnCancel.Left - 6 - this._btnOk.Width;
			this.ClientSize = new Size(this._tbHost.Right + 12, this.ClientSize.Height);
		}
	}
}
