/*
 * Settings control whose values are loaded from an AbstractCodeLoader and saved back to it.
 */
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    public interface IImporterSettingsControl
    {
        UserControl Control { get; }

        void LoadSettings(AbstractCodeLoader loader);

        void SaveSettings(AbstractCodeLoader loader);
    }
}
