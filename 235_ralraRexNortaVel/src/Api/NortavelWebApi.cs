/*
 * Wraps the remote service's methods. Each public method builds a request from its arguments plus
 * the token, region code and pharmacy id held by the NortavelSettings given at construction. It
 * passes that request with a method name to the base CallAPIMethod and returns a field of the
 * typed response. The CheckAnswer override turns an unsuccessful response into
 * NortavelWebApiException, carrying the service status when one is available. Phone numbers have
 * spaces, parentheses and dashes removed before sending.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;
using ralraRex.MetaData.Cache;

namespace ralraRex.NortaVel.Api
{
    /// <summary>
    /// Status holds the service's status code so callers can branch on it, as GetSearchResultAll
    /// does with "E_17".
    /// </summary>
    public class NortavelWebApiException : Exception
    {
        public string Status { get; set; }
        public NortavelWebApiException(string s, string status) : base(s)
        {
            Status = status;
        }

    }

    public class NortavelWebApi : BaseWebApi
    {
        /// <summary>
        /// The same object passed to the base constructor, kept with its own type to reach PharmId
        /// and RegionCode.
        /// </summary>
        private NortavelSettings _nortavelSettings;

        public NortavelWebApi(NortavelSettings _settings) : base(_settings) { _nortavelSettings = _settings; }

        /// <summary>
        /// Проверяет корректность ответа от внешней службы
        /// </summary>
        /// <param name="result">Ответ от внешней службы</param>
        protected override void CheckAnswer(BaseResponse result)
        {
            // A failed response becomes NortavelWebApiException; Status is null when the response
            // is not a BaseNortavelResponse.
            if (!result.IsSuccess)
            {
                var nortavelResponse = result as BaseNortavelResponse;
                throw new NortavelWebApiException(result.Message, nortavelResponse != null ? nortavelResponse.Status : null);
            }
        }

        public BaseResponse UpdateOrderState(RequestUpdateOrderState request)
        {
          // Sends a request built by the caller unchanged and returns the response as
          // BaseResponse.
          return CallAPIMethod<BaseResponse, RequestUpdateOrderState>("updateOrderState", request);
        }

        public void UpdateOrderState(long orderId, int orderState, string tokenBuyer)
        {
            var request = new RequestUpdateOrderState
            {
                OrderId = orderId,
                OrderState = orderState,
                PharmId = _nortavelSettings.PharmId,
                Token = _nortavelSettings.Token,
                TokenBuyer = tokenBuyer
            };
            
            // The response is discarded, so failures surface only as exceptions. The
            // BaseNortavelResponse type lets a failure carry its Status.
            CallAPIMethod<BaseNortavelResponse, RequestUpdateOrderState>("updateOrderState", request);
        }

        public long SetConfirmOrder(string tokenBuyer, List<RequestSetConfirmOrder.Item> items)
        {
            var request = new RequestSetConfirmOrder
            {
                PharmId = _nortavelSettings.PharmId,
                Token = _nortavelSettings.Token,
                TokenBuyer = tokenBuyer,
                Items = items
            };

            var response = CallAPIMethod<ResponseSetConfirmOrder, RequestSetConfirmOrder>("setConfirmOrder", request);

            // Returns the order id the service assigned to the confirmed order.
            return response.Data.OrderId;
        }



        public string CheckLogin(string phone)
        {
            var request = new RequestCheckLogin
            {
                Token = _nortavelSettings.Token,
                Login = phone.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "")
            };

            var response = CallAPIMethod<ResponseCheckLogin, RequestCheckLogin>("checkLogin", request);

            // A missing buyer token is returned as an empty string, not null.
            return response.Data.TokenBuyer ?? "";
        }

        /// <summary>
        /// Список товаров по коду КиУ (С0 - без ограничения).
        /// </summary>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public List<GoodsItem> GetSearchResultAll(string searchText)
        {
            var request = new RequestGetSearchResultAll
            {
                Token = _nortavelSettings.Token,
                RegionCode = _nortavelSettings.RegionCode,
                Word = searchText,
                Pager = new RequestGetSearchResultAll.APager
                {
                    Count = 500,
                    Page = 1
                }
            };

            try
            {
                var response = CallAPIMethod<ResponseGetSearchResultAll, RequestGetSearchResultAll>("getSearchResultAll", request);

                // Items may be null, in which case normalizing is skipped and null is returned.
                if (response.Data.Items != null)
                    foreach (var i in response.Data.Items)
                        i.NormalizeStrings();

                return response.Data.Items;
            }
            catch (NortavelWebApiException e)
            {
                // Status "E_17" is treated as no result and leads to the null return. Any other
                // status is rethrown, and other exception types pass through uncaught.
                if (e.Status != "E_17")
                    throw;
            }

            return null;
        }

        public string Registration(string email, string phone, string sms_code, string name, string surname,
                                        bool subscribe, bool confirmAgreement)
        {
            var request = new RequestRegistration
            {
                ConfirmRules = confirmAgreement,
                Email = email,
                Name = name,
                Surname = surname,
                Phone = phone.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", ""),
                SmsCode = sms_code,
                Subscribe = subscribe,
                Token = _nortavelSettings.Token
            };


            var response = CallAPIMethod<ResponseRegistration, RequestRegistration>("registration", request);

            return response.Data.TokenBuyer ?? "";
        }

        public List<ResponseGetBasketItems.Item> GetBasketItems(List<string> list)
        {
            var request = new RequestGetBasketItems
            {
                Token = _nortavelSettings.Token,
                RegionCode = _nortavelSettings.RegionCode,
                Items = list
            };
            
            var response = CallAPIMethod<ResponseGetBasketItems, RequestGetBasketItems>("getBasketItems", request);

            // Returns the item list from the response data.
            return response.Data.Items;
        }

        public List<ResponseGetPrices.Item> GetPrices()
        {
            var request = new RequestGetPrices
            {
                Token = _nortavelSettings.Token,
                RegionCode = _nortavelSettings.RegionCode
            };

            // Requests prices for the configured region only.
            var response = CallAPIMethod<ResponseGetPrices, RequestGetPrices>("getPrices", request);

            return response.Data.Items;
        }

        public List<ResponseGetBasketItems2.Item> GetBasketItems2(string tokenBuyer, List<RequestGetBasketItems2.Item> items)
        {
            var request = new RequestGetBasketItems2
            {
                Token = _nortavelSettings.Token,
                RegionCode = _nortavelSettings.RegionCode,
                TokenBuyer = tokenBuyer,
                Items = items
            };

            // Unlike GetBasketItems, this request carries the buyer token and structured items
            // rather than plain strings.
            var response = CallAPIMethod<ResponseGetBasketItems2, RequestGetBasketItems2>("getBasketItems2", request);

            return response.Data.Items;
        }
        public long SetConfirmOrder2(string tokenBuyer, List<RequestSetConfirmOrder2.Item> items)
        {
            var request = new RequestSetConfirmOrder2
            {
                RegionCode = _nortavelSettings.RegionCode,
                Token = _nortavelSettings.Token,
                TokenBuyer = tokenBuyer,
                PharmId = _nortavelSettings.PharmId,
                Items = items
            };

            // Unlike SetConfirmOrder, this request also carries the region code.
            var response = CallAPIMethod<ResponseSetConfirmOrder2, RequestSetConfirmOrder2>("setConfirmOrder2", request);

            return response.Data.OrderId;
        }


        public long ParseTaltaliaOrder(string order)
        {
            // Example: "12345-2/1" splits into "12345", "2" and "1", and 12345 is returned.
            // long.Parse throws FormatException when the first part is not a number, such as the
            // empty part of "-5".
            var parts = order.Split(new char[] { '-', '/' });
            if (parts.Length > 0)
                return long.Parse(parts[0]);

            return long.Parse(order);
        }

        private void LogException(Exception e)
        {
            // Writes the full exception text, stack trace included, at error level after a fixed
            // prefix.
            Logger.Error("Ошибка отправки запроса в Здравсити:" + Environment.NewLine + e.ToString());
        }

    }
}
