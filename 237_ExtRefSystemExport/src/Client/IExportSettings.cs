/*
 * Pairs exporter settings, which write and read themselves under an XML node, with a control that
 * loads those settings into a UserControl and saves them back.
 */
using System.Xml;
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    public interface IExportSettings
    {
        void Serialize(XmlNode root);

        void Deserialize(XmlNode root);

        IExportSettingsControl SettingsControl { get; }
    }

    public interface IExportSettingsControl
    {
        UserControl Control { get; }

        void LoadSettings(IExportSettings settings);

        void SaveSettings(IExportSettings settings);
    }
}
