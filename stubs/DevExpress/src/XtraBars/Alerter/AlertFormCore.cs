// Stand-in for DevExpress.XtraBars.Alerter.AlertFormCore: the small window that shows an alert in the
// lower right corner of the screen for a few seconds.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertFormCore : Form
    {
        private readonly Timer timer = new Timer { Interval = 6000 };

        internal AlertFormCore(AlertControl owner, AlertInfo info, int width)
        {
            Info = info;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Text = info.Caption;
            var picture = new PictureBox { Image = info.Image, Dock = DockStyle.Left, Width = info.Image == null ? 0 : info.Image.Width + 8, SizeMode = PictureBoxSizeMode.CenterImage };
            var label = new Label { Text = info.Text, Dock = DockStyle.Fill, Padding = new Padding(6) };
            owner.AppearanceText.ApplyTo(label);
            Controls.Add(label);
            Controls.Add(picture);
            Size need = TextRenderer.MeasureText(info.Text ?? "", label.Font, new Size(width - picture.Width - 20, int.MaxValue), TextFormatFlags.WordBreak);
            ClientSize = new Size(width, Math.Max(60, need.Height + 20));
            timer.Tick += (s, e) => Close();
            label.Click += (s, e) => Close();
        }

        public AlertInfo Info { get; private set; }

        protected override bool ShowWithoutActivation { get { return true; } }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
            timer.Start();
        }

        protected override void Dispose(bool disposing) { if (disposing) timer.Dispose(); base.Dispose(disposing); }
    }
}
