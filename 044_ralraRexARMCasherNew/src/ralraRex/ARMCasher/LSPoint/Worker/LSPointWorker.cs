/*
 * Single shared client of the LS Point loyalty server. Calculate and PartialReturnPromo each first
 * call Reset, then Process, which sends the request through Send (a JSON POST to LSPointUrl plus
 * the operation name) and, on success, stores the transaction, card number and paid amounts. Those
 * values, together with ChequePrinted set by the caller, stay until the next Reset. Reset then
 * confirms the transaction if the cheque was printed, or cancels it otherwise. The expected order
 * is Calculate or PartialReturnPromo, then printing with ChequePrinted set, then Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty.PCX;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasher.LSPoint.Worker
{
    /// <summary>
    /// Клиент процессинга программы лояльности LS Point (адрес — настройка кассы LSPointUrl): расчёт
    /// чека по карте (списанные баллы, доплата картой), подтверждение операции после печати чека
    /// или её отмена, пересчёт акций при возврате части чека. Хранит итог текущей операции до Reset.
    /// </summary>
    public class LSPointWorker
    {
        /// <summary>
        /// One instance holds the state between calls, so the next operation's Reset can close the
        /// previous transaction.
        /// </summary>
        private static readonly LSPointWorker _instance = new LSPointWorker();

        /// <summary>
        /// Transaction of the last successful Process; null or empty means Reset has nothing to
        /// confirm or cancel.
        /// </summary>
        private string _transactionId;

        public static LSPointWorker Instance
        {
            get { return _instance; }
        }

        /// <summary>Номер карты клиента текущей операции.</summary>
        public string CardNumber { get; private set; }

        /// <summary>Списано баллов по операции (балл — копейка скидки).</summary>
        public decimal PaidBonus { get; private set; }

        /// <summary>Сумма к оплате банковской картой по операции, рублей.</summary>
        public decimal PaidCard { get; private set; }

        /// <summary>Чек текущей операции напечатан: Reset подтвердит операцию, иначе отменит.</summary>
        public bool ChequePrinted { get; set; }

        /// <summary>
        /// Расчёт чека по карте cardNumber (запрос purchase): итог операции запоминается до Reset.
        /// </summary>
        public bool Calculate(CHEQUE cheque, string cardNumber)
        {
            // Closes any previous transaction and zeroes the result, so after a failed request
            // CardNumber is null and PaidBonus and PaidCard are 0.
            Reset();
            return Process("purchase", new LSPointRequest
            {
                ChequeId = cheque.ID_CHEQUE_GLOBAL,
                CardNumber = cardNumber,
                Items = ToItems(cheque)
            });
        }

        /// <summary>
        /// Возврат части чека baseCheque, проведённого в процессинге операцией pcxCheque: процессинг
        /// отменяет операцию и пересчитывает акции на позиции, которые остаются у покупателя
        /// (saleCheque; null — возвращается весь чек). Итог пересчёта — как у Calculate.
        /// </summary>
        public bool PartialReturnPromo(CHEQUE baseCheque, CHEQUE saleCheque, PCX_CHEQUE pcxCheque)
        {
            Reset();
            // CARD_NUMBER is preferred and CLIENT_ID is the fallback when it is empty. A null
            // saleCheque sends an empty item list, so no positions stay with the buyer.
            return Process("refund", new LSPointRequest
            {
                ChequeId = baseCheque.ID_CHEQUE_GLOBAL,
                TransactionId = pcxCheque.TRANSACTION_ID,
                CardNumber = string.IsNullOrEmpty(pcxCheque.CARD_NUMBER) ? pcxCheque.CLIENT_ID : pcxCheque.CARD_NUMBER,
                Items = saleCheque == null ? new List<LSPointItem>() : ToItems(saleCheque)
            });
        }

        /// <summary>
        /// Завершает текущую операцию: напечатанный чек подтверждается в процессинге (confirm),
        /// ненапечатанный отменяется (cancel); итог операции сбрасывается.
        /// </summary>
        public void Reset()
        {
            // The values are captured before clearing, so the state is reset even when the confirm
            // or cancel request throws. ChequePrinted goes back to false for the next operation.
            string transactionId = _transactionId;
            bool printed = ChequePrinted;
            _transactionId = null;
            CardNumber = null;
            PaidBonus = 0;
            PaidCard = 0;
            ChequePrinted = false;
            // No transaction after a failed Process or a repeated Reset, so there is no request to
            // send.
            if (string.IsNullOrEmpty(transactionId))
                return;
            try
            {
                Send(printed ? "confirm" : "cancel", new LSPointRequest { TransactionId = transactionId });
            }
            catch (Exception ex)
            {
                // The failure is only logged; the transaction id is already cleared, so it is not
                // retried.
                ARMLogger.Error(string.Format("LS Point: операция {0} не {1}: {2}", transactionId, printed ? "подтверждена" : "отменена", ex.Message));
            }
        }

        private bool Process(string operation, LSPointRequest request)
        {
            LSPointResponse response;
            try
            {
                // Send throws on an empty LSPointUrl, on network failures and on error HTTP
                // statuses, which GetResponse raises as WebException; all of these end here with a
                // message to the cashier.
                response = Send(operation, request);
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.ToString());
                UtilsArm.ShowMessageErrorOK("Ошибка обмена с сервером LS Point: " + ex.Message);
                return false;
            }

            // A refusal from the server leaves the state as Reset left it.
            if (!response.Success)
            {
                ARMLogger.Error("LS Point: " + response.Message);
                UtilsArm.ShowMessageErrorOK("LS Point: " + response.Message);
                return false;
            }

            _transactionId = response.TransactionId;
            // The server's card number wins; the number sent in the request is used if the
            // response has none.
            CardNumber = response.CardNumber ?? request.CardNumber;
            PaidBonus = response.PaidBonus;
            PaidCard = response.PaidCard;
            return true;
        }

        private static List<LSPointItem> ToItems(CHEQUE cheque)
        {
            // One item per cheque position, in cheque order; Id is the position's global id.
            return cheque.CHEQUE_ITEMS.Select(i => new LSPointItem
            {
                Id = i.ID_CHEQUE_ITEM_GLOBAL,
                Code = i.CODE,
                Name = i.GOODS_NAME,
                Price = i.PRICE,
                Quantity = i.QUANTITY,
                Sum = i.SUMM
            }).ToList();
        }

        private static LSPointResponse Send(string operation, LSPointRequest request)
        {
            string url = AppConfigurator.LSPointUrl;
            if (string.IsNullOrWhiteSpace(url))
                throw new InvalidOperationException("Не задан адрес сервера LS Point (LSPointUrl)");

            // Set for every request, including confirm and cancel, which carry only the
            // transaction id.
            request.Terminal = AppConfigManager.IdCashRegister.ToString();
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
            // Trimming avoids a double slash: a base ending in "api/" with "purchase" gives
            // "api/purchase".
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + operation);
            http.Method = "POST";
            http.ContentType = "application/json; charset=utf-8";
            // Length is in bytes, not characters: a Cyrillic letter in a goods name takes two
            // UTF-8 bytes.
            http.ContentLength = body.Length;
            using (Stream stream = http.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (HttpWebResponse answer = (HttpWebResponse)http.GetResponse())
            using (StreamReader reader = new StreamReader(answer.GetResponseStream(), Encoding.UTF8))
                return JsonConvert.DeserializeObject<LSPointResponse>(reader.ReadToEnd());
        }

        /// <summary>
        /// Unset properties are serialized with Newtonsoft's default null handling, so confirm and
        /// cancel send null card number and items, and ChequeId as an empty Guid.
        /// </summary>
        private class LSPointRequest
        {
            [JsonProperty("terminal")]
            public string Terminal { get; set; }

            [JsonProperty("chequeId")]
            public Guid ChequeId { get; set; }

            [JsonProperty("transactionId")]
            public string TransactionId { get; set; }

            [JsonProperty("cardNumber")]
            public string CardNumber { get; set; }

            [JsonProperty("items")]
            public List<LSPointItem> Items { get; set; }
        }

        private class LSPointItem
        {
            [JsonProperty("id")]
            public Guid Id { get; set; }

            [JsonProperty("code")]
            public string Code { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("price")]
            public decimal Price { get; set; }

            [JsonProperty("quantity")]
            public decimal Quantity { get; set; }

            [JsonProperty("sum")]
            public decimal Sum { get; set; }
        }

        /// <summary>
        /// Fields absent from the answer keep their defaults: a missing "success" reads as false,
        /// and missing amounts read as 0.
        /// </summary>
        private class LSPointResponse
        {
            [JsonProperty("success")]
            public bool Success { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }

            [JsonProperty("transactionId")]
            public string TransactionId { get; set; }

            [JsonProperty("cardNumber")]
            public string CardNumber { get; set; }

            [JsonProperty("paidBonus")]
            public decimal PaidBonus { get; set; }

            [JsonProperty("paidCard")]
            public decimal PaidCard { get; set; }
        }
    }
}
