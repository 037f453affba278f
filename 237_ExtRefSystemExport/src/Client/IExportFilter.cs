/*
 * Pairs an export filter with its editing control. The control loads a filter's values into its
 * UserControl and saves them back. The filter gives an XML SQL filter and a description, and
 * writes or reads itself under an XML node.
 */
using System.Xml;
using System.Windows.Forms;

namespace ExtRefSystemExport.Client
{
    public interface IExportFilter
    {
        IExportFilterControl SettingsControl { get; }

        string FilterDescription { get; }

        XmlDocument ToSqlFilter();

        void Serialize(XmlNode root);

        void Deserialize(XmlNode root);
    }

    public interface IExportFilterControl
    {
        UserControl Control { get; }

        void LoadSettings(IExportFilter filter);

        void SaveSettings(IExportFilter filter);
    }
}
