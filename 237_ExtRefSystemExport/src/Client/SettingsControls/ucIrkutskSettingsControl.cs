/*
 * Edits the access point mnemocode stored in an IrkutskExportSettings object through a single text
 * box. The value goes in by LoadSettings and out by SaveSettings exactly as typed, with nothing
 * checked or trimmed.
 */
using System.Windows.Forms;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.SettingsControls
{
    /// <summary>
    /// Редактор мнемокода точки доступа для выгрузки (IrkutskExportSettings).
    /// </summary>
    public class ucIrkutskSettingsControl : UserControl, IExportSettingsControl
    {
        private readonly TextBox tbAccessPoint = new TextBox();

        public ucIrkutskSettingsControl()
        {
            Label label = new Label { Text = "Мнемокод точки доступа:", Left = 3, Top = 6, AutoSize = true };
            tbAccessPoint.SetBounds(160, 3, 200, 20);
            // With the right edge anchored, the text box widens together with the control; the
            // label stays where it is.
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
            // Any settings object that is not IrkutskExportSettings makes this cast throw
            // InvalidCastException.
            tbAccessPoint.Text = ((IrkutskExportSettings)settings).AP_MNEMOCODE;
        }

        public void SaveSettings(IExportSettings settings)
        {
            ((IrkutskExportSettings)settings).AP_MNEMOCODE = tbAccessPoint.Text;
        }
    }
}
