/*
 * Reuses the MDV export filter unchanged, with its folder, contractor and unload options.
 */
namespace ExtRefSystemExport.Client.Exporters
{
    public class ESFIExportFilter : MDVExportFilter
    {
        public ESFIExportFilter() : base() { }
    }
}
