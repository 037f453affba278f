/*
 * Web API controller that exposes each export data set as a POST action. Each action rejects a
 * null request body, then forwards the request's date range, plus the contractor ids for some
 * reports, to ExportServiceBl. It returns the resulting list, which Web API serializes.
 * [Authorize] requires an authenticated caller for every action, and ExportService.OnStart maps
 * one route per action.
 */
using ralraRex.Export.BusinessLogic;
using ralraRex.Export.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace ralraRex.Export.Service
{
    [Authorize]
    public class EPharmaController : ApiController
    {
        /// <summary>
        /// Web API creates a controller per request by default, so each request gets its own
        /// business-logic instance.
        /// </summary>
        ExportServiceBl _exportServiceBl = new ExportServiceBl();

        [HttpPost]
        public List<DATA_REFUND_CHEQUE> GetRefundChequeList(ExportRequest request)
        {
            // A missing or unbindable body arrives as null, and the ArgumentNullException then
            // surfaces to the caller as a server error response.
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            // The date range is passed on as given, with no check here that DateFrom precedes
            // DateTo.
            return _exportServiceBl.GetRefunChequeList(request.DateFrom, request.DateTo, request.ContractorIds);
        }

        [HttpPost]
        public List<DATA_KM6> GetKM6(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            return _exportServiceBl.GetKM6(request.DateFrom, request.DateTo, request.ContractorIds);
        }

        [HttpPost]
        public List<DATA_CASH> GetCash(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            return _exportServiceBl.GetCash(request.DateFrom, request.DateTo, request.ContractorIds);
        }

        [HttpPost]
        public List<DATA_IN_OUT> GetInOut(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            // Unlike the refund cheque, KM6 and cash exports, this export ignores
            // request.ContractorIds.
            return _exportServiceBl.GetInOut(request.DateFrom, request.DateTo);
        }
        
        [HttpPost]
        public List<DATA_STOCK> GetStock()
        {
            // Takes no request at all, so no date range or contractor filter reaches the business
            // layer.
            return _exportServiceBl.GetStock();
        }
        
        [HttpPost]
        public List<DATA_MARGIN> GetMargin(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            // Margin, retail proceeds, cashier report and wholesale proceeds all pass only the
            // date range.
            return _exportServiceBl.GetMargin(request.DateFrom, request.DateTo);
        }

        [HttpPost]
        public List<DATA_RETAIL_PROCEEDS> GetRetailProceeds(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            return _exportServiceBl.GetRetailProceeds(request.DateFrom, request.DateTo);
        }
        [HttpPost]
        public List<DATA_CASHIER> GetCashierReport(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            return _exportServiceBl.GetCashierReport(request.DateFrom, request.DateTo);
        }

        [HttpPost]
        public List<DATA_WHOLESALE_PROCEEDS> GetWholesaleProceeds(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            return _exportServiceBl.GetWholesaleProceeds(request.DateFrom, request.DateTo);
        }
        [HttpPost]
        public List<DATA_TRADE_REPORT> GetTradeReport(ExportRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            
            // Like the first three exports, the trade report also passes the contractor ids.
            return _exportServiceBl.GetTradeReport(request.DateFrom, request.DateTo, request.ContractorIds);
        }
    }
}
