/*
 * Reuses the MDV exporter unchanged, so ESFI exports produce the same DBF output.
 */
namespace ExtRefSystemExport.Client.Exporters
{
    public class ESFIExporter : MDVExporter
    {
        public ESFIExporter() : base() { }
    }
}
