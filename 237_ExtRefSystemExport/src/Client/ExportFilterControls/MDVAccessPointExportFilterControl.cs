/*
 * Lets the user pick a single pharmacy for the access-point MDV filter. LoadSettings turns the
 * stored id and name into the selection, and SaveSettings writes the selection back. Both cast to
 * MDVAccessPointExportFilter, so any other filter type throws.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ralraRex.MetaData.Client;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Аптека для выгрузки МДВ через точку доступа.
    /// </summary>
    public class MDVAccessPointExportFilterControl : UserControl, IExportFilterControl
    {
        private readonly SingleSelectFilter contractor = new SingleSelectFilter { Mnemocode = "CONTRACTOR" };


        public MDVAccessPointExportFilterControl()
        {
            Controls.Add(new Label { Text = "Аптека:", Left = 3, Top = 6, AutoSize = true });
            contractor.SetBounds(110, 3, 280, 20);
            Controls.Add(contractor);

        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            MDVAccessPointExportFilter f = (MDVAccessPointExportFilter)filter;
            // An id of 0 means no pharmacy and gives an empty selection. Otherwise one item is
            // built from the stored id and name.
            contractor.SetSelected(f.IdContractor == 0 ? new DataRowItem[0] : new[] { new DataRowItem(f.IdContractor, System.Guid.Empty, null, f.ContractorName) });

        }

        public void SaveSettings(IExportFilter filter)
        {
            MDVAccessPointExportFilter f = (MDVAccessPointExportFilter)filter;
            // With no selection, SaveSettings writes id 0 and a null name, the same convention
            // LoadSettings reads.
            DataRowItem selected = contractor.Selected.Count == 0 ? null : contractor.Selected[0];
            f.IdContractor = selected == null ? 0 : selected.Id;
            f.ContractorName = selected == null ? null : selected.Text;

        }
    }
}
