/*
 * Sends charge and refund requests for internet orders to a remote payment API and wraps each
 * successful reply as a card authorization. Charge and Refund make the same calls in the same
 * order. SetUrl resolves the endpoint into the shared settings, protocols are switched on,
 * GetRequestOrder builds the request from the cheque lines, and SendRequest posts it. SendRequest
 * throws AquiringOperationCanceledException on a non-zero error code or any exception. The
 * settings live as long as the instance and are read by every request. Reports delegate with the
 * pinpad type and either the register id or a session id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using ralraRex.CommonEx;
using ralraRex.OnlineTerminal;
using ralraRex.OnlineTerminal.Common;
using ralraRex.OnlineTerminal.MiveNix;
using ralraRex.InternetOrder.BusinessLogic;
using ApiAddress = ralraRex.InternetOrder.BusinessLogic.ApiAddress;

namespace ralraRex.ARMPinpadInternetOrder
{
    public class PinpadGardeliaInternetOrder : IPinpad
    {
        private MiveNixApi api;
        /// <summary>
        /// Shared by SetUrl, which fills in the endpoint addresses, and by SendRequest, which
        /// builds a new API client from these settings on each call.
        /// </summary>
        private MiveNixSettings settings = new MiveNixSettings();
        /// <summary>
        /// Identifies the register whose report FullReport returns.
        /// </summary>
        private long idCashRegister;

        /// <summary>
        /// Copies the timeout, token and certificate-check flag from the acquiring options when
        /// they are configured. Otherwise the settings keep their defaults. The URLs are not set
        /// here; SetUrl fills them in later.
        /// </summary>
        public PinpadGardeliaInternetOrder(long idCashRegister)
        {
            if (AppConfigurator.SysOptionSettingInternetAquiring != null)
            {
                settings.TimeOutInSeconds = AppConfigurator.SysOptionSettingInternetAquiring.Timeout;
                settings.Token = AppConfigurator.SysOptionSettingInternetAquiring.Token;
                settings.NotCheckSertificatesServer = AppConfigurator.SysOptionSettingInternetAquiring.NotCheckSertificatesServer;
            }

            this.idCashRegister = idCashRegister;
        }

        /// <summary>
        /// Report for one cash session, used by CloseDay.
        /// </summary>
        private string GetReport(Guid idCashSessionGlobal)
        {
            return this.GetReport(PinpadType.GardeliaInternetOrder, idCashSessionGlobal);
        }
        /// <summary>
        /// Report for the register given to the constructor, used by FullReport.
        /// </summary>
        private string GetReport()
        {
            return this.GetReport(PinpadType.GardeliaInternetOrder, idCashRegister);
        }

        public string FullReport()
        {
            return GetReport();
        }

        public string CloseDay()
        {
            throw new NotImplementedException();
        }

        public string ShortReport()
        {
            throw new NotImplementedException();
        }

        public IList<string> Service()
        {
            throw new NotImplementedException();
        }

        public string Abort(Guid chequeId, uint amount = 0, ACQUIRING_PARAMS pars = null)
        {
            throw new NotImplementedException();
        }

        public ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Maps a VAT rate in percent to the tax code sent in the request. For example, a rate of
        /// 20 gives 6. Any rate other than 0, 10 or 20 throws.
        /// </summary>
        private int getVatCode(int vatSal)
        {
            switch (vatSal)
            {
                case 0: return 0;
                case 10: return 2;
                case 20: return 6;
                default: throw new NotImplementedException(PinpadSysMessageUtils.GetMessageInvalidVatSal());
            }
        }

        /// <summary>
        /// Builds the request body. For Charge and Refund it is a CaptureData with the order id,
        /// the cheque sum and one item list built from the cheque lines. For any other operation it
        /// is a plain OrderData that carries only the order id.
        /// </summary>
        private Order GetRequestOrder(CHEQUE cheque, OperationCodes operation)
        {
            Order order = new Order();


            string idMerchant = DataSyncBL.Instance.ContractorSelf.NAME;
            string idMerchantSigned = OrderData.GardeliaLegalPersShort;

            // The merchant's short legal name is passed as the signed id and the contractor name
            // as the plain id, in both branches.
            if (operation == OperationCodes.Charge || operation == OperationCodes.Refund)
            {
                CaptureData data = new CaptureData(idMerchantSigned, idMerchant);
                data.id_internet_order_global = cheque.ID_DOCUMENT_BASE_GLOBAL.ToString();

                // For a refund, the cheque's base document is the sale cheque, not the order. That
                // sale cheque is loaded from the local server and its own base document becomes
                // the order id.
                if (operation == OperationCodes.Refund)
                {
                    Guid baseChequeGlobal = cheque.ID_DOCUMENT_BASE_GLOBAL;
                    CHEQUE_BL baseChequeBL = new CHEQUE_BL();
                    CHEQUE baseCheque = baseChequeBL.Load(baseChequeGlobal, ServerType.Local);

                    data.id_internet_order_global = baseCheque.ID_DOCUMENT_BASE_GLOBAL.ToString();
                }

                data.summ = cheque.SUMM;

                // Agent data for the merchant itself, copied into the attributes of off-balance
                // goods below.
                var self = DataSyncBL.Instance.ContractorSelf;
                ItemAttributes selfData = new ItemAttributes();
                selfData.agent_info_MTOperator_address = self.ADDRESS;
                selfData.agent_info_MTOperator_inn = self.INN;
                selfData.agent_info_MTOperator_name = self.FULL_NAME;
                selfData.agent_info_MTOperator_phones = self.PHONE;
                selfData.agent_info_paying_operation = "Оплата";
                selfData.agent_info_type = "3";

                // Each cheque line becomes one item, or one item per marking code for marked
                // goods. Unit price is the line sum divided by the quantity. For example, a sum of
                // 300 and a quantity of 3 give a price of 100.
                data.items = cheque.CHEQUE_ITEMS.SelectMany(s =>
                {
                    decimal price = s.SUMM / s.QUANTITY;
                    // A line with no goods id but with an internal barcode is sent as a service,
                    // measured in units.
                    if (s.ID_GOODS == 0 && !String.IsNullOrWhiteSpace(s.INTERNAL_BARCODE))
                    {
                        var svc = new ItemService()
                        {
                            INTERNAL_BARCODE = s.ID_GOODS == 0 ? s.INTERNAL_BARCODE : null,
                            price = price,
                            quantity = new Quantity
                            {
                                measure = "ед.",
                                value = s.QUANTITY
                            }
                        };
                        // Tax is computed per unit, from the undivided price. For example, a price
                        // of 100 at 20 percent gives a taxSum of 20.00.
                        svc.tax = new Tax { taxType = getVatCode(s.VAT_SAL), taxSum = Math.Round(price * s.VAT_SAL / 100.0m, 2) };
                        return new Item[] { svc };
                    }
                    else
                    {
                        // Unmarked goods go out as a single item. When KIZ_DENOMINATOR exceeds 1,
                        // the quantity is divided by it and the price multiplied by it. For
                        // example, a quantity of 3 at price 100 with a denominator of 10 gives a
                        // quantity of 0.3 at price 1000.
                        if (!s.IS_KIZ)
                        {
                            var good = new ItemGoods()
                            {
                                apcode = s.CODE,
                                quantity = new Quantity
                                {
                                    value = s.KIZ_DENOMINATOR > 1 ? s.QUANTITY / s.KIZ_DENOMINATOR : s.QUANTITY,
                                    measure = "уп."
                                },
                                price = (s.KIZ_DENOMINATOR > 1 ? price * s.KIZ_DENOMINATOR : price),
                            };
                            good.tax = new Tax { taxType = getVatCode(s.VAT_SAL), taxSum = Math.Round(price * s.VAT_SAL / 100.0m, 2) };
                            // For off-balance lines the supplier fields are set on a clone, so
                            // selfData itself stays unchanged for the next lines.
                            if (s.OFF_BALANCE)
                            {
                                good.itemAttributes = (ItemAttributes)selfData.Clone();
                                good.itemAttributes.supplier_info_name = s.SUPPLIER_FULL_NAME;
                                good.itemAttributes.supplier_info_inn = s.SUPPLIER_INN;
                                good.itemAttributes.supplier_info_phones = s.SUPPLIER_PHONE;
                            }
                            return new ItemGoods[] { good };
                        }
                        else
                        {
                            // Marked goods get one item per marking code, with the line quantity
                            // split evenly. For example, a quantity of 2 with 2 codes gives 1 per
                            // item. If the code list is empty, the loop never runs and the line
                            // adds no items.
                            var goods = new List<ItemGoods>();
                            int collizionCount = s.Kiz.Count;
                            foreach (var k in s.Kiz)
                            {
                                var good = new ItemGoods()
                                {
                                    apcode = s.CODE,
                                    quantity = new Quantity
                                    {
                                        value = s.KIZ_DENOMINATOR > 1 ? s.QUANTITY / collizionCount / s.KIZ_DENOMINATOR : s.QUANTITY / collizionCount,
                                        measure = "уп."
                                    },
                                    price = (s.KIZ_DENOMINATOR > 1 ? price * s.KIZ_DENOMINATOR : price),
                                };
                                if (s.OFF_BALANCE)
                                {
                                    good.itemAttributes = (ItemAttributes)selfData.Clone();
                                    good.itemAttributes.supplier_info_name = s.SUPPLIER_FULL_NAME;
                                    good.itemAttributes.supplier_info_inn = s.SUPPLIER_INN;
                                    good.itemAttributes.supplier_info_phones = s.SUPPLIER_PHONE;
                                }
                                else
                                {
                                    // Lines on the merchant's own balance still need an attributes
                                    // object to carry the nomenclature.
                                    good.itemAttributes = new ItemAttributes();
                                }
                                // The nomenclature is the code's GTIN_SGTIN with "0x" put in
                                // front.
                                good.itemAttributes.nomenclature = "0x" + k.GTIN_SGTIN;
                                good.tax = new Tax { taxType = getVatCode(s.VAT_SAL), taxSum = Math.Round(price * s.VAT_SAL / 100.0m, 2) };
                                goods.Add(good);
                            }
                            return goods.ToArray();
                        }
                    }
                }).ToList();
                order.data = data;
            }
            else
            {
                OrderData data = new OrderData(idMerchantSigned, idMerchant);
                data.id_internet_order_global = cheque.ID_DOCUMENT_BASE_GLOBAL.ToString();
                order.data = data;
            }

            return order;
        }

        /// <summary>
        /// Posts a capture for the internet order that is the cheque's base document. SendRequest
        /// throws on failure, so a transaction is returned only for an accepted request.
        /// </summary>
        public ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
        {
            Guid idInernetOrderGlobal = cheque.ID_DOCUMENT_BASE_GLOBAL;

            SetUrl(cheque.ID_DOCUMENT_BASE_GLOBAL, OperationCodes.Charge);
            SecurityProtocolSwitcher.SwitchOnProtocols();

            Order order = GetRequestOrder(cheque, OperationCodes.Charge);
            string message = string.Empty;
            Response respone = SendRequest<CaptureOrderRequest>(idInernetOrderGlobal, order, OperationCodes.Charge, ref message);

            // decimal.ToUInt32 drops the fraction, so 150.75 becomes 150. It throws
            // OverflowException for values below zero or above uint.MaxValue.
            uint sum = decimal.ToUInt32(amount);

            string details = String.Format("{0}{1}{2}",
                SerializationHelper.JsonSerialize<Order>(order),
                Environment.NewLine,
                SerializationHelper.JsonSerialize<Response>(respone));

            // The transaction is keyed to the sale cheque. It is marked as printed online only
            // when the response's online_cheque equals 1.
            GardeliaInternetOrderAuthorizeTransaction cardAuthorizeTransaction = new GardeliaInternetOrderAuthorizeTransaction(
                cheque.ID_CHEQUE_GLOBAL,
                false,
                message,
                sum,
                details,
                this,
                respone.online_cheque == 1 ? true : false);

            return cardAuthorizeTransaction;
        }

        /// <summary>
        /// The endpoint and order id in the log come from baseCheque. The items and the order id in
        /// the request come from refundCheque, whose base document is reloaded locally in
        /// GetRequestOrder. The transaction is keyed to the base cheque, not the refund cheque.
        /// </summary>
        ICardAuthorizeTransaction IPinpad.Refund(decimal amount, CHEQUE refundCheque, CHEQUE baseCheque, ACQUIRING_PARAMS pars)
        {
            Guid idInernetOrderGlobal = baseCheque.ID_DOCUMENT_BASE_GLOBAL;

            SetUrl(baseCheque.ID_DOCUMENT_BASE_GLOBAL, OperationCodes.Refund);
            SecurityProtocolSwitcher.SwitchOnProtocols();

            Order order = GetRequestOrder(refundCheque, OperationCodes.Refund);
            string message = string.Empty;
            Response respone = SendRequest<RefundOrderRequest>(idInernetOrderGlobal, order, OperationCodes.Refund, ref message);

            uint sum = decimal.ToUInt32(amount);

            string details = String.Format("{0}{1}{2}",
                SerializationHelper.JsonSerialize<Order>(order),
                Environment.NewLine,
                SerializationHelper.JsonSerialize<Response>(respone));

            GardeliaInternetOrderAuthorizeTransaction cardAuthorizeTransaction = new GardeliaInternetOrderAuthorizeTransaction(
                baseCheque.ID_CHEQUE_GLOBAL,
                false,
                message,
                sum,
                details,
                this,
                respone.online_cheque == 1 ? true : false);

            return cardAuthorizeTransaction;
        }

        public string CloseDay(Guid idCashSessionGlobal)
        {
            // нет операций сверки
            return GetReport(idCashSessionGlobal);
        }

        /// <summary>
        /// Reads the stored URL for the operation. Only when it is blank does it ask the order's
        /// API address. A found address overwrites all three URLs at once, so later operations on
        /// this instance reuse them. When no address is found, the settings stay as they were.
        /// </summary>
        private void SetUrl(Guid idInternetOrderGlobal, OperationCodes operation)
        {
            string url = null;
            switch (operation)
            {
                case OperationCodes.Charge: url = settings.UrlCapture; break;
                case OperationCodes.Cancel: url = settings.UrlCancel; break;
                case OperationCodes.Refund: url = settings.UrlRefund; break;
            }

            if (String.IsNullOrWhiteSpace(url))
            {
                var bl = new INTERNET_ORDER_BL();
                ApiAddress addr = bl.GetApiAddress(idInternetOrderGlobal);
                if (addr != null)
                {
                    settings.UrlCapture = addr.Payment;
                    settings.UrlCancel = addr.Cancel;
                    settings.UrlRefund = addr.Refund;
                }
            }
        }

        /// <summary>
        /// T selects the request type that the API client serializes. The operation picks a label
        /// and an address, which are used only in log messages.
        /// </summary>
        private Response SendRequest<T>(Guid idInternetOrderGlobal, Order requestOrder, OperationCodes operation, ref string message) where T : ISetRequest
        {
            string operationName = String.Empty;
            string operationAddress = String.Empty;
            switch (operation)
            {
                case OperationCodes.Cancel: operationName = "Операция отмены"; operationAddress = settings.UrlCancel; break;
                case OperationCodes.Charge: operationName = "Операция оплаты"; operationAddress = settings.UrlCapture; break;
                case OperationCodes.Refund: operationName = "Операция возврата"; operationAddress = settings.UrlRefund; break;
            }

            try
            {
                MiveNixApi api = new MiveNixApi(settings);

                Response responseHandler = api.SendRequestAndGetResponse<T>(requestOrder);
                // Any error code other than the string "0" counts as a failure. The code and
                // message are written into the caller's message through ref.
                if (String.Compare(responseHandler.error_code, "0") != 0)
                {
                    message = string.Format("Код ошибки {0} : {1}",
                         responseHandler.error_code,
                        (String.IsNullOrWhiteSpace(responseHandler.error_message) ? String.Empty : responseHandler.error_message));

                    ARMLogger.Error(string.Format("{0}. Ошибка при проведении операции для интернет-заказа {1} по адресу {2} : {3}",
                        operationName,
                        idInternetOrderGlobal,
                        operationAddress,
                        message));

                    // This throw is itself caught by the handler below. There it is not a
                    // WebException, so message is replaced by its text, it is logged again, and a
                    // new exception with the same "not confirmed" text is thrown.
                    throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageOperationNotConfirmed(operationName));
                }

                ARMLogger.Info(String.Format("Выполнено успешно. Запрос: {0}, Ответ: {1}", requestOrder.GetJson(), responseHandler.GetJson()));

                return responseHandler;
            }
            catch (Exception ex)
            {
                // The API client can attach extra response detail under the key
                // "GetResponseError". When that entry is present, it is logged before the rest of
                // the handling.
                if (ex.Data != null && ex.Data.Contains("GetResponseError"))
                {
                    ARMLogger.Error(ex.Data["GetResponseError"].ToString());
                }
                // A timeout is reported with its own message instead of the generic one.
                if (ex is WebException && ((WebException)ex).Status == WebExceptionStatus.Timeout)
                {
                    ARMLogger.Error(string.Format("{0}. Ошибка превышения таймаута при проведении операции для интернет-заказа {1} по адресу {2} : {3}",
                        operationName,
                        idInternetOrderGlobal,
                        operationAddress,
                        message));

                    throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageTimeoutResponseFromSite());
                }


                message = ex.Message;

                ARMLogger.ErrorException(string.Format("{0}. Ошибка при проведении операции для интернет-заказа {1} по адресу {2}",
                    operationName,
                    idInternetOrderGlobal,
                    operationAddress), ex);

                throw new AquiringOperationCanceledException(PinpadSysMessageUtils.GetMessageOperationNotConfirmed(operationName));
            }
        }
    }

    /// <summary>
    /// Chooses the URL in SetUrl, the log label in SendRequest and the request shape in
    /// GetRequestOrder. Cancel gets the plain order-id body there.
    /// </summary>
    internal enum OperationCodes
    {
        Charge = 1,
        Cancel = 2,
        Refund = 3
    }
}
