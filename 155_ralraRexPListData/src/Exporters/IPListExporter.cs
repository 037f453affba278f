/*
 * Export format choices and a contract that exports one price list into a directory, handing back
 * the file name.
 */
using System;

namespace ralraRex.PList.Data.Exporters
{
    public enum ExportFormat
    {
        Brarelix
    }
}

namespace ralraRex.PList.Data.Interfaces
{
    public interface IPListExporter
    {
        void Export(Guid idPriceList, string directory, string fileNamePrefix, bool overwrite, out string filename);
    }
}
