/*
 * Web API endpoints that each create a fresh PrinoToApiBl per call. They cover an invoice status
 * lookup, a goods existence check, and a family of GET sync feeds, one per entity type. Every sync
 * feed funnels through the private GetSyncData, which forwards the cash register id and tick
 * count, plus per-entity options, to the business layer. Each call logs any exception and then
 * rethrows it, so errors still reach the Web API pipeline.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using ralraRex.prinoTo.API.DAL;
using ralraRex.prinoTo.API.Models;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.StorePlace;

namespace ralraRex.prinoTo.API.Controllers
{
    /// <summary>
    /// Every action requires an authenticated principal; anonymous requests are rejected before the
    /// action runs.
    /// </summary>
    [Authorize]
    public class PrinoToAPIController : ApiController
    {
        /// <summary>
        /// POST lets the search list travel in the request body; the result comes straight from the
        /// business layer.
        /// </summary>
        [HttpPost]
        public List<InvoiceStatus> GetInvoiceStatus(List<InvoiceSearchInfo> invoiceSearchInfoList)
        {
            try
            {
                var bl = new PrinoToApiBl();
                return bl.GetInvoiceStatus(invoiceSearchInfoList);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        [HttpPost]
        public List<GoodsStatus> CheckGoodsExist(List<Guid> goodsGuidList)
        {
            try
            {
                var bl = new PrinoToApiBl();
                return bl.CheckGoodsExist(goodsGuidList);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }


        /// <summary>
        /// Shared body of the sync endpoints. The defaults leave entity type name, id field name
        /// and id field type null, so only callers with a non-default mapping (lot and store place)
        /// pass them.
        /// </summary>
        private List<TEntity> 
            GetSyncData<TEntity>(
                int idCashRegister = 0, 
                int tickCount = 0, 
                bool prepare = false,
                string entityTypeName = null, 
                string idFieldName = null,
                string idFieldType = null)
        {
            try
            {
                var bl = new PrinoToApiBl();
                return bl.GetSyncData<TEntity>(idCashRegister, tickCount, prepare, entityTypeName, idFieldName, idFieldType);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Sync endpoints read idCashRegister and tickCount from the query string, and each
        /// defaults to zero when absent.
        /// </summary>
        [HttpGet]
        public List<BAR_CODE> GetSyncDataBarCode(
            [FromUri]int idCashRegister = 0, 
            [FromUri]int tickCount = 0
            )
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.BAR_CODE>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<CONTRACTOR> GetSyncDataContractor(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.CONTRACTOR>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<GOODS> GetSyncDataGoods(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.GOODS>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<LOT1> GetSyncDataLot(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            // Returns the API's own LOT1 model, but passes "LOT" as the entity type name and
            // "ID_LOT_GLOBAL" as the id field, with id field type "UNIQUEIDENTIFIER".
            return GetSyncData<ralraRex.prinoTo.API.Models.LOT1>(idCashRegister, tickCount, true, "LOT", "ID_LOT_GLOBAL", "UNIQUEIDENTIFIER");
        }

        [HttpGet]
        public List<PRODUCER> GetSyncDataProducer(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.PRODUCER>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<SCALING_RATIO> GetSyncDataScalingRatio(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.SCALING_RATIO>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<ralraRex.CommonEx.Series.New.BusinessObject.SERIES> GetSyncDataScalingSeries(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.CommonEx.Series.New.BusinessObject.SERIES>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<STORE_PLACE> GetSyncDataStorePlace(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            // Store place also passes its own entity type name, id field and id field type, like
            // the lot feed.
            return GetSyncData<ralraRex.Dictionary.Client.StorePlace.STORE_PLACE>(idCashRegister, tickCount, true,"STORE_PLACE", "ID_STORE_PLACE", "UNIQUEIDENTIFIER");
        }

        [HttpGet]
        public List<STORE> GetSyncDataStore(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.STORE>(idCashRegister, tickCount, true);
        }

        [HttpGet]
        public List<UNIT> GetSyncDataUnit(
            [FromUri]int idCashRegister = 0,
            [FromUri]int tickCount = 0)
        {
            // Unlike every other feed, unit leaves prepare at its default of false.
            return GetSyncData<ralraRex.Dictionary.BusinessObjects.UNIT>(idCashRegister, tickCount);
        }

    }
}
