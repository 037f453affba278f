/*
 * Supplies movement-document specifics to DocumentPrintAction: the stored procedure name, the XML
 * node name, how result rows become lots, how an item is matched to a lot and one extra field
 * copied onto each item. Lots are loaded as movement lots and upcast, so the casts in FindItem and
 * FillItem expect that type.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;

using DevExpress.XtraReports.UI;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    public class MovementLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_MOVEMENT"; }
        }

        protected override string DocumentNodeName
        {
            get { return "MOVEMENT"; }
        }

        protected override List<BusinessObjects.LABEL_PRINT_LOT> GetLabelPrintLot(DataTable table)
        {
            SqlLoader<BusinessObjects.LABEL_PRINT_LOT_MOVEMENT> loader = new SqlLoader<BusinessObjects.LABEL_PRINT_LOT_MOVEMENT>();
            return loader.GetList(table).ConvertAll(lp => (BusinessObjects.LABEL_PRINT_LOT)lp);
        }

        protected override BusinessObjects.LABEL_PRINT_LOT FindItem(BusinessObjects.LABEL_PRINT_ITEM item)
        {
            // Takes the first lot with the same ID_LOT_GLOBAL whose Processed flag is still false,
            // or null when none matches.
            return lots.Find(lp => ((BusinessObjects.LABEL_PRINT_LOT_MOVEMENT)lp).ID_LOT_GLOBAL == item.ID_LOT_GLOBAL && !((BusinessObjects.LABEL_PRINT_LOT_MOVEMENT)lp).Processed);
        }

        protected override void FillItem(BusinessObjects.LABEL_PRINT_ITEM item, BusinessObjects.LABEL_PRINT_LOT lot)
        {
            base.FillItem(item, lot);
            if (item != null)
            {
                // Copied only after the base fill and only for a non-null item.
                item.STORE_TO_NAME = ((BusinessObjects.LABEL_PRINT_LOT_MOVEMENT)lot).STORE_TO_NAME;
            }
        }
    }
}
