/*
 * Edits the three settings of an access-point MDV export: an access point string and two selection
 * modes chosen from enum values. The constructor fills each combo box with one description object
 * per enum value and places labels and fields at fixed pixel positions. LoadSettings copies a
 * settings object into the fields and SaveSettings writes them back. Both cast the argument to
 * MDVAccessPointExporterSettings, so any other settings type throws InvalidCastException.
 */
using System;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.SettingsControls
{
    /// <summary>
    /// Редактор точки доступа и режимов выбора кода товара и цены для выгрузки МДВ через точку доступа.
    /// </summary>
    public class MDVAccessPointExporterSettingsControl : UserControl, IExportSettingsControl
    {
        private readonly TextBox tbAccessPoint = new TextBox();
        /// <summary>
        /// DropDownList style allows only listed items to be chosen, so SaveSettings never receives
        /// free text from either combo box.
        /// </summary>
        private readonly ComboBox cbCode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbPrice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public MDVAccessPointExporterSettingsControl()
        {
            // Enum.GetValues yields one item per enum member, so a member added to either enum
            // shows up in the list with no change here.
            foreach (UnloadedByCode code in Enum.GetValues(typeof(UnloadedByCode)))
                cbCode.Items.Add(new UnloadedByCodeDescription(code));
            foreach (UnloadedByPrices price in Enum.GetValues(typeof(UnloadedByPrices)))
                cbPrice.Items.Add(new UnloadedByPricesDescription(price));
            Controls.Add(new Label { Text = "Точка доступа:", Left = 3, Top = 6, AutoSize = true });
            tbAccessPoint.SetBounds(130, 3, 260, 20);
            Controls.Add(tbAccessPoint);
            Controls.Add(new Label { Text = "Код товара:", Left = 3, Top = 32, AutoSize = true });
            cbCode.SetBounds(130, 29, 260, 21);
            Controls.Add(cbCode);
            Controls.Add(new Label { Text = "Цена:", Left = 3, Top = 59, AutoSize = true });
            cbPrice.SetBounds(130, 56, 260, 21);
            Controls.Add(cbPrice);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportSettings settings)
        {
            MDVAccessPointExporterSettings ap = (MDVAccessPointExporterSettings)settings;
            tbAccessPoint.Text = ap.AccessPoint;
            // A fresh description object is passed in, so the combo box finds the item through its
            // Equals, and a match depends on how the description type compares.
            cbCode.SelectedItem = new UnloadedByCodeDescription(ap.GoodsCodeSelectMode);
            cbPrice.SelectedItem = new UnloadedByPricesDescription(ap.PriceSelectMode);
        }

        public void SaveSettings(IExportSettings settings)
        {
            MDVAccessPointExporterSettings ap = (MDVAccessPointExporterSettings)settings;
            ap.AccessPoint = tbAccessPoint.Text;
            // With nothing selected, the mode already in the settings object is kept rather than
            // reset.
            if (cbCode.SelectedItem != null)
                ap.GoodsCodeSelectMode = ((UnloadedByCodeDescription)cbCode.SelectedItem).CodeType;
            if (cbPrice.SelectedItem != null)
                ap.PriceSelectMode = ((UnloadedByPricesDescription)cbPrice.SelectedItem).PriceType;
        }
    }
}
