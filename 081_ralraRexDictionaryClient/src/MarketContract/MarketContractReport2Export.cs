/*
 * Grid action that exports report 2 for the selected contract to CSV. CsvExporter builds the
 * default file name with suffix "2" and calls Report2 on a new MarketContractBl with the row's
 * Guid.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using System.Data;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Выгрузить в .csv
    /// </summary>
    public class MarketContractReport2Export : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractBl bl = new MarketContractBl();

            CsvExporter.Export(
                "2",
                new DataRowItem(gridController, row),
                bl.Report2);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs a selected row, because the exporter reads its Guid and Code.
            return row != null;
        }
    }
}
