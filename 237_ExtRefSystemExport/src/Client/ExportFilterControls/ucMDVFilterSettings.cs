/*
 * Edits an MDVExportFilter: output folder, file name, pharmacies and two enum-driven modes. The
 * constructor fills each drop-down list with one description object per value of UnloadedByCode
 * and UnloadedByPrices. LoadSettings then selects the entries matching the filter, and
 * SaveSettings reads them back into CodeDesc and PriceDesc. Folder and file name are passed
 * through as typed, with no checking.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.ComboFilter;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.ExportFilterControls
{
    /// <summary>
    /// Папка, имя файла, аптеки и режимы выбора кода и цены для выгрузки МДВ.
    /// </summary>
    public class ucMDVFilterSettings : UserControl, IExportFilterControl
    {
        private readonly TextBox tbFolder = new TextBox();
        private readonly TextBox tbFileName = new TextBox();
        private readonly MultiSelectFilter contractors = new MultiSelectFilter { Mnemocode = "CONTRACTOR" };
        private readonly ComboBox cbCode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbPrice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ucMDVFilterSettings()
        {
            // The items are wrappers rather than raw enum values, so the list shows the
            // description text while SaveSettings can still read the value back.
            foreach (UnloadedByCode code in Enum.GetValues(typeof(UnloadedByCode)))
                cbCode.Items.Add(new UnloadedByCodeDescription(code));
            foreach (UnloadedByPrices price in Enum.GetValues(typeof(UnloadedByPrices)))
                cbPrice.Items.Add(new UnloadedByPricesDescription(price));
            Controls.Add(new Label { Text = "Папка:", Left = 3, Top = 6, AutoSize = true });
            tbFolder.SetBounds(110, 3, 280, 20);
            Controls.Add(tbFolder);
            Controls.Add(new Label { Text = "Имя файла:", Left = 3, Top = 32, AutoSize = true });
            tbFileName.SetBounds(110, 29, 280, 20);
            Controls.Add(tbFileName);
            Controls.Add(new Label { Text = "Аптеки:", Left = 3, Top = 58, AutoSize = true });
            contractors.SetBounds(110, 55, 280, 20);
            Controls.Add(contractors);
            Controls.Add(new Label { Text = "Код товара:", Left = 3, Top = 84, AutoSize = true });
            // The drop-downs are 21 pixels high instead of 20, which pushes the price row to y 108
            // instead of 107.
            cbCode.SetBounds(110, 81, 280, 21);
            Controls.Add(cbCode);
            Controls.Add(new Label { Text = "Цена:", Left = 3, Top = 111, AutoSize = true });
            cbPrice.SetBounds(110, 108, 280, 21);
            Controls.Add(cbPrice);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportFilter filter)
        {
            MDVExportFilter mdv = (MDVExportFilter)filter;
            tbFolder.Text = mdv.Folder;
            tbFileName.Text = mdv.FileName;
            contractors.SetSelected(mdv.Contractors);
            // The new description object is never itself in the list. The selection therefore
            // lands on a list entry only if the description type's equality compares the wrapped
            // enum value.
            cbCode.SelectedItem = new UnloadedByCodeDescription(mdv.CodeDesc);
            cbPrice.SelectedItem = new UnloadedByPricesDescription(mdv.PriceDesc);
        }

        public void SaveSettings(IExportFilter filter)
        {
            MDVExportFilter mdv = (MDVExportFilter)filter;
            mdv.Folder = tbFolder.Text;
            mdv.FileName = tbFileName.Text;
            mdv.Contractors.Clear();
            mdv.Contractors.AddRange(contractors.Selected);
            // When nothing is selected, the previous CodeDesc stays in the filter rather than
            // being reset.
            if (cbCode.SelectedItem != null)
                mdv.CodeDesc = ((UnloadedByCodeDescription)cbCode.SelectedItem).CodeType;
            // The same rule applies to prices: an empty selection keeps the stored PriceDesc.
            if (cbPrice.SelectedItem != null)
                mdv.PriceDesc = ((UnloadedByPricesDescription)cbPrice.SelectedItem).PriceType;
        }
    }
}
