/*
 * WinForms editor that copies a MailTaskSettings object into its input fields and back.
 * LoadSettings must run first because it stores the object that SaveSettings later writes into.
 */
using System;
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

    /// <summary>
    /// The cast throws InvalidCastException for any other ITaskSettings type, and TaskParams stays
    /// null until this succeeds, so calling SaveSettings earlier fails.
    /// </summary>
    public void LoadSettings(ITaskSettings settings) {
      TaskParams = (MailTaskSettings)settings;
      _server.Text = TaskParams.Server;
      _port.Value = TaskParams.Port;
      _user.Text = TaskParams.User;
      // Pass returns the decoded password, so the field shows plain text.
      _pass.Text = TaskParams.Pass;
      _from.Text = TaskParams.From;
      _to.Text = TaskParams.To;
    }

    public event EventHandler ControlDataChanged;

    /// <summary>
    /// Always raises the event with this control as sender, whatever sender and arguments came in.
    /// </summary>
    private void OnControlDataChanged(object sender, EventArgs e) {
      if (ControlDataChanged != null)
        ControlDataChanged(this, EventArgs.Empty);
    }

    public void SaveSettings() {
      TaskParams.Server = _server.Text;
      TaskParams.Port = (int)_port.Value;
      TaskParams.User = _user.Text;
      // Going through the Pass setter re-encodes the text before it is stored.
      TaskParams.Pass = _pass.Text;
      TaskParams.From = _from.Text;
      TaskParams.To = _to.Text;
    }

    #endregion
  }
}
