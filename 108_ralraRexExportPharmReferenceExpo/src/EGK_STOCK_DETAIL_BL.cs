/*
 * Reads EGK_STOCK_DETAIL records through a generic SqlLoader bound to the MV_EGK_STOCK_DETAIL
 * source. The constructor creates a DataService_BL and gives it to the loader, and every public
 * method only forwards to that loader: a full list, a filtered list, or one item by id.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Xsl;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    public class EGK_STOCK_DETAIL_BL : ServerComponent
    {
        DataService_BL dataService;
        SqlLoader<EGK_STOCK_DETAIL> loader;
        public EGK_STOCK_DETAIL_BL()
            : base()
        {
            this.dataService = new DataService_BL();
            // The loader needs the data service at construction, so the service field is set
            // first.
            this.loader = new SqlLoader<EGK_STOCK_DETAIL>("MV_EGK_STOCK_DETAIL", this.dataService);

        }
        public List<EGK_STOCK_DETAIL> List()
        {
            List<EGK_STOCK_DETAIL> list = this.loader.GetList();
            return list;
        }
        /// <summary>
        /// szWhere is passed to the loader unchanged as the filter condition.
        /// </summary>
        public List<EGK_STOCK_DETAIL> List(string szWhere)
        {
            List<EGK_STOCK_DETAIL> list = this.loader.GetList(szWhere);
            return list;
        }
        /// <summary>
        /// Returns whatever LoadById gives for the id, including its handling of a missing item.
        /// </summary>
        public EGK_STOCK_DETAIL Load(Int64 itemId)
        {
            return this.loader.LoadById(itemId);
            
        }
    }
    
}
