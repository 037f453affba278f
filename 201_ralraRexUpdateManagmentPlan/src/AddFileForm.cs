// Written for the build: the form was missing from the first commit. It picks an access point and the
// files to attach to an update plan, and asks for a test of the chosen access point.
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.UpdateManagmentPlan
{
    /// <summary>
    /// Collects an access point and a list of file paths, and reports them through NewFilesAdded
    /// after OK. Test requests for the selected point go out through AccessPointTestRequested while
    /// the dialog is open; the form does neither job itself.
    /// </summary>
    internal class AddFileForm : Form
    {
        private readonly ComboBox _points = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ListBox _files = new ListBox { Dock = DockStyle.Fill };

        public event EventHandler<FileAddedEventArgs> NewFilesAdded;

        public event EventHandler<AccessPointTestRequestedEventArgs> AccessPointTestRequested;

        public AddFileForm()
        {
            Text = "Добавление файлов";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            var addBtn = new Button { Text = "Добавить файлы", AutoSize = true };
            var testBtn = new Button { Text = "Проверить точку доступа", AutoSize = true };
            var okBtn = new Button { Text = "OK", DialogResult = DialogResult.OK };
            addBtn.Click += (sender, e) =>
            {
                // Each click opens a fresh dialog and appends the chosen paths, so several clicks
                // add up and a file picked twice is listed twice.
                using (var dialog = new OpenFileDialog { Multiselect = true })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _files.Items.AddRange(dialog.FileNames);
            };
            testBtn.Click += (sender, e) =>
            {
                // Without a selected point or a subscriber, the click does nothing.
                if (_points.SelectedItem != null && AccessPointTestRequested != null)
                    AccessPointTestRequested(this, new AccessPointTestRequestedEventArgs((ACCESS_POINT)_points.SelectedItem));
            };
            buttons.Controls.AddRange(new Control[] { addBtn, testBtn, okBtn });
            // The fill-docked list is added before the top and bottom controls because docking is
            // laid out from the last added control back, which leaves the list the space between
            // them.
            Controls.Add(_files);
            Controls.Add(_points);
            Controls.Add(buttons);
            AcceptButton = okBtn;
        }

        /// <summary>
        /// Every call refills the points and empties the file list, so nothing carries over from an
        /// earlier run; the first point is preselected when there is one.
        /// </summary>
        public void ShowDialog(ACCESS_POINT[] points)
        {
            _points.Items.Clear();
            _points.Items.AddRange(points);
            if (points.Length > 0)
                _points.SelectedIndex = 0;
            _files.Items.Clear();
            // The event fires only on OK with at least one file and a subscriber, and it carries
            // the point that was selected when the dialog closed.
            if (ShowDialog() == DialogResult.OK && _files.Items.Count > 0 && NewFilesAdded != null)
            {
                var args = new FileAddedEventArgs((ACCESS_POINT)_points.SelectedItem);
                foreach (string file in _files.Items)
                    args.FilePathList.Add(file);
                NewFilesAdded(this, args);
            }
        }
    }
}
