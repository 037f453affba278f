/*
 * A fixed dialog that chooses between running the service in this process and connecting to a host
 * and port. Callers set InProc, Host and Port before showing it and read them back after OK. The
 * host and port boxes are enabled only while the remote option is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Where the download manager service runs: in this program (InProc) or on a host and port.
    /// </summary>
    public class RemoteServiceConnectForm : Form
    {
        private readonly RadioButton _rbInProc = new RadioButton { Text = "В этом процессе", Bounds = new Rectangle(10, 10, 300, 22) };
        private readonly RadioButton _rbRemote = new RadioButton { Text = "Служба на компьютере:", Bounds = new Rectangle(10, 38, 300, 22) };
        private readonly TextBox _txtHost = new TextBox { Bounds = new Rectangle(30, 66, 200, 23) };
        private readonly NumericUpDown _numPort = new NumericUpDown { Bounds = new Rectangle(240, 66, 80, 23), Minimum = 1, Maximum = 65535 };

        public RemoteServiceConnectForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(330, 135);

            var btnOk = new Button { Text = "OK", Bounds = new Rectangle(150, 100, 80, 27), DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", Bounds = new Rectangle(240, 100, 80, 27), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _rbInProc, _rbRemote, _txtHost, _numPort, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // Only the in-process button is watched. Both radio buttons sit in the same container,
            // so checking either one flips this button and fires the handler.
            _rbInProc.CheckedChanged += (sender, e) => UpdateEnabled();
            // The in-process button starts unchecked, so this raises no CheckedChanged and
            // UpdateEnabled does not run. The boxes keep their default enabled state, which
            // matches the remote choice.
            _rbRemote.Checked = true;
        }

        public bool InProc
        {
            get { return _rbInProc.Checked; }
            set
            {
                // Both buttons are set explicitly, so the pair stays consistent. A change to the
                // in-process button fires UpdateEnabled.
                _rbInProc.Checked = value;
                _rbRemote.Checked = !value;
            }
        }

        public string Host
        {
            get { return _txtHost.Text; }
            set { _txtHost.Text = value; }
        }

        public int Port
        {
            get { return (int) _numPort.Value; }
            // The value is clamped to 1..65535 first, because NumericUpDown.Value throws outside
            // Minimum..Maximum. For example, 0 becomes 1 and 70000 becomes 65535.
            set { _numPort.Value = Math.Max(_numPort.Minimum, Math.Min(_numPort.Maximum, value)); }
        }

        private void UpdateEnabled()
        {
            _txtHost.Enabled = _numPort.Enabled = !_rbInProc.Checked;
        }
    }
}
