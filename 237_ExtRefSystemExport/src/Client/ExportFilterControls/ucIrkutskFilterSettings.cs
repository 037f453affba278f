/*
 * Edits a GorSpravkaIrkutskExportFilter: code, password, pharmacies and stores. LoadSettings
 * pushes the filter values into the controls, and SaveSettings pulls them back. Code and password
 * are stored exactly as typed, with no trimming. The cast to GorSpravkaIrkutskExportFilter means
 * any other filter type throws.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Код и пароль в ГорСправке (Иркутск), аптеки и склады для выгрузки.
    /// </summary>
    public class ucIrkutskFilterSettings : UserControl, IExportFilterControl
    {
        private readonly TextBox tbCode = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        private readonly MultiSelectFilter contractors = new MultiSelectFilter { Mnemocode = "CONTRACTOR" };
        private readonly MultiSelectFilter stores = new MultiSelectFilter { Mnemocode = "STORE" };

        public ucIrkutskFilterSettings()
        {
            // Rows are 26 pixels apart. Each label sits 3 pixels lower than its field so the text
            // lines up with the box.
            Controls.Add(new Label { Text = "Код:", Left = 3, Top = 6, AutoSize = true });
            tbCode.SetBounds(110, 3, 280, 20);
            Controls.Add(tbCode);
            Controls.Add(new Label { Text = "Пароль:", Left = 3, Top = 32, AutoSize = true });
            tbPassword.SetBounds(110, 29, 280, 20);
            Controls.Add(tbPassword);
            Controls.Add(new Label { Text = "Аптеки:", Left = 3, Top = 58, AutoSize = true });
            contractors.SetBounds(110, 55, 280, 20);
            Controls.Add(contractors);
            Controls.Add(new Label { Text = "Склады:", Left = 3, Top = 84, AutoSize = true });
            stores.SetBounds(110, 81, 280, 20);
            Controls.Add(stores);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            GorSpravkaIrkutskExportFilter irkutsk = (GorSpravkaIrkutskExportFilter)filter;
            tbCode.Text = irkutsk.Code;
            tbPassword.Text = irkutsk.Password;
            contractors.SetSelected(irkutsk.Contractors);
            stores.SetSelected(irkutsk.Stores);
        }

        public void SaveSettings(IExportFilter filter)
        {
            GorSpravkaIrkutskExportFilter irkutsk = (GorSpravkaIrkutskExportFilter)filter;
            irkutsk.Code = tbCode.Text;
            irkutsk.Password = tbPassword.Text;
            // Both lists are cleared and refilled in place, so the filter keeps its own list
            // objects. After a save they hold exactly the current selections, with nothing left
            // from the previous ones.
            irkutsk.Contractors.Clear();
            irkutsk.Contractors.AddRange(contractors.Selected);
            irkutsk.Stores.Clear();
            irkutsk.Stores.AddRange(stores.Selected);
        }
    }
}
