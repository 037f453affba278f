/*
 * Reads interfirm movings that sit on delivery lists with status 10 and flattens them into one
 * projection row per goods line, for export to a courier. Both methods run the same select and
 * differ only in the filter. One filter checks change timestamps on the list or the item, and the
 * other checks the document date range. The connection string is read from the provider at each
 * call, and each query opens and disposes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ralraRex.DeliveryList.Data.Models.ExportToCourier;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.DeliveryList.Data.DataManagers.ExportToCourier
{
    public class ExportInterfirmMovingsToCourierDataManager : IExportDocumentsToCourierDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public ExportInterfirmMovingsToCourierDataManager(IConnectionStringProvider connectionStringProvider)
        {
            _connectionStringProvider = connectionStringProvider;
        }

        /// <summary>
        /// A row returns when either the list timestamp or the item timestamp is strictly greater
        /// than the argument. A change on either side therefore re-exports every goods line of that
        /// document. Passing the last value already handled excludes rows stamped exactly at it.
        /// </summary>
        public IEnumerable<IDeliveryListDocumentProjection> GetDocumentsForExport(long timestamp)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // Lines with quantity of zero or less are dropped. Goods are reached through the
                // source lot, so lines missing a lot, goods or tax type vanish. Style 108 yields
                // hh:mi:ss and VARCHAR(5) cuts it to hh:mi, so 09:30:00 and 18:00:00 give "09:30 -
                // 18:00". District is always empty and Status is a fixed literal.
                return connection.Query<DeliveryListDocumentProjection>(@"
SELECT
	Number = D.MNEMOCODE,
	Date = D.DATE,
	Barcode = D.BARCODE,
	EntranceInfo = I.ENTRANCE_INFO,
	Status = 'УВодителя',
	ClientName = P.NAME,
	ClientPhone = P.PHONE,
	DeliveryDate = I.DATE_FROM,
	DeliveryTimeInterval = CONVERT(VARCHAR(5), I.DATE_FROM, 108) + ' - ' + CONVERT(VARCHAR(5), I.DATE_TO, 108),
	District = '',
	Address = I.ADDRESS,
	GoodsName = G.NAME,
	GoodsVat = CAST(TT.TAX_RATE AS VARCHAR(6))+ '%',
	GoodsQuantity = DI.QUANTITY,
	GoodsSum = DI.SUM_SUPPLIER,
	PaymentType = I.PAYMENT_INFO
FROM dbo.INTERFIRM_MOVING AS D
	JOIN dbo.INTERFIRM_MOVING_ITEM AS DI ON DI.ID_INTERFIRM_MOVING_GLOBAL = D.ID_INTERFIRM_MOVING_GLOBAL AND DI.QUANTITY > 0
	JOIN dbo.CONTRACTOR AS P ON P.ID_CONTRACTOR = D.ID_CONTRACTOR_TO
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DOCUMENT = D.ID_INTERFIRM_MOVING_GLOBAL
	JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = I.ID_DELIVERY_LIST AND DL.STATUS = 10
	JOIN dbo.LOT AS L ON L.ID_LOT = DI.ID_LOT_FROM
	JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
	JOIN dbo.TAX_TYPE AS TT ON TT.ID_TAX_TYPE = G.ID_TAX_TYPE
WHERE DL.TIMESTAMP > @timestamp
	OR I.TIMESTAMP > @timestamp", new {timestamp});
            }
        }

        public IEnumerable<IDeliveryListDocumentProjection> GetDocumentsForExportByDate(DateTime from, DateTime to)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // BETWEEN includes both ends and tests the document date, not the delivery date. A
                // 'to' value at midnight therefore excludes later moments of that day.
                return connection.Query<DeliveryListDocumentProjection>(@"
SELECT
	Number = D.MNEMOCODE,
	Date = D.DATE,
	Barcode = D.BARCODE,
	EntranceInfo = I.ENTRANCE_INFO,
	Status = 'УВодителя',
	ClientName = P.NAME,
	ClientPhone = P.PHONE,
	DeliveryDate = I.DATE_FROM,
	DeliveryTimeInterval = CONVERT(VARCHAR(5), I.DATE_FROM, 108) + ' - ' + CONVERT(VARCHAR(5), I.DATE_TO, 108),
	District = '',
	Address = I.ADDRESS,
	GoodsName = G.NAME,
	GoodsVat = CAST(TT.TAX_RATE AS VARCHAR(6))+ '%',
	GoodsQuantity = DI.QUANTITY,
	GoodsSum = DI.SUM_SUPPLIER,
	PaymentType = I.PAYMENT_INFO
FROM dbo.INTERFIRM_MOVING AS D
	JOIN dbo.INTERFIRM_MOVING_ITEM AS DI ON DI.ID_INTERFIRM_MOVING_GLOBAL = D.ID_INTERFIRM_MOVING_GLOBAL AND DI.QUANTITY > 0
	JOIN dbo.CONTRACTOR AS P ON P.ID_CONTRACTOR = D.ID_CONTRACTOR_TO
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DOCUMENT = D.ID_INTERFIRM_MOVING_GLOBAL
	JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = I.ID_DELIVERY_LIST AND DL.STATUS = 10
	JOIN dbo.LOT AS L ON L.ID_LOT = DI.ID_LOT_FROM
	JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
	JOIN dbo.TAX_TYPE AS TT ON TT.ID_TAX_TYPE = G.ID_TAX_TYPE
WHERE D.DATE BETWEEN @DateFrom AND @DateTo", new { DateFrom = from, DateTo = to });
            }
        }
    }
}
