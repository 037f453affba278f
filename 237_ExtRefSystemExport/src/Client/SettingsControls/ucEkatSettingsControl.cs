/*
 * Edits one text value, the access point mnemocode of an EkatExportSettings object. LoadSettings
 * fills the text box from it and SaveSettings writes the text back as typed, with no trimming or
 * validation.
 */
using System.Windows.Forms;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.SettingsControls
{
    /// <summary>
    /// Редактор мнемокода точки доступа для выгрузки (EkatExportSettings).
    /// </summary>
    public class ucEkatSettingsControl : UserControl, IExportSettingsControl
    {
        private readonly TextBox tbAccessPoint = new TextBox();

        public ucEkatSettingsControl()
        {
            Label label = new Label { Text = "Мнемокод точки доступа:", Left = 3, Top = 6, AutoSize = true };
            tbAccessPoint.SetBounds(160, 3, 200, 20);
            // Anchoring to the right stretches the box when the control is widened, while the
            // label keeps its fixed place.
            tbAccessPoint.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(tbAccessPoint);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportSettings settings)
        {
            // The cast throws InvalidCastException if a settings object of another type is passed.
            tbAccessPoint.Text = ((EkatExportSettings)settings).AP_MNEMOCODE;
        }

        public void SaveSettings(IExportSettings settings)
        {
            ((EkatExportSettings)settings).AP_MNEMOCODE = tbAccessPoint.Text;
        }
    }
}
