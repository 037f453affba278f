/*
 * Prints labels for the lots behind the rows selected in a grid. Execute ignores the row argument,
 * wraps every selected row and passes them to the inherited Execute. GetLots then serializes those
 * items as ITEM elements and passes the XML text as an NText parameter to a stored procedure,
 * whose rows are loaded as label lots.
 */
using System.Drawing.Printing;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    public class LotLabelPrintAction: LabelPrintAction
    {
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var selectedItems =
                gridController.SelectedRows().Select(
                    selectedRow => new DataRowItem(gridController, selectedRow)).ToList();

            Execute(gridController, selectedItems, null);
        }

        public override System.Collections.Generic.List<BusinessObjects.LABEL_PRINT_LOT> GetLots(System.Collections.Generic.IEnumerable<DataRowItem> items)
        {
            XmlDocument doc = ObjectXmlSerializer.ToXml(items, "ITEM");

            return CustomDataService.ExecStoredProc("LABEL_PRINT_GET_LABEL_PRINT_LOT",
                                                    CustomDataService.CreateNullableSqlParameter("@XMLDATA",
                                                                                                 System.Data.SqlDbType.NText,
                                                                                                 doc.InnerXml))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.LABEL_PRINT_LOT>>().Collection;

        }
    }
}
