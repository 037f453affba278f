using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.Gardelia.MailTask.Controls {
  /// <summary>
  /// Элемент управления задачи
  /// </summary>
  public partial class MailTaskSettingsEditor : UserControl, ITaskSettingsEditor {
    internal MailTaskSettings TaskParams { get; private set; }

    public MailTaskSettingsEditor() {
      InitializeComponent();
    }

    #region ITaskSettingsEditor Members

    public void Init(ITaskSettings settings) {
      TaskParams = (MailTaskSettings)settings;
      _server.Text = TaskParams.Server;
      _port.Value = TaskParams.Port;
      _user.Text = TaskParams.User;
      _pass.Text = TaskParams.Pass;
      _from.Text = TaskParams.From;
      _to.Text = TaskParams.To;
    }

    public void ReadSettings() {
      TaskParams.Server = _server.Text;
      TaskParams.Port = (int)_port.Value;
      TaskParams.User = _user.Text;
      TaskParams.Pass = _pass.Text;
      TaskParams.From = _from.Text;
      TaskParams.To = _to.Text;
    }

    #endregion
  }
}
