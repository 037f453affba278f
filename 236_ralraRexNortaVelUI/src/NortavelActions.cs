/*
 * Sends a locally stored order to the remote web API, marks remote orders as paid or cancelled,
 * and checks a basket against remote prices and stock. Each public method creates its own
 * NortavelWebApi and uses the NortavelBL passed in through the constructor for database reads and
 * writes. SendOrder goes through a fixed chain: find or register the buyer, load items, validate
 * the basket remotely, then confirm the order. ValidateBasketItems throws before the confirm call,
 * so no remote order is created when stock or prices do not match. SendOrder writes its results
 * only onto the order object it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Core;
using ralraRex.NortaVel.Api;
using RequestGetBasketItems2 = ralraRex.NortaVel.Api.RequestGetBasketItems2;
using RequestSetConfirmOrder2 = ralraRex.NortaVel.Api.RequestSetConfirmOrder2;
using ResponseGetBasketItems2 = ralraRex.NortaVel.Api.ResponseGetBasketItems2;

namespace ralraRex.NortaVel.UI
{
    public class NortavelActions
    {
        NortavelBL bl;

        /// <summary>
        /// Exposes the data-access object built in the constructor; assigning a new one redirects
        /// every later call in this class to it.
        /// </summary>
        public NortavelBL Bl
        {
            get { return bl; }
            set { bl = value; }
        }

        public NortavelActions(string connectionString)
        {
            bl = new NortavelBL(connectionString);
        }

        /// <summary>
        /// Передача заказа на сайт ЗдравСиты
        /// </summary>
        public void SendOrder(NortavelBL.NortavelOrder order, List<NortavelBL.NortavelOrderItem> items)
        {
            // A new API client is created on each call, so no client state carries over between
            // orders.
            NortavelWebApi api = new NortavelWebApi(new NortavelSettings(""));

            Logger.Info("Отправка заказов: Проверка наличия регистрации. Заказ: " + order.ID_NORTAVEL_ORDERS_GLOBAL);
            order.TOKEN_BUYER = api.CheckLogin(order.BUYER_PHONE);
            // An empty token from CheckLogin means the phone has no login; the token returned by
            // Registration replaces it and is used for every later call in this method.
            if (order.TOKEN_BUYER == "")
            {
                // Давно не было заказов (или был только самовывоз), то логина может не быть на сайте, делаем регистрацию.
                Logger.Info("Отправка заказов: Регистрация. Заказ: " + order.ID_NORTAVEL_ORDERS_GLOBAL);
                order.TOKEN_BUYER = api.Registration(order.BUYER_EMAIL, order.BUYER_PHONE, order.SMS_CODE, order.BUYER_NAME, order.BUYER_SURNAME, false, true);
            }


            Logger.Info("Отправка заказов: Получение корзины заказа. Заказ: " + order.ID_NORTAVEL_ORDERS_GLOBAL);
            // Callers may pass items they have already loaded; null makes the method read them
            // from the database by the order's global id.
            if (items == null)
            {
                items = bl.GetOrderItems(order.ID_NORTAVEL_ORDERS_GLOBAL);
            }

            // Built before validation from the same item list, but only sent once
            // ValidateBasketItems has returned without throwing.
            var reqSetConfirmItems = items.ConvertAll(i => new RequestSetConfirmOrder2.Item() { Quantity = i.QUANTITY, XmlId = i.XML_ID });
            Logger.Info("Отправка заказов: Проверка цен и наличия. Заказ: " + order.ID_NORTAVEL_ORDERS_GLOBAL);
            List<ResponseGetBasketItems2.Item> checkItemsResponse = api.GetBasketItems2(order.TOKEN_BUYER, items.ConvertAll(i => new RequestGetBasketItems2.Item() { XmlId = i.XML_ID, Quantity = i.QUANTITY }));
            // Any exception here stops the method before SetConfirmOrder2, so the order fields
            // below stay unchanged.
            ValidateBasketItems(checkItemsResponse, items);

            Logger.Info("Отправка заказов: Отправка запроса регистрации заказа. Заказ: " + order.ID_NORTAVEL_ORDERS_GLOBAL);
            // The remote order id, request text and timestamp are set on the order object only;
            // this method itself writes nothing to the database.
            order.ORDER_ID = api.SetConfirmOrder2(order.TOKEN_BUYER, reqSetConfirmItems).ToString();
            // Read straight after SetConfirmOrder2, before any other call on the same client.
            order.ORDER_XML = api.LastAPIRequest;
            order.ORDER_DATE = DateTime.Now;
        }

        /// <summary>
        /// Сравниванет полученные по API позиции корзины в заказе, с позициями корзины заказа,
        /// и если цены расходятся, бросает исключение PriceMismatchException.
        /// Если товаров нет в наличии, бросает исключение.
        /// </summary>
        private void ValidateBasketItems(List<ResponseGetBasketItems2.Item> remoteBasketItemsDetails, List<NortavelBL.NortavelOrderItem> items)
        {
            Dictionary<string, ResponseGetBasketItems2.Item> dictNewPrices = new Dictionary<string, ResponseGetBasketItems2.Item>();
            Dictionary<string, NortavelBL.NortavelOrderItem> dictOldPrices = new Dictionary<string, NortavelBL.NortavelOrderItem>();

            foreach (var bitem in remoteBasketItemsDetails)
            {
                // Matches each remote basket line to the local item with the same XML_ID.
                var litem = items.Find(i => i.XML_ID == bitem.XmlId);
                decimal? itemPrice = litem.PRICE;
                decimal? basketItemPrice = bitem.Price;
                // Lifted nullable comparison: 100 vs 120 counts as changed, null vs 100 counts as
                // changed, null vs null counts as equal.
                if ((itemPrice != basketItemPrice) && !(itemPrice == null && basketItemPrice == null))
                {
                    dictNewPrices.Add(bitem.XmlId, bitem);
                    dictOldPrices.Add(litem.XML_ID, litem);
                }
                // Example: local quantity 3 against remote 2 throws; a null remote quantity skips
                // the check. Because this throws inside the loop, a stock shortfall is reported
                // before any price changes gathered so far.
                if (litem.QUANTITY > bitem.Quantity && bitem.Quantity != null)
                {
                    throw new Exception("Недостаточно товара на складе. Пересоздайте заказ.");
                }

            }

            // Price changes are reported together after the loop, one message line per item, e.g.
            // "Товар: A; Старая цена: 100; Новая цена: 120;". Both dictionaries, keyed by XmlId,
            // go to the exception so callers can read old and new values.
            if (dictNewPrices.Count > 0)
            {
                throw new PriceMismatchException(string.Format("Цены на сайте Здравсити изменились.\n{0}",
                    dictOldPrices.Aggregate(string.Empty, (s, kv) => s + string.Format("Товар: {0}; Старая цена: {1}; Новая цена: {2};\n", kv.Value.NAME, kv.Value.PRICE, dictNewPrices[kv.Key].Price))), dictNewPrices, dictOldPrices);
            }
        }

        /// <summary>
        /// Перевод заказа в "оплачен" при вводе чека.
        /// </summary>
        /// <param name="ID_CHEQUE_GLOBAL">
        /// Уникальный идентификатор документа.
        /// </param>
        public void AckOrderAfterCheque(Guid ID_CHEQUE_GLOBAL)
        {
            string orderId = bl.OrderIdByCheque(ID_CHEQUE_GLOBAL);
            // The remote update runs only for a non-empty id; long.Parse throws FormatException if
            // the stored id is not a whole number.
            if (orderId != null && orderId != string.Empty)
            {

                NortavelWebApi api = new NortavelWebApi(new NortavelSettings(""));
                // Called with an empty token, unlike CancelOrder, which passes the buyer's stored
                // token.
                api.UpdateOrderState(long.Parse(orderId), 6, "");
            }

        }

        /// <summary>
        /// Переводит заказ в статус "Отменен"
        /// </summary>
        public void CancelOrder(Guid rowGuid)
        {
            NortavelBL.NortavelOrder order = bl.GetOrder(rowGuid);
            NortavelWebApi api = new NortavelWebApi(new NortavelSettings(""));
            // The remote state changes first; the local cancel date is written only if
            // UpdateOrderState returns without throwing.
            api.UpdateOrderState(long.Parse(order.ORDER_ID), 17, order.TOKEN_BUYER);
            bl.UpdateCancelDate(rowGuid);
        }
    }
}
