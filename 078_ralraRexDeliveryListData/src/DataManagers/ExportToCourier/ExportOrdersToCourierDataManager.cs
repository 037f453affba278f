/*
 * Reads the lines of e-shop orders placed on delivery lists in status 10 and maps them to
 * DeliveryListDocumentProjection rows for a courier export. The query starts from order items and
 * adds the order, the buyer and the delivery list item. It then uses DI.[TYPE] to treat each item
 * as either a goods line or a service line. Quantity and sum come from the order's sale cheque
 * lines, not from the order item. The two methods share this query and differ only in their
 * filter, and each opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.DeliveryList.Data.DataManagers.ExportToCourier
{
    public class ExportOrdersToCourierDataManager: IExportDocumentsToCourierDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public ExportOrdersToCourierDataManager(IConnectionStringProvider connectionStringProvider)
        {
            _connectionStringProvider = connectionStringProvider;
        }
        /// <summary>
        /// Returns rows only for items with positive quantity where the list's or the list item's
        /// TIMESTAMP is greater than the argument. Because the joins to CHEQUE and CHEQUE_ITEM are
        /// inner, an order with no SALE cheque in state ESHOP returns nothing. A goods line with no
        /// resolved G also returns nothing, because it cannot match a cheque item. A goods line
        /// matches cheque items by ID_GOODS, and a service line matches those with ID_GOODS 0. For
        /// example, an order holding goods X and a delivery service, with cheque items for X and
        /// for ID_GOODS 0, yields two rows.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IDeliveryListDocumentProjection> GetDocumentsForExport(long timestamp)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // The inner join to DELIVERY_LIST keeps only orders on lists in status 10, as the
                // lists export does. An order on several such list items repeats its lines once
                // per item. A service item shows a fixed
                // name and a fixed 20.00% VAT instead of the goods tax rate. Style 108 cut to 5
                // characters gives HH:MM, for example "09:00 - 13:00".
                var raw = connection.Query<Models.ExportToCourier.DeliveryListDocumentProjection>(
@"
SELECT
	Number = D.EXTERNAL_ID,
	Date = D.DATE_CREATED,
	Barcode = D.BARCODE,
	EntranceInfo = D.COMMENT,
	Status = 'УВодителя',
	ClientName = P.NAME,
	ClientPhone = P.PHONE,
	DeliveryDate = I.DATE_FROM,
	DeliveryTimeInterval = CONVERT(VARCHAR(5), I.DATE_FROM, 108) + ' - ' + CONVERT(VARCHAR(5), I.DATE_TO, 108),
	District = P.ADDRESS,
	Address = I.ADDRESS,
	GoodsName = CASE WHEN spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL
					THEN 'Доставка заказа'
					ELSE G.[NAME]
				END,
	GoodsVat = CASE WHEN spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL
					THEN '20.00%'
					ELSE CAST(TT.TAX_RATE AS VARCHAR(6))+ '%'
				END,
	GoodsQuantity = CI.QUANTITY,
	GoodsSum = CI.SUMM,
	PaymentType = I.PAYMENT_INFO
FROM dbo.ESHOP_ORDER_ITEM AS DI
	LEFT JOIN dbo.ESHOP_ORDER AS D ON DI.ID_ESHOP_ORDER = D.ID_ESHOP_ORDER
	LEFT JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = D.ID_ESHOP_ORDER
	LEFT JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DOCUMENT = D.ID_ESHOP_ORDER
	INNER JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = I.ID_DELIVERY_LIST AND DL.STATUS = 10
	LEFT JOIN dbo.SERVICE_PRICE_LIST_ITEM AS spli ON spli.ID_SERVICE_PRICE_LIST_ITEM = DI.ID_P_LIST_GOODS_ITEM AND DI.[TYPE] <> 1
	LEFT JOIN dbo.P_LIST_GOODS_ITEM AS PG ON PG.ID_P_LIST_GOODS_ITEM = DI.ID_P_LIST_GOODS_ITEM
        AND DI.[TYPE] = 1 --Товар
	LEFT JOIN dbo.GOODS AS G ON G.ID_GOODS_GLOBAL = PG.ID_GOODS_GLOBAL
	LEFT JOIN dbo.TAX_TYPE AS TT ON TT.ID_TAX_TYPE = G.ID_TAX_TYPE
    INNER JOIN dbo.CHEQUE AS C ON C.ID_DOCUMENT_BASE_GLOBAL = D.ID_ESHOP_ORDER AND C.ID_TABLE_DATA_DOCUMENT_BASE = 59 AND C.CHEQUE_TYPE = 'SALE' AND C.DOCUMENT_STATE = 'ESHOP'
	INNER JOIN dbo.CHEQUE_ITEM AS CI ON CI.ID_CHEQUE_GLOBAL = C.ID_CHEQUE_GLOBAL AND (
								(CI.ID_GOODS = G.ID_GOODS AND spli.ID_SERVICE_PRICE_LIST_ITEM IS NULL) OR 
								(spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL AND CI.ID_GOODS = 0))
WHERE DI.QUANTITY > 0 AND (DL.TIMESTAMP > @timestamp OR I.TIMESTAMP > @timestamp)
",
                    new {timestamp});
                // A goods line whose TAX_RATE is null gets a null GoodsVat, since adding '%' to
                // NULL gives NULL in SQL Server by default. Several cheque items for the same
                // goods multiply that line's rows.
                return raw;
            }
        }

        /// <summary>
        /// Filters on the order's creation date instead of the list timestamps and has no QUANTITY
        /// &gt; 0 condition, so its rows can differ from the timestamp variant. Only orders on lists
        /// in status 10 are included.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IDeliveryListDocumentProjection> GetDocumentsForExportByDate(DateTime from, DateTime to)
        {
            // BETWEEN includes both ends and is applied to D.DATE_CREATED, so order items whose
            // order row is missing from the left join are dropped by the WHERE clause.
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                var raw = connection.Query<Models.ExportToCourier.DeliveryListDocumentProjection>(
@"
SELECT
	Number = D.EXTERNAL_ID,
	Date = D.DATE_CREATED,
	Barcode = D.BARCODE,
	EntranceInfo = D.COMMENT,
	Status = 'УВодителя',
	ClientName = P.NAME,
	ClientPhone = P.PHONE,
	DeliveryDate = I.DATE_FROM,
	DeliveryTimeInterval = CONVERT(VARCHAR(5), I.DATE_FROM, 108) + ' - ' + CONVERT(VARCHAR(5), I.DATE_TO, 108),
	District = P.ADDRESS,
	Address = I.ADDRESS,
	GoodsName = CASE WHEN spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL
					THEN 'Доставка заказа'
					ELSE G.[NAME]
				END,
	GoodsVat = CASE WHEN spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL
					THEN '20.00%'
					ELSE CAST(TT.TAX_RATE AS VARCHAR(6))+ '%'
				END,
	GoodsQuantity = CI.QUANTITY,
	GoodsSum = CI.SUMM,
	PaymentType = I.PAYMENT_INFO
FROM dbo.ESHOP_ORDER_ITEM AS DI
	LEFT JOIN dbo.ESHOP_ORDER AS D ON DI.ID_ESHOP_ORDER = D.ID_ESHOP_ORDER
	LEFT JOIN dbo.ESHOP_PERSON AS P ON P.ID_ESHOP_ORDER = D.ID_ESHOP_ORDER
	LEFT JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DOCUMENT = D.ID_ESHOP_ORDER
	INNER JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = I.ID_DELIVERY_LIST AND DL.STATUS = 10
	LEFT JOIN dbo.SERVICE_PRICE_LIST_ITEM AS spli ON spli.ID_SERVICE_PRICE_LIST_ITEM = DI.ID_P_LIST_GOODS_ITEM AND DI.[TYPE] <> 1
	LEFT JOIN dbo.P_LIST_GOODS_ITEM AS PG ON PG.ID_P_LIST_GOODS_ITEM = DI.ID_P_LIST_GOODS_ITEM
        AND DI.[TYPE] = 1 --Товар
	LEFT JOIN dbo.GOODS AS G ON G.ID_GOODS_GLOBAL = PG.ID_GOODS_GLOBAL
	LEFT JOIN dbo.TAX_TYPE AS TT ON TT.ID_TAX_TYPE = G.ID_TAX_TYPE
    INNER JOIN dbo.CHEQUE AS C ON C.ID_DOCUMENT_BASE_GLOBAL = D.ID_ESHOP_ORDER AND C.ID_TABLE_DATA_DOCUMENT_BASE = 59 AND C.CHEQUE_TYPE = 'SALE' AND C.DOCUMENT_STATE = 'ESHOP'
	INNER JOIN dbo.CHEQUE_ITEM AS CI ON CI.ID_CHEQUE_GLOBAL = C.ID_CHEQUE_GLOBAL AND (
								(CI.ID_GOODS = G.ID_GOODS AND spli.ID_SERVICE_PRICE_LIST_ITEM IS NULL) OR 
								(spli.ID_SERVICE_PRICE_LIST_ITEM IS NOT NULL AND CI.ID_GOODS = 0))
WHERE D.DATE_CREATED BETWEEN @DateFrom AND @DateTo",
                    new { DateFrom = from, DateTo = to });
                return raw;
            }
        }
    }
}
