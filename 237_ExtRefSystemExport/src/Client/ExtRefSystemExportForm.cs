/*
 * Main window for exporting to reference systems. Init must be called after construction, because
 * the constructor only builds the controls. Init fills the system list and ShowFilters lists the
 * chosen system's filters in order, so a checked index points straight into that system's Filters
 * list. ExportSelected builds the exporter if needed, exports each checked filter into a fresh
 * temp folder, sends any files produced and always deletes the folder. The Settings and Binds
 * buttons open modal editors; after the settings dialog, Init reloads the system list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Главная форма выгрузки в справочные системы: список систем с их фильтрами, выгрузка и
    /// отправка по отмеченным фильтрам, вызов настроек систем и сопоставлений кодов.
    /// </summary>
    public class ExtRefSystemExportForm : Form
    {
        private readonly EXT_REF_SYSTEM_BL bl = new EXT_REF_SYSTEM_BL();
        private readonly ComboBox cbSystems = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckedListBox clbFilters = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, HorizontalScrollbar = true };

        public ExtRefSystemExportForm()
        {
            Text = "Выгрузка в справочные системы";
            Width = 600;
            Height = 420;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            Button bExport = new Button { Text = "Выгрузить", Width = 100 };
            Button bSettings = new Button { Text = "Настройки", Width = 100 };
            Button bBinds = new Button { Text = "Сопоставления", Width = 110 };
            bExport.Click += delegate { ExportSelected(); };
            bSettings.Click += delegate { ShowSettings(); };
            bBinds.Click += delegate { ShowBinds(); };
            buttons.Controls.AddRange(new Control[] { bExport, bSettings, bBinds });
            cbSystems.SelectedIndexChanged += delegate { ShowFilters(); };
            // Docking follows the reverse of the adding order: buttons take the bottom, the combo
            // the top, and the checked list fills what remains.
            Controls.Add(clbFilters);
            Controls.Add(cbSystems);
            Controls.Add(buttons);
        }

        private EXT_REF_SYSTEM SelectedSystem
        {
            get { return cbSystems.SelectedItem as EXT_REF_SYSTEM; }
        }

        /// <summary>
        /// Загружает список справочных систем.
        /// </summary>
        public void Init()
        {
            // The current system's id is saved before the list is cleared, so a reload selects the
            // same system again, matched by id because the objects are new.
            Guid selected = SelectedSystem == null ? Guid.Empty : SelectedSystem.ID_EXT_REF_SYSTEM;
            cbSystems.Items.Clear();
            foreach (EXT_REF_SYSTEM system in bl.GetList())
            {
                cbSystems.Items.Add(system);
                if (system.ID_EXT_REF_SYSTEM == selected)
                    cbSystems.SelectedItem = system;
            }
            // If the old system is gone, the first one is chosen. With no systems at all nothing
            // is selected, and ShowFilters leaves the list empty.
            if (cbSystems.SelectedItem == null && cbSystems.Items.Count > 0)
                cbSystems.SelectedIndex = 0;
            // The explicit call makes sure the filters are rebuilt even when the selection ends up
            // empty. Running it again after the selection event does no harm, because it clears
            // the list first.
            ShowFilters();
        }

        private void ShowFilters()
        {
            clbFilters.Items.Clear();
            EXT_REF_SYSTEM system = SelectedSystem;
            if (system == null)
                return;
            foreach (IExportFilter filter in system.Settings.ExportSettings.Filters)
                clbFilters.Items.Add(filter.FilterDescription.Trim().Replace("\r\n", "; "));
        }

        private void ExportSelected()
        {
            EXT_REF_SYSTEM system = SelectedSystem;
            // With no system or no checked filter the method returns silently, without a message.
            if (system == null || clbFilters.CheckedIndices.Count == 0)
                return;
            ExportSettings settings = system.Settings.ExportSettings;
            // The exporter is created once from ExporterCode and then kept in the settings, so
            // later exports reuse it.
            if (settings.Exporter == null)
                settings.Exporter = new ExporterCodeDescription(settings.ExporterCode).CreateExporter();
            List<Guid> binds = new List<Guid>();
            foreach (ExportBindSetting bind in settings.Binds)
            {
                // Binds with an empty id are skipped, so only real ids reach the exporter.
                if (bind.Id != Guid.Empty)
                    binds.Add(bind.Id);
            }
            // A new GUID-named folder under the temp path gives each run its own place, so files
            // from different runs cannot mix.
            string tempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(tempFolder);
            try
            {
                foreach (int index in clbFilters.CheckedIndices)
                {
                    // The checked index is used directly on Filters, which relies on ShowFilters
                    // having listed them in the same order.
                    IExportFilter filter = settings.Filters[index];
                    string[] files = settings.Exporter.Export(filter, binds, tempFolder);
                    // Send is called only when Export returned at least one file.
                    if (files.Length > 0)
                        settings.Exporter.Send(filter, files);
                }
                MessageBox.Show(this, "Выгрузка завершена", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The folder and everything in it are removed even if an export or send throws. In
                // that case the completion message is skipped.
                Directory.Delete(tempFolder, true);
            }
        }

        private void ShowSettings()
        {
            using (ExtRefSystemSettings form = new ExtRefSystemSettings())
            {
                form.Init(SelectedSystem);
                form.ShowDialog(this);
            }
            // After the dialog closes, the list is reloaded from storage to pick up changes,
            // keeping the current system selected.
            Init();
        }

        private void ShowBinds()
        {
            using (Form choose = new Form { Text = "Сопоставления", Width = 360, Height = 300, StartPosition = FormStartPosition.CenterParent })
            {
                ListBox lbBinds = new ListBox { Dock = DockStyle.Fill };
                // One business-layer call is made per DictType value, and every binding of every
                // type is gathered into one list.
                foreach (DictType type in Enum.GetValues(typeof(DictType)))
                    lbBinds.Items.AddRange(new EXT_REF_SYSTEM_BINDS_BL().GetList(type).ToArray());
                Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                choose.Controls.Add(lbBinds);
                choose.Controls.Add(bOk);
                EXT_REF_SYSTEM_BINDS bind;
                // Cancelling, or pressing OK with nothing selected, returns without opening the
                // editor. The assignment inside the condition captures the chosen bind.
                if (choose.ShowDialog(this) != DialogResult.OK || (bind = lbBinds.SelectedItem as EXT_REF_SYSTEM_BINDS) == null)
                    return;
                using (EditBindsForm form = new EditBindsForm())
                {
                    // The editor opens for the chosen bind's dictionary type and id.
                    form.Init(bind.DictType, bind.ID_EXT_REF_SYSTEM_BINDS);
                    form.ShowDialog(this);
                }
            }
        }
    }
}
