// Written for the build: the settings editor was missing from the first commit. It edits what
// ExtRefSystemExportTaskSettings holds: the reference system, the filters to export (a bit per
// filter position) and the address the files are sent to.
using System;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client;

namespace ralraRex.UpdateServer.Tasks.ExtRefSystemExport
{
    /// <summary>
    /// Edits ExtRefSystemExportTaskSettings: a reference system chosen from a fixed list, the
    /// target address and that system's export filters, kept as a bit mask.
    /// </summary>
    public class ExtRefSystemExportTaskSettingsEditor : UserControl, ITaskSettingsEditor
    {
        private ExtRefSystemExportTaskSettings _settings;

        private readonly ComboBox cbSystem = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckedListBox clbFilters = new CheckedListBox { CheckOnClick = true, Height = 90 };
        private readonly TextBox tbUrl = new TextBox();

        public ExtRefSystemExportTaskSettingsEditor()
        {
            AddRow(0, "Система", cbSystem);
            AddRow(1, "Адрес", tbUrl);
            AddRow(2, "Фильтры", clbFilters);
            // Choosing another system reloads its filters with none checked, since the saved mask
            // refers to positions in the previous system's list.
            cbSystem.SelectedIndexChanged += (sender, e) => { FillFilters(0); OnControlDataChanged(EventArgs.Empty); };
            tbUrl.TextChanged += (sender, e) => OnControlDataChanged(EventArgs.Empty);
            // ItemCheck is raised before the item's check state changes.
            clbFilters.ItemCheck += (sender, e) => OnControlDataChanged(EventArgs.Empty);
            Size = new System.Drawing.Size(420, 150);
        }

        private void AddRow(int row, string text, Control control)
        {
            Controls.Add(new Label { Text = text, Location = new System.Drawing.Point(3, 6 + row * 26), AutoSize = true });
            control.Location = new System.Drawing.Point(110, 3 + row * 26);
            control.Width = 300;
            Controls.Add(control);
        }

        private void FillFilters(uint selected)
        {
            clbFilters.Items.Clear();
            var system = cbSystem.SelectedItem as ExtRefSystemLight;
            // The list is left empty when nothing is selected, when no settings are loaded yet, or
            // when LoadSystem returns null.
            EXT_REF_SYSTEM loaded = system == null || _settings == null ? null : _settings.LoadSystem(system.SystemId);
            if (loaded == null)
                return;
            var filters = loaded.Settings.ExportSettings.Filters;
            for (var i = 0; i < filters.Count; i++)
                clbFilters.Items.Add(filters[i].FilterDescription.Trim().Replace("\r\n", "; "), (selected & (1u << i)) != 0);
        }

        public void LoadSettings(ITaskSettings settings)
        {
            _settings = (ExtRefSystemExportTaskSettings)settings;
            tbUrl.Text = _settings.Url;
            cbSystem.Items.Clear();
            cbSystem.Items.Add(ExtRefSystemLight.Empty);
            // The empty entry is selected first, so a saved system missing from the list leaves
            // the combo on that entry.
            cbSystem.SelectedIndex = 0;
            foreach (EXT_REF_SYSTEM system in _settings.ListSystems())
            {
                var light = new ExtRefSystemLight { SystemId = system.ID_EXT_REF_SYSTEM, SystemName = system.NAME };
                cbSystem.Items.Add(light);
                if (light.SystemId == _settings.System.SystemId)
                    cbSystem.SelectedItem = light;
            }
            // Called after the system is selected, whose SelectedIndexChanged has already filled
            // the list with nothing checked, so the saved mask is applied last.
            FillFilters(_settings.SelectedFilters);
        }

        public void SaveSettings()
        {
            var system = (ExtRefSystemLight)cbSystem.SelectedItem ?? ExtRefSystemLight.Empty;
            _settings.System.SystemId = system.SystemId;
            _settings.System.SystemName = system.SystemName;
            _settings.Url = tbUrl.Text;
            uint selected = 0;
            foreach (int index in clbFilters.CheckedIndices)
                selected |= 1u << index;
            _settings.SelectedFilters = selected;
        }

        public event EventHandler ControlDataChanged;

        private void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }
    }
}
