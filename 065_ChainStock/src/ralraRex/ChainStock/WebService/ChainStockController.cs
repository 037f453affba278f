/*
 * Provides an authorized Web API POST action that passes stock search arguments to the business
 * layer and returns the matching items. Any exception is logged before it is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace ralraRex.ChainStock.WebService
{
    [Authorize]
    public class ChainStockController : ApiController
    {
        private ChainStockBl _chainStockBl;

        [HttpPost]
        public List<ChainStockItem> GetStockInfo(SearchStockArgs args)
        {
            try
            {
                // A missing request body is logged and rethrown like any other error.
                if (args == null)
                {
                    throw new ArgumentNullException("GetStockInfo: Не заданы параметры поиска");
                }
                return _chainStockBl.FindLotsChainStock(args);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Each controller instance builds its own business-layer object from the configured
        /// connection string.
        /// </summary>
        public ChainStockController()
        {
            _chainStockBl = new ChainStockBl(AppConfig.ConnectionString);
        }
    }
}
