/*
 * Authorized Web API endpoints for loyalty card lookups and point operations. Every action passes
 * the work to LoyaltyDomesticBl, and most of them log the request and the response through
 * Logger.Track with the calling principal. Any exception is logged with Logger.Error and thrown
 * again to the Web API pipeline.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace ralraRex.Loyalty.Domestic.Service
{
    [Authorize]
    public class LdController : ApiController
    {
        /// <summary>
        /// Each controller instance creates its own business-layer object. That object keeps no
        /// state of its own, because every call opens a new connection.
        /// </summary>
        LoyaltyDomesticBl _loyaltyDomesticBl = new LoyaltyDomesticBl();

        [HttpPost]
        public Card GetClientCardInfo(string barcode)
        {
            try
            {
                var card = _loyaltyDomesticBl.GetCard(barcode);
                // An unknown barcode is not returned as null. The client gets a stub card with
                // status NotExists and the barcode it asked for.
                if (card == null)
                {
                    card = new Card { CARD_STATUS = LoyaltyCardStatus.NotExists, BARCODE = barcode };
                }
                return card;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        [HttpPost]
        public IEnumerable<Card> GetClientCardsInfo(ApiCardListRequest request)
        {
            try
            {
                // User is the request principal. Its name is appended to the log line, or "#null"
                // if there is none.
                Logger.Track(request, User);
                return _loyaltyDomesticBl.GetCards(request);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Начисление
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ApiChargeResponce Charge(ApiChargeRequest request)
        {
            try
            {
                Logger.Track(request, User);
                // The request and the response are tracked separately, so a failure inside Charge
                // leaves only the request line plus the error message in the log.
                var responce = _loyaltyDomesticBl.Charge(request);
                Logger.Track(responce, User);
                return responce;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Списание
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ApiDebetResponce Debit(ApiDebetRequest request)
        {
            try
            {
                Logger.Track(request, User);
                // The action is called Debit, but it calls the business method named Debet; both
                // names refer to the same operation.
                var responce = _loyaltyDomesticBl.Debet(request);
                Logger.Track(responce, User);
                return responce;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Возврат (начисления, списания)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ApiRefundResponce Refund(ApiRefundRequest request)
        {
            try
            {
                Logger.Track(request, User);
                var responce = _loyaltyDomesticBl.Refund(request);
                Logger.Track(responce, User);
                return responce;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Отмена транзакции
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        [HttpPost]
        public ApiRollbackResponce Rollback(Guid transactionId)
        {
            try
            {
                // Rollback receives only a transaction id and has no request object, so it logs a
                // plain message before the call instead of a Track line.
                Logger.Message("Попытка откатить транзакцию: " + transactionId);
                var responce = _loyaltyDomesticBl.Rollback(transactionId);
                Logger.Track(responce, User);
                return responce;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }
    }
}
