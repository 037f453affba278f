/*
 * Static yes/no checks for internet orders. They compare order items with request items, and they
 * decide whether an order or its invoice may be processed. In the item checks, an ID_LOT_GLOBAL
 * equal to Guid.Empty means the item has no lot, and a null, empty or whitespace INCOME_SOURCE
 * means it has no source. The DataRow overloads read columns through Utils and pass the values to
 * the string/Guid overloads, and any exception turns into false. AllowProcInvoiceForInternetOrder
 * and IsHubExists each create an INTERNET_ORDER_BL and read the stored order through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.BusinessObjects
{
    public class InternetOrderValidation
    {
        /// <summary>
        /// Groups request items by APCODE and, for each group, adds up the quantities of order
        /// items with the same CODE that already have a lot. Example: request rows A:2 and A:3 need
        /// lotted order items with CODE A totalling 5, and unlotted items with CODE A are not
        /// counted. An empty request list returns true.
        /// </summary>
        public static bool EqualsOrderAndRequest(List<INTERNET_ORDER_ITEM> orderItems, List<INTERNET_ORDER_REQUEST_ITEM> requestItems)
        {
            bool result = true;
            foreach (var reqGroup in requestItems.GroupBy(item => item.APCODE))
            {
                // The query is deferred, so Any and Sum each run it again over orderItems.
                var items = orderItems.Where(item => item.CODE == reqGroup.Key && item.ID_LOT_GLOBAL != Guid.Empty);

                if (items.Any())
                {
                    if (items.Sum(o => o.QUANTITY) != reqGroup.Sum(r => r.QUANTITY))
                        result = false;
                }
                else
                    result = false;

                // Stops at the first mismatch, because result never returns to true once it has
                // been cleared.
                if (!result)
                    break;
            }

            return result;
        }

        /// <summary>
        /// True if at least one item from this source has no lot yet. The enum is compared through
        /// its ToString name.
        /// </summary>
        public static bool NotFetchedOrderFromSource(List<INTERNET_ORDER_ITEM> orderItems, EIncomeSource incomeSource)
        {
            return orderItems.Any(item => item.INCOME_SOURCE == incomeSource.ToString() && item.ID_LOT_GLOBAL == Guid.Empty);
        }

        /// <summary>
        /// True as soon as an ID_GOODS in the order has no request item with the same goods.
        /// Grouping checks each goods id once, and an empty order list gives false.
        /// </summary>
        public static bool ExistsAnotherGoods(List<INTERNET_ORDER_ITEM> orderItems, List<INTERNET_ORDER_REQUEST_ITEM> requestItems)
        {
            bool result = false;
            foreach (var item in orderItems.GroupBy(i => i.ID_GOODS))
            {
                if (!requestItems.Any(ri => ri.ID_GOODS == item.Key))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        public static bool IsOrderParent(Guid idInternetOrderGlobal, Guid idInternetOrderParentGlobal)
        {
            // An order with an empty parent id counts as a parent, and so does an order whose
            // parent id equals its own id.
            return (idInternetOrderParentGlobal == Guid.Empty) || (idInternetOrderGlobal == idInternetOrderParentGlobal);
        }

        public static bool IsExistsIncomeSourceNotEmpty(List<INTERNET_ORDER_ITEM> orderItems)
        {
            return orderItems.Any(item => !string.IsNullOrWhiteSpace(item.INCOME_SOURCE));
        }

        public static bool IsExistsIncomeSourceEmpty(List<INTERNET_ORDER_ITEM> orderItems)
        {
            return orderItems.Any(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE));
        }

        public static bool IsExistsEmptyLot(List<INTERNET_ORDER_ITEM> orderItems)
        {
            return orderItems.Any(item => item.ID_LOT_GLOBAL == Guid.Empty);
        }

        public static bool AllLotEmpty(List<INTERNET_ORDER_ITEM> orderItems)
        {
            // All returns true on an empty list, whereas IsExistsEmptyLot returns false on one.
            return orderItems.All(item => item.ID_LOT_GLOBAL == Guid.Empty);
        }

        public static bool AllLotEmptyForIncomeSourceEmpty(List<INTERNET_ORDER_ITEM> orderItems)
        {
            var incomeSourceIsEmpty = orderItems.Where(item => String.IsNullOrWhiteSpace(item.INCOME_SOURCE));

            // Without this guard an empty selection would make All return true, so having no items
            // with an empty source gives false.
            if (incomeSourceIsEmpty.Any())
                return incomeSourceIsEmpty.All(item => item.ID_LOT_GLOBAL == Guid.Empty);

            return false;
        }

        public static bool AllLotEmptyForIncomeSourceNotEmpty(List<INTERNET_ORDER_ITEM> orderItems)
        {
            var incomeSourceIsEmpty = orderItems.Where(item => !String.IsNullOrWhiteSpace(item.INCOME_SOURCE));
            // Same guard as above, applied to items that do have a source.
            if (incomeSourceIsEmpty.Any())
                return incomeSourceIsEmpty.All(item => item.ID_LOT_GLOBAL == Guid.Empty);

            return false;
        }

        public static bool IsCanProcInvoiceFromHub(string aDOCUMENT_STATE, string aIS_HUB_ITEM_EXISTS, string aHUB_INVOICE_STATE)
        {
            bool result = false;

            try
            {
                // Each of the three values must be non-blank. After that the state must be NEW,
                // SAVE or WAIT_HUB, the hub flag must be exactly "HUB" and the hub invoice state
                // must be "SAVE", all compared case-sensitively. Example: "WAIT_HUB", "HUB",
                // "SAVE" gives true, and "WAIT" instead gives false.
                if (String.IsNullOrWhiteSpace(aDOCUMENT_STATE))
                    return false;

                if (String.IsNullOrWhiteSpace(aIS_HUB_ITEM_EXISTS))
                    return false;

                if (String.IsNullOrWhiteSpace(aHUB_INVOICE_STATE))
                    return false;

                string[] docTypes = new string[] { "NEW", "SAVE", "WAIT_HUB" };

                result = docTypes.Contains(aDOCUMENT_STATE) && aIS_HUB_ITEM_EXISTS == "HUB" && aHUB_INVOICE_STATE == "SAVE";
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Проверка условий перед проведением счета заказа через ХАБ.
        /// </summary>
        /// <param name="row">Строка со счетом заказа</param>
        public static bool IsCanProcInvoiceFromHub(DataRow row)
        {
            bool result = false;
            try
            {
                // Indexing a DataRow by a column name it lacks throws ArgumentException; the catch
                // below turns that into false.
                string documentState = Utils.GetString(row["DOCUMENT_STATE"]);
                string isHubItemExists = Utils.GetString(row["IS_HUB_ITEM_EXISTS"]);
                string hubInvoiceState = Utils.GetString(row["HUB_INVOICE_STATE"]);
                
                result = IsCanProcInvoiceFromHub(documentState, isHubItemExists, hubInvoiceState);                

            }
            catch
            {
                result = false;
            }

            return result;
        }
        
        public static bool IsCanInternetOrderProc(Guid aID_INTERNET_ORDER_GLOBAL, Guid aID_INTERNET_ORDER_PARENT_GLOBAL, string aDOCUMENT_STATE, string aIS_HUB_ITEM_EXISTS, string aHUB_INVOICE_STATE)
        {
            bool result = false;

            try
            {
                if (String.IsNullOrWhiteSpace(aDOCUMENT_STATE))
                    return false;

                // An empty order id is rejected before the parent check, because IsOrderParent
                // alone would accept an empty id whose parent is also empty.
                if (aID_INTERNET_ORDER_GLOBAL == Guid.Empty)
                    return false;
                                                
                // The allowed states here include WAIT but not NEW, which differs from the hub
                // invoice check.
                string[] docTypes = new string[] { "SAVE", "WAIT", "WAIT_HUB" };                

                result = IsOrderParent(aID_INTERNET_ORDER_GLOBAL, aID_INTERNET_ORDER_PARENT_GLOBAL) && docTypes.Contains(aDOCUMENT_STATE) ;                
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public static bool IsCanInternetOrderProc(DataRow row)
        {
            bool result = false;
            try
            {
                // Reads the ids and states from the row and delegates; a missing column or any
                // other exception yields false.
                Guid idInternetOrderGlobal = Utils.GetGuid(row["ID_INTERNET_ORDER_GLOBAL"]);
                Guid idInternetOrderParentGlobal = Utils.GetGuid(row["ID_INTERNET_ORDER_PARENT_GLOBAL"]);
                string documentState = Utils.GetString(row["DOCUMENT_STATE"]);
                string isHubItemExists = Utils.GetString(row["IS_HUB_ITEM_EXISTS"]);
                string hubInvoiceState = Utils.GetString(row["HUB_INVOICE_STATE"]);

                return IsCanInternetOrderProc(idInternetOrderGlobal, idInternetOrderParentGlobal, documentState, isHubItemExists, hubInvoiceState);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Проверка возможности обработки (проведения, формирования и тд) счета заказа.
        /// Вытаскивает статус заказа из БД и сравнивает со списком допустимых
        /// </summary>
        public static bool AllowProcInvoiceForInternetOrder(Guid idInternetOrderGlobal, out string internetOrderState)
        {
            // Returns true only when the state loaded for this order is one of these values. The
            // out parameter always receives the loaded state, whatever the result.
            string[] invoiceState = new string[] {"PROC", "PRINTED", "DONE", "CANCEL", "DELETE"};
            
            INTERNET_ORDER_BL blIO = new INTERNET_ORDER_BL();
            internetOrderState = blIO.GetInternetOrderState(idInternetOrderGlobal);

            return invoiceState.Contains(internetOrderState);
        }

        public static bool IsHubExists(Guid idInternetOrderGlobal)
        {
            INTERNET_ORDER_BL blIO = new INTERNET_ORDER_BL();
            // Loads the whole order only to compare IS_HUB_ITEM_EXISTS with "HUB"; the comparison
            // is exact.
            INTERNET_ORDER io = blIO.Load(idInternetOrderGlobal);
            return io.IS_HUB_ITEM_EXISTS == "HUB";
        }
        
    }
}
