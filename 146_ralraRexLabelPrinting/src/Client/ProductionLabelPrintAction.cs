/*
 * Loads label lots for production items within the inherited Execute flow. GetLots serializes the
 * items as PRODUCTION elements, passes the XML text to a stored procedure and returns its rows as
 * label lots; everything else comes from LabelPrintAction.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    public class ProductionLabelPrintAction : LabelPrintAction
    {
        public override System.Collections.Generic.List<BusinessObjects.LABEL_PRINT_LOT> GetLots(System.Collections.Generic.IEnumerable<DataRowItem> items)
        {
            // Unlike the lot, buffer and SYTETOR actions, this parameter is typed Xml rather than
            // NText.
            return CustomDataService.ExecStoredProc("USP_PRODUCTION_GET_LOTS",
                                                    CustomDataService.CreateNullableSqlParameter("@XMLDATA",
                                                                                                 SqlDbType.Xml,
                                                                                                 ObjectXmlSerializer.ToXml(
                                                                                                     items,
                                                                                                     "PRODUCTION").
                                                                                                     InnerXml))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.LABEL_PRINT_LOT>>().Collection;
        }    
    }
}
