using System;
using System.Xml;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Lays the queued labels out and prints them: asks for each label through LabelPrint until
    /// the request comes back empty, then raises Reset. Its settings are kept as XML.
    /// </summary>
    public interface ILayoutManager
    {
        void Print();

        void LoadSettings(String xml);

        XmlDocument SaveSettings();

        ILayoutManagerSettingsControl SettingsControl { get; }

        String SettingsDescription { get; }

        event LabelPrintEventHandler LabelPrint;

        event EventHandler Reset;
    }
}
