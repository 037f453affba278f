/*
 * Supplies delivery-list documents taken from the ESHOP_ORDER and ESHOP_PERSON tables. An order is
 * a candidate when IS_HOME_DELIVERY = 1, STATUS = 33, and it has no item in a list where both the
 * item and the list are not at status -1. GetAvaliableDocumentsByDate picks candidates by delivery
 * window and GetDocumentByBarcode picks them by barcode, while ConvertFromDataRows passes each
 * row's barcode through GetDocumentByBarcode on one shared connection. LoadItems reads the items
 * already stored in a list, and GetDocumentsForReturn builds on it to offer those not yet
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.DeliveryList.Data.Models;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.DeliveryList.Data.DataManagers
{
    /// <summary>
    /// Менеджер типа экспедиционные листы
    /// </summary>
    public class DeliveryListEshopDataManager : IDeliveryListDocumentsDataManager
    {
        private readonly string _connectionString;

        public DeliveryListEshopDataManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Тип экспедиционного листа
        /// </summary>
        public DeliveryListType Type
        {
            get { return DeliveryListType.EshopOrder; }
        }

        /// <summary>
        /// Наименование типа экспедиционного листа
        /// </summary>
        public string TypeName
        {
            get { return "Заказы интернет-магазина"; }
        }

        /// <summary>
        /// Мнемокод деятельности (из таблицы FUNCTIONAL_OPTION)
        /// </summary>
        /// <remarks>Мнемокод деятельности должен вернуть метод IDeliveryListLogicDataManager.GetModuleMnemocode</remarks>
        public string PluginMnemocode
        {
            get { return "ESHOP_ORDER"; }
        }

        /// <summary>
        /// Загрузить документы из сторонней системы
        /// Доступные документы - документы, которые можно включить в список. 
        /// Обычно это документы, которые не были включены в другие открытые ведомости и с датой, удовлетворяющей определенному интервалу.
        /// </summary>
        /// <param name="fromDate">С даты</param>
        /// <param name="toDate">По дату</param>
        /// <returns>Коллекция документов</returns>
        public IEnumerable<IDeliveryListDocument> GetAvaliableDocumentsByDate(DateTime fromDate, DateTime toDate)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                conn.OpenConnection();

                // An order matches only when DELIVERY_DATE_FROM and DELIVERY_DATE_TO both equal
                // the arguments exactly, not when they fall between them. DISTINCT collapses
                // identical rows produced by the person join, and PAYMENT_TYPE values other than
                // 0, 1 and 2 leave PaymentInfo null. buffered: true reads all rows into a list
                // before the connection is disposed, so the returned sequence stays usable after
                // the using block.
                return conn.Query<DeliveryListDocument>(
                    @"
SELECT DISTINCT
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = P.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = O.SUM,
	DeliveryTimeFrom = O.DELIVERY_DATE_FROM,
	DeliveryTimeTo = O.DELIVERY_DATE_TO,
    PaymentInfo = 
			CASE O.PAYMENT_TYPE
			WHEN 0 THEN 'Оплата наличными'
			WHEN 1 THEN 'Оплата картой'
			WHEN 2 THEN 'Оплата на сайте'
		END
FROM dbo.ESHOP_ORDER AS O
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
WHERE O.IS_HOME_DELIVERY = 1
	AND O.STATUS = 33
    AND O.DELIVERY_DATE_FROM = @fromDate
    AND O.DELIVERY_DATE_TO = @toDate
	AND NOT EXISTS (
        SELECT 1
        FROM dbo.DELIVERY_LIST dl
            JOIN dbo.DELIVERY_LIST_ITEM dli ON dli.ID_DELIVERY_LIST = dl.ID_DELIVERY_LIST
        WHERE dli.ID_DOCUMENT = o.ID_ESHOP_ORDER AND dli.STATUS <> -1 AND dl.STATUS <> -1
    )", new
             {
                 fromDate,
                 toDate
             }, buffered: true);
            }
        }

        /// <summary>
        /// Загрузить документы экспедиционного листа
        /// </summary>
        /// <param name="idDeliveryList">Идентификатор экспедиционного листа</param>
        /// <returns>Документы</returns>
        public IEnumerable<IDeliveryListDocument> LoadItems(Guid idDeliveryList)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                conn.OpenConnection();
                // Returns every item of the list whatever its status, with address, time window
                // and payment text taken from the stored item row rather than the current order.
                // Inner joins drop items whose order or person row is missing, and buffering keeps
                // the result valid after the connection closes.
                return conn.Query<DeliveryListDocument>(
                    @"
SELECT 
    Id = DLI.ID_DELIVERY_LIST_ITEM,
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = DLI.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = O.SUM,
    DeliveryTimeFrom = DLI.DATE_FROM,
	DeliveryTimeTo = DLI.DATE_TO,
    PaymentInfo = DLI.PAYMENT_INFO,
    EntraceInfo = DLI.ENTRANCE_INFO,
    Status = DLI.STATUS,
    Comment = DLI.COMMENT
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.ESHOP_ORDER AS O ON O.ID_ESHOP_ORDER = DLI.ID_DOCUMENT
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
WHERE DL.ID_DELIVERY_LIST = @idDeliveryList
", new { idDeliveryList }, buffered: true);
            }
        }

        /// <summary>
        /// Форматирует строку таблицы в экземпляр документа менеджера документов 
        /// </summary>
        /// <param name="rows">Строки таблицы</param>
        /// <returns>Коллекция документов</returns>
        public IList<IDeliveryListDocument> ConvertFromDataRows(IEnumerable<DataRow> rows)
        {
            using (var connection = new SqlConnection(_connectionString))
            {
                connection.OpenConnection();

                using (var transaction = connection.BeginTransaction())
                {
                    // ToList forces every lookup to run now, while the connection and transaction
                    // are still open; a lazy Select would run only after both were disposed. A
                    // barcode with no eligible order adds a null entry, so the list has one
                    // element per row.
                    return rows.Select(row => GetDocumentByBarcode(row.GetString("BARCODE"), connection, transaction)).ToList();
                }
            }
        }

        /// <summary>
        /// Получить документ по штрихкоду
        /// </summary>
        /// <param name="barcode">Штрих-код</param>
        /// <returns>Документ</returns>
        public IDeliveryListDocument GetDocumentByBarcode(string barcode, SqlConnection connection = null, SqlTransaction transaction = null)
        {
            // With no connection given, the method opens and disposes its own. A supplied
            // connection is used as it is and left open for the caller.
            if (connection == null)
            {
                using (connection = new SqlConnection(_connectionString))
                {
                    connection.OpenConnection();
                    // The first half applies the candidate filter by barcode. EXCEPT then removes
                    // any row that also appears joined to an item and a list that are both not at
                    // status -1. SUM is rounded to two places in both halves so identical orders
                    // compare equal. QuerySingleOrDefault returns null when no row is left and
                    // throws when more than one distinct row remains, for example when two orders
                    // share a barcode.
                    return connection.QuerySingleOrDefault<DeliveryListDocument>(
                        @"
SELECT
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = P.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = round(O.SUM, 2),
    DeliveryTimeFrom = O.DELIVERY_DATE_FROM,
	DeliveryTimeTo = O.DELIVERY_DATE_TO,
    PaymentInfo = 
		CASE O.PAYMENT_TYPE
			WHEN 0 THEN 'Оплата наличными'
			WHEN 1 THEN 'Оплата картой'
			WHEN 2 THEN 'Оплата на сайте'
		END
FROM dbo.ESHOP_ORDER AS O
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
WHERE O.IS_HOME_DELIVERY = 1
	AND O.STATUS = 33
    AND O.BARCODE = @barcode
	AND NOT EXISTS (
        SELECT 1
        FROM dbo.DELIVERY_LIST dl
            JOIN dbo.DELIVERY_LIST_ITEM dli ON dli.ID_DELIVERY_LIST = dl.ID_DELIVERY_LIST
        WHERE dli.ID_DOCUMENT = o.ID_ESHOP_ORDER AND dli.STATUS <> -1 AND dl.STATUS <> -1
    )
EXCEPT
SELECT
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = P.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = round(O.SUM, 2),
    DeliveryTimeFrom = O.DELIVERY_DATE_FROM,
	DeliveryTimeTo = O.DELIVERY_DATE_TO,
    PaymentInfo = 
		CASE O.PAYMENT_TYPE
			WHEN 0 THEN 'Оплата наличными'
			WHEN 1 THEN 'Оплата картой'
			WHEN 2 THEN 'Оплата на сайте'
		END
FROM dbo.ESHOP_ORDER AS O
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
    JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DOCUMENT = O.ID_ESHOP_ORDER AND DLI.STATUS <> -1
	JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = DLI.ID_DELIVERY_LIST AND DL.STATUS <> -1
WHERE O.IS_HOME_DELIVERY = 1
	AND O.STATUS = 33
    AND O.BARCODE = @barcode", new { barcode });
                }
            }
            else
            {
                // A supplied connection must come with its transaction, because SqlClient rejects
                // a command on a connection that has a pending local transaction unless that
                // transaction is attached to the command.
                if (transaction == null)
                {
                    throw new ArgumentNullException("transaction");
                }

                // Runs the same query as the branch above, inside the caller's transaction.
                return connection.QuerySingleOrDefault<DeliveryListDocument>(
                    @"
SELECT
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = P.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = round(O.SUM, 2),
    DeliveryTimeFrom = O.DELIVERY_DATE_FROM,
	DeliveryTimeTo = O.DELIVERY_DATE_TO,
    PaymentInfo = 
		CASE O.PAYMENT_TYPE
			WHEN 0 THEN 'Оплата наличными'
			WHEN 1 THEN 'Оплата картой'
			WHEN 2 THEN 'Оплата на сайте'
		END
FROM dbo.ESHOP_ORDER AS O
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
WHERE O.IS_HOME_DELIVERY = 1
	AND O.STATUS = 33
    AND O.BARCODE = @barcode
	AND NOT EXISTS (
        SELECT 1
        FROM dbo.DELIVERY_LIST dl
            JOIN dbo.DELIVERY_LIST_ITEM dli ON dli.ID_DELIVERY_LIST = dl.ID_DELIVERY_LIST
        WHERE dli.ID_DOCUMENT = o.ID_ESHOP_ORDER AND dli.STATUS <> -1 AND dl.STATUS <> -1
    )
EXCEPT
SELECT
	IdDocument = O.ID_ESHOP_ORDER,
    Barcode = O.BARCODE,
    Address = P.ADDRESS,
    DateCreated = O.DATE_CREATED,
    Name = O.EXTERNAL_ID,
    Phone = P.PHONE,
    Recipient = P.FULL_NAME,
    [Sum] = round(O.SUM, 2),
    DeliveryTimeFrom = O.DELIVERY_DATE_FROM,
	DeliveryTimeTo = O.DELIVERY_DATE_TO,
    PaymentInfo = 
		CASE O.PAYMENT_TYPE
			WHEN 0 THEN 'Оплата наличными'
			WHEN 1 THEN 'Оплата картой'
			WHEN 2 THEN 'Оплата на сайте'
		END
FROM dbo.ESHOP_ORDER AS O
	JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER
    JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DOCUMENT = O.ID_ESHOP_ORDER AND DLI.STATUS <> -1
	JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = DLI.ID_DELIVERY_LIST AND DL.STATUS <> -1
WHERE O.IS_HOME_DELIVERY = 1
	AND O.STATUS = 33
    AND O.BARCODE = @barcode", new { barcode }, transaction);
            }
        }

        /// <summary>
        /// Получает документы для возвращения
        /// </summary>
        /// <param name="idDeliveryList">Идентификатор ведомости</param>
        /// <returns>Документы</returns>
        public IEnumerable<IDeliveryListDocumentForReturn> GetDocumentsForReturn(Guid idDeliveryList)
        {
            // Because this is an iterator, LoadItems and its query run only when enumeration
            // starts, and again on each new enumeration. Items with Returned status are skipped,
            // and each remaining one is wrapped in a DeliveryListDocumentForReturn.
            var items = LoadItems(idDeliveryList).Where(x => x.Status != DeliveryListDocumentStatus.Returned);
            foreach (var item in items)
            {
                yield return new DeliveryListDocumentForReturn(item);
            }
        }
    }
}
