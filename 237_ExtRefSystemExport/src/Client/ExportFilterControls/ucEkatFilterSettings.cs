/*
 * Edits an EkatExportFilter: a code text, the empty-code flag and a set of stores. LoadSettings
 * copies the filter into the controls, and SaveSettings copies them back into a filter of the same
 * type; any other type fails the cast. Layout uses 26-pixel rows, with labels at x 3 and fields at
 * x 110.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Код аптеки, выгрузка с пустым кодом и склады для выгрузки (Екатеринбург).
    /// </summary>
    public class ucEkatFilterSettings : UserControl, IExportFilterControl
    {
        private readonly TextBox tbCode = new TextBox();
        private readonly CheckBox chEmptyCode = new CheckBox { Text = "Выгрузка с пустым кодом", AutoSize = true };
        private readonly MultiSelectFilter stores = new MultiSelectFilter { Mnemocode = "STORE" };

        public ucEkatFilterSettings()
        {
            Controls.Add(new Label { Text = "Код аптеки:", Left = 3, Top = 6, AutoSize = true });
            tbCode.SetBounds(110, 3, 280, 20);
            Controls.Add(tbCode);
            // The checkbox has no label of its own and sits in the second row under the code box.
            chEmptyCode.Location = new System.Drawing.Point(110, 29);
            Controls.Add(chEmptyCode);
            Controls.Add(new Label { Text = "Склады:", Left = 3, Top = 58, AutoSize = true });
            stores.SetBounds(110, 55, 280, 20);
            Controls.Add(stores);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            EkatExportFilter ekat = (EkatExportFilter)filter;
            tbCode.Text = ekat.Code;
            // The flag is stored as Ch.
            chEmptyCode.Checked = ekat.Ch;
            stores.SetSelected(ekat.Store);
        }

        public void SaveSettings(IExportFilter filter)
        {
            EkatExportFilter ekat = (EkatExportFilter)filter;
            ekat.Code = tbCode.Text;
            ekat.Ch = chEmptyCode.Checked;
            // The existing Store list is emptied and refilled in place rather than replaced, so
            // stores removed in the control also leave the filter.
            ekat.Store.Clear();
            ekat.Store.AddRange(stores.Selected);
        }
    }
}
