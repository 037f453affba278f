// Written for the build: the site's cancel request of a prepaid internet order, which the list's
// cancel and delete actions send before they cancel the order here. The request is the one the
// cash register's internet-order pinpad (052) sends for a cancel: CancelOrderRequest of
// ralraRex.OnlineTerminal.MiveNix to the order source's cancel address (API_CANCEL), with the
// token, timeout and certificate option of the system option SettingInternetAquiring.
using System;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;
using ralraRex.OnlineTerminal.MiveNix;
using ApiAddress = ralraRex.InternetOrder.BusinessLogic.ApiAddress;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Отмена оплаченного онлайн интернет-заказа на сайте.
    /// </summary>
    public class InternetOrderGardeliaAquiringCancel
    {
        /// <summary>
        /// Отправляет на сайт запрос отмены заказа; true - сайт подтвердил отмену (код ошибки "0").
        /// Без адреса отмены, при отказе или ошибке связи - false (причина пишется в лог).
        /// </summary>
        public bool Cancel(Guid idInternetOrderGlobal)
        {
            ApiAddress address = new INTERNET_ORDER_BL().GetApiAddress(idInternetOrderGlobal);
            if (address == null || string.IsNullOrWhiteSpace(address.Cancel))
            {
                Logger.Error("Не задан адрес отмены на сайте для интернет-заказа {0}", idInternetOrderGlobal);
                return false;
            }

            MiveNixSettings settings = CreateSettings(address,
                CommonEx.SysOption.GetValue<SysOptionSettingInternetAquiring>("SettingInternetAquiring"));
            CONTRACTOR self = new CONTRACTOR_BL().GetSelfContractor1();
            Order order = CreateOrder(idInternetOrderGlobal, self == null ? null : self.NAME);
            try
            {
                Response response = new MiveNixApi(settings).SendRequestAndGetResponse<CancelOrderRequest>(order);
                if (IsConfirmed(response))
                    return true;
                Logger.Error("Сайт не подтвердил отмену интернет-заказа {0}: код ошибки {1} : {2}", idInternetOrderGlobal,
                    response == null ? null : response.error_code, response == null ? null : response.error_message);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error("Ошибка отмены интернет-заказа {0} по адресу {1}: {2}", idInternetOrderGlobal, address.Cancel, ex.Message);
                return false;
            }
        }

        /// <summary>Настройки запроса: адреса сайта заказа и параметры интернет-эквайринга (если заданы).</summary>
        public static MiveNixSettings CreateSettings(ApiAddress address, SysOptionSettingInternetAquiring aquiring)
        {
            MiveNixSettings settings = new MiveNixSettings
            {
                UrlCapture = address.Payment,
                UrlCancel = address.Cancel,
                UrlRefund = address.Refund
            };
            if (aquiring != null)
            {
                settings.TimeOutInSeconds = aquiring.Timeout;
                settings.Token = aquiring.Token;
                settings.NotCheckSertificatesServer = aquiring.NotCheckSertificatesServer;
            }
            return settings;
        }

        /// <summary>Тело запроса отмены: только идентификатор заказа и продавец.</summary>
        public static Order CreateOrder(Guid idInternetOrderGlobal, string storeName)
        {
            OrderData data = new OrderData(OrderData.GardeliaLegalPersShort, storeName);
            data.id_internet_order_global = idInternetOrderGlobal.ToString();
            return new Order { data = data };
        }

        /// <summary>Отмена подтверждена: ответ есть и его код ошибки - строка "0".</summary>
        public static bool IsConfirmed(Response response)
        {
            return response != null && string.Compare(response.error_code, "0") == 0;
        }
    }
}
