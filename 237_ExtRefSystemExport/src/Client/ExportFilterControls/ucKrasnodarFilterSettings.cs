/*
 * Chooses the pharmacies for a FarmSpravkaKrasnodarExportFilter. Load and save pass the list
 * between the filter and the multi-select control, casting to that filter type.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Выбор аптек для выгрузки в ФармСправку (Краснодар); пустой список - все аптеки.
    /// </summary>
    public class ucKrasnodarFilterSettings : UserControl, IExportFilterControl
    {
        private readonly MultiSelectFilter contractors = new MultiSelectFilter { Mnemocode = "CONTRACTOR" };

        public ucKrasnodarFilterSettings()
        {
            Controls.Add(new Label { Text = "Аптеки:", Left = 3, Top = 6, AutoSize = true });
            contractors.SetBounds(110, 3, 280, 20);
            Controls.Add(contractors);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            // The stored Contractors list is handed to the control as the initial selection.
            contractors.SetSelected(((FarmSpravkaKrasnodarExportFilter)filter).Contractors);
        }

        public void SaveSettings(IExportFilter filter)
        {
            FarmSpravkaKrasnodarExportFilter krasnodar = (FarmSpravkaKrasnodarExportFilter)filter;
            // The list is cleared before AddRange, so saving an empty selection leaves Contractors
            // empty rather than unchanged.
            krasnodar.Contractors.Clear();
            krasnodar.Contractors.AddRange(contractors.Selected);
        }
    }
}
