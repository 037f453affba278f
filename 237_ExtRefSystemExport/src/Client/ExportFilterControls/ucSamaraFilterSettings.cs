/*
 * Edits a SamaraExportFilter: one pharmacy and an output file name. The pharmacy uses the same
 * convention as the MDV access-point filter, where id 0 means none selected. Both methods cast to
 * SamaraExportFilter, so another filter type throws.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ralraRex.MetaData.Client;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Аптека и имя файла для выгрузки (Самара).
    /// </summary>
    public class ucSamaraFilterSettings : UserControl, IExportFilterControl
    {
        private readonly SingleSelectFilter contractor = new SingleSelectFilter { Mnemocode = "CONTRACTOR" };
        private readonly TextBox tbFileName = new TextBox();

        public ucSamaraFilterSettings()
        {
            Controls.Add(new Label { Text = "Аптека:", Left = 3, Top = 6, AutoSize = true });
            contractor.SetBounds(110, 3, 280, 20);
            Controls.Add(contractor);
            Controls.Add(new Label { Text = "Имя файла:", Left = 3, Top = 32, AutoSize = true });
            tbFileName.SetBounds(110, 29, 280, 20);
            Controls.Add(tbFileName);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            SamaraExportFilter f = (SamaraExportFilter)filter;
            // A stored id of 0 gives an empty selection. For example, id 15 with the name "A"
            // becomes a single item with id 15 and text "A".
            contractor.SetSelected(f.IdContractor == 0 ? new DataRowItem[0] : new[] { new DataRowItem(f.IdContractor, System.Guid.Empty, null, f.ContractorName) });
            tbFileName.Text = f.FileName;
        }

        public void SaveSettings(IExportFilter filter)
        {
            SamaraExportFilter f = (SamaraExportFilter)filter;
            // Only the first selected item is used. When nothing is selected, id 0 and a null name
            // are written back.
            DataRowItem selected = contractor.Selected.Count == 0 ? null : contractor.Selected[0];
            f.IdContractor = selected == null ? 0 : selected.Id;
            f.ContractorName = selected == null ? null : selected.Text;
            // The file name is saved as typed, with no trimming or path check.
            f.FileName = tbFileName.Text;
        }
    }
}
