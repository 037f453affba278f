/*
 * Decorator over another ITaltaliaStoreService. Each interface call is forwarded to the wrapped
 * instance and, except in Print, any exception becomes TaltaliaStoreServiceException with an
 * operation-specific message. Save lets three order exceptions through untouched, so callers can
 * still react to them by type. Helper overloads turn a batch of orders or a price list into the
 * date-setting calls and skip empty input, so stored dates are not moved. GetMaxDateModified is
 * static and does not use the wrapped service.
 */
using System;
using ralraRex.Hosts;
using System.Diagnostics.CodeAnalysis;

namespace ralraRex.DownloadManager.Common
{
    using ralraRex.TorviLor.Server;
    // ralraRex.TorviLor is a namespace too: the order class of 122 is meant here.
    using TorviLor = ralraRex.Hosts.TorviLor;

    /// <summary>
    /// Wraps another ITaltaliaStoreService and rewraps its failures as TaltaliaStoreServiceException
    /// with readable messages.
    /// </summary>
    public class TaltaliaStoreService : ITaltaliaStoreService
    {
        /// <summary>
        /// Not null-checked; a null service fails only on first use.
        /// </summary>
        private readonly ITaltaliaStoreService _service;

        public TaltaliaStoreService(ITaltaliaStoreService service)
        {
            _service = service;
        }

        public TorviLor[] GetChangedOrders()
        {
            try
            {
                return _service.GetChangedOrders();
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при получении измененных заказов", ex);
            }
        }

        public TaltaliaStorePriceList GetPriceList()
        {
            try
            {
                return _service.GetPriceList();
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при получении прайс-листа", ex);
            }
        }

        public TaltaliaStoreServiceSettings GetSettings()
        {
            try
            {
                return _service.GetSettings();
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при получении настроек", ex);
            }
        }

        public void Print(TorviLor order)
        {
            // Has no try, so anything Print throws reaches the caller as is, not as
            // TaltaliaStoreServiceException.
            _service.Print(order);
        }

        public void Save(TorviLor order)
        {
            try
            {
                _service.Save(order);
            }
            catch (TorviLorSaveException)
            {
                throw;
            }
            catch (TorviLorProcessException)
            {
                throw;
            }
            catch (TorviLorAlreadyExistsException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при сохранении новых заказов", ex);
            }
        }

        public void UnReserveExpired()
        {
            try
            {
                _service.UnReserveExpired();
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при снятии с резерва неоплаченных заказов", ex);
            }
        }

        public void SetOrdersDate(DateTime ordersCheckDate)
        {
            try
            {
                _service.SetOrdersDate(ordersCheckDate);
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при установке даты последней проверки заказов", ex);
            }
        }

        public void SetPriceDate(DateTime priceDate, long ts)
        {
            try
            {
                _service.SetPriceDate(priceDate, ts);
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при установке даты последней проверки прайс-листов", ex);
            }
        }

        public void Notify(string message)
        {
            try
            {
                _service.Notify(message);
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при уведомлении", ex);
            }
        }

        public void NotifyCrticalException()
        {
            try
            {
                _service.NotifyCrticalException();
            }
            catch (Exception ex)
            {
                throw new TaltaliaStoreServiceException("Ошибка при уведомлении о критической ошибке", ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static DateTime GetMaxDateModified(TorviLor[] orders)
        {
            // Starts at MinValue, so an empty array returns MinValue. For example, orders modified
            // at t1, t3 and t2 with t1 < t2 < t3 return t3. A null array throws in the foreach,
            // and the analysis warning about unvalidated arguments is suppressed above.
            var maxDateModified = DateTime.MinValue;
            foreach (var order in orders)
            {
                if (maxDateModified < order.Modified)
                {
                    maxDateModified = order.Modified;
                }
            }

            return maxDateModified;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public void SetOrdersDate(TorviLor[] orders)
        {
            // Null or empty input returns without calling the service. The stored check date is
            // left unchanged instead of being set to the MinValue that GetMaxDateModified would
            // give.
            if (orders == null || orders.Length == 0)
            {
                return;
            }

            // Goes through this class's own SetOrdersDate, so a failure is wrapped the same as in
            // a direct call.
            this.SetOrdersDate(GetMaxDateModified(orders));
        }

        public void SetPriceDate(TaltaliaStorePriceList priceList)
        {
            // The cast to object makes the null test a plain reference comparison that no ==
            // operator on the price-list type can change. A list whose Items is null or empty also
            // leaves the price date and Ts untouched.
            if ((object)priceList == null || priceList.Items == null || priceList.Items.Count == 0)
            {
                return;
            }

            this.SetPriceDate(priceList.Date, priceList.Ts);
        }

        public void UnReserveExpired(long id)
        {
            try
            {
                _service.UnReserveExpired(id);
            }
            catch (Exception ex)
            {
                // The order id is put into the message so the failing order can be identified from
                // the exception alone.
                throw new TaltaliaStoreServiceException(string.Format("Ошибка при снятии с резерва неоплаченного заказа с номером {0}", id), ex);
            }
        }
    }
}
