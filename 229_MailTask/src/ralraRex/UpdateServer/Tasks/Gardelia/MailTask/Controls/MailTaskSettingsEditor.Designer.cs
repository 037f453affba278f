// Written for the build: the form's designer piece was missing from the first commit. It lays out
// the fields that MailTaskSettingsEditor.cs fills and reads.
namespace ralraRex.UpdateServer.Tasks.Gardelia.MailTask.Controls {
  partial class MailTaskSettingsEditor {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private System.Windows.Forms.TextBox _server;
    private System.Windows.Forms.NumericUpDown _port;
    private System.Windows.Forms.TextBox _user;
    private System.Windows.Forms.TextBox _pass;
    private System.Windows.Forms.TextBox _from;
    private System.Windows.Forms.TextBox _to;

    private void InitializeComponent() {
      this._server = new System.Windows.Forms.TextBox();
      this._port = new System.Windows.Forms.NumericUpDown();
      this._user = new System.Windows.Forms.TextBox();
      this._pass = new System.Windows.Forms.TextBox();
      this._from = new System.Windows.Forms.TextBox();
      this._to = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this._port)).BeginInit();
      this.SuspendLayout();
      this._port.Maximum = 65535;
      this._pass.UseSystemPasswordChar = true;
      var labels = new[] { "SMTP сервер", "Порт", "Пользователь", "Пароль", "От кого", "Кому" };
      var fields = new System.Windows.Forms.Control[] { this._server, this._port, this._user, this._pass, this._from, this._to };
      for (int i = 0; i < fields.Length; i++) {
        this.Controls.Add(new System.Windows.Forms.Label { Text = labels[i], Location = new System.Drawing.Point(3, 6 + i * 26), Size = new System.Drawing.Size(100, 20) });
        fields[i].Location = new System.Drawing.Point(106, 3 + i * 26);
        fields[i].Size = new System.Drawing.Size(220, 20);
        fields[i].TextChanged += OnControlDataChanged;
        this.Controls.Add(fields[i]);
      }
      this._port.ValueChanged += OnControlDataChanged;
      this.Name = "MailTaskSettingsEditor";
      this.Size = new System.Drawing.Size(340, 165);
      ((System.ComponentModel.ISupportInitialize)(this._port)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
