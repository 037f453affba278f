/*
 * Represents the import row of one dictionary: a label with the dictionary name, a drop-down of
 * the importer types that dictionary supports, a Settings button, an Import button and a line
 * showing the current importer settings. Init stores the dictionary type and the ImportSettings,
 * fills the drop-down and preselects the current importer. Changing the selection replaces
 * settings.Importer with a new one of the chosen type. The Settings button edits that importer in
 * a modal form, and Import raises ImportStarting, runs the importer and then raises
 * ImportComplete.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Строка импорта кодов одного справочника: выбор загрузчика из поддерживаемых справочником,
    /// его настройки и запуск импорта. ImportStarting можно отменить до загрузки.
    /// </summary>
    public class ucImportSettings : UserControl
    {
        private readonly Label lDict = new Label { Left = 3, Top = 6, Width = 90 };
        private readonly ComboBox cbImporter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label lSettings = new Label { Left = 100, Top = 30, AutoSize = true };
        /// <summary>
        /// Null until Init; every handler checks it, so the buttons do nothing before Init.
        /// </summary>
        private ImportSettings settings;
        private DictType type;

        public event CancelEventHandler ImportStarting;
        public event EventHandler ImportComplete;

        public ucImportSettings()
        {
            Height = 52;
            cbImporter.SetBounds(100, 3, 200, 21);
            Button bSettings = new Button { Text = "Настройки", Left = 305, Top = 2, Width = 80 };
            Button bImport = new Button { Text = "Импорт", Left = 390, Top = 2, Width = 80 };
            cbImporter.SelectedIndexChanged += delegate { OnImporterChanged(); };
            bSettings.Click += delegate { EditSettings(); };
            bImport.Click += delegate { RunImport(); };
            Controls.AddRange(new Control[] { lDict, cbImporter, bSettings, bImport, lSettings });
        }

        public ImportSettings Settings
        {
            get { return settings; }
        }

        public void Init(DictType type, ImportSettings settings)
        {
            this.type = type;
            // Both fields are set before the items change, because selecting in the combo box
            // fires SelectedIndexChanged, and its handler reads them.
            this.settings = settings;
            DictTypeDescription desc = new DictTypeDescription(type);
            lDict.Text = desc.Description;
            cbImporter.Items.Clear();
            foreach (ImporterType importerType in desc.SupportedImporters)
                cbImporter.Items.Add(new ImporterTypeDescription(importerType));
            if (settings.Importer != null)
                cbImporter.SelectedItem = new ImporterTypeDescription(settings.Importer.ImporterType);
            ShowSettings();
        }

        private void OnImporterChanged()
        {
            ImporterTypeDescription itd = cbImporter.SelectedItem as ImporterTypeDescription;
            if (itd == null || settings == null)
                return;
            // Switching to another type builds a new importer and drops the old one together with
            // its settings; reselecting the same type keeps it.
            if (settings.Importer == null || settings.Importer.ImporterType != itd.Type)
                settings.Importer = settings.CreateImporter(settings.ID_EXT_REF_SYSTEM, itd.Type, type);
            ShowSettings();
        }

        private void ShowSettings()
        {
            lSettings.Text = settings == null || settings.Importer == null ? string.Empty : settings.Importer.SettingsToString;
        }

        private void EditSettings()
        {
            if (settings == null || settings.Importer == null)
                return;
            IImporterSettingsControl ctrl = settings.Importer.SettingsControl;
            if (ctrl == null)
                return;
            using (Form form = new Form { Text = "Настройки импорта", Width = 420, Height = 160, StartPosition = FormStartPosition.CenterParent })
            {
                Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                ctrl.LoadSettings(settings.Importer);
                ctrl.Control.Dock = DockStyle.Fill;
                form.Controls.Add(ctrl.Control);
                form.Controls.Add(bOk);
                form.AcceptButton = bOk;
                // Only OK saves the settings; the summary line is refreshed afterwards either way.
                if (form.ShowDialog(this) == DialogResult.OK)
                    ctrl.SaveSettings(settings.Importer);
            }
            ShowSettings();
        }

        private void RunImport()
        {
            if (settings == null || settings.Importer == null)
                return;
            CancelEventArgs e = new CancelEventArgs();
            // Any handler can set Cancel, and it is checked only after all handlers have run.
            if (ImportStarting != null)
                ImportStarting(this, e);
            if (e.Cancel)
                return;
            // If Import throws, the exception propagates and ImportComplete is not raised.
            settings.Importer.Import();
            if (ImportComplete != null)
                ImportComplete(this, EventArgs.Empty);
        }
    }
}
