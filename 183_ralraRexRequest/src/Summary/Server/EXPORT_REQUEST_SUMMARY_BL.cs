/*
 * Runs the USP_REQUEST_SUMMARY_EXPORT procedure for one item and turns its result sets into export
 * request objects. The first table supplies the file name. The second table is loaded twice, once
 * as request headers and once as items. An optional third table supplies goods codes. Codes are
 * attached to items by ID_GOODS, and items are attached to requests by ID_REQUEST.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using DataRowItem = ralraRex.MetaData.Client.DataRowItem;
using System.Data;
using ralraRex.Request.Summary.BusinessObjects;
using ralraRex.CommonEx.Base.BlUtils;

namespace ralraRex.Request.Summary.Server
{
    public class EXPORT_REQUEST_SUMMARY_BL
    {
        private DataService_BL bl;
        public EXPORT_REQUEST_SUMMARY_BL()
        {
            bl = new DataService_BL();
        }

        public bool Export(DataRowItem item, bool unloadAllSupplierCodes, out string fileName, out List<EXPORT_REQUEST_SUMMARY> requests)
        {
            fileName = string.Empty;
            requests = new List<EXPORT_REQUEST_SUMMARY>();
            DataSet ds = bl.Execute(string.Format("USP_REQUEST_SUMMARY_EXPORT {0}, {1}",
                BlUtils.GuidToString(item.Guid), unloadAllSupplierCodes ? 1 : 0));

            // Returns false with an empty fileName unless the first table holds a non-null string
            // column value in its first cell.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Columns.Count == 0 ||
                ds.Tables[0].Columns[0].DataType != typeof(string) || ds.Tables[0].Rows[0].IsNull(0))
                return false;
            fileName = (string)ds.Tables[0].Rows[0][0];

            // If there is a name but no second table, fileName stays set while the method returns
            // false and requests stays empty.
            if (ds.Tables.Count == 1)
                return false;


            SqlLoader<EXPORT_REQUEST_SUMMARY> _slRequests = new SqlLoader<EXPORT_REQUEST_SUMMARY>();
            SqlLoader<EXPORT_REQUEST_SUMMARY_ITEM> _slItems = new SqlLoader<EXPORT_REQUEST_SUMMARY_ITEM>();
            SqlLoader<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE> _slGoodsCodes = new SqlLoader<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE>();
            var req = _slRequests.GetList(ds.Tables[1]);
            var items = _slItems.GetList(ds.Tables[1]);
            var cods = new List<EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE>();
            if (ds.Tables.Count > 2)
                cods = _slGoodsCodes.GetList(ds.Tables[2]);
            foreach (var i in items)
                i.Codes.AddRange(cods.FindAll(c => c.ID_GOODS == i.ID_GOODS));

            // Only the first request row for each ID_REQUEST is kept, so duplicate rows do not
            // attach the same items twice.
            foreach (var r in req)
                if (!requests.Exists(i=>i.ID_REQUEST == r.ID_REQUEST))
                {
                    r.Items.AddRange(items.FindAll(i => i.ID_REQUEST == r.ID_REQUEST));
                    requests.Add(r);
                }

            return requests.Count > 0;
        }
    }
}
