/*
 * Reads delivery lists in status 10 from SQL Server with Dapper and returns one
 * DeliveryListProjection per list and document pair. Both methods join each list to its items, its
 * courier and the document. E-shop orders are taken for lists with ID_TABLE 59 and interfirm
 * movings for ID_TABLE 37, and the two sets are merged by UNION. One method selects by change
 * timestamps and the other by list creation date. Each call opens and disposes its own connection,
 * and nothing but the connection string provider is shared.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.DeliveryList.Data.DataManagers.ExportToCourier
{
    public class ExportListsToCourierDataManager: IExportListsToCourierDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public ExportListsToCourierDataManager(IConnectionStringProvider connectionStringProvider)
        {
            _connectionStringProvider = connectionStringProvider;
        }

        /// <summary>
        /// Filters per joined row: a newer list TIMESTAMP returns every item of that list, while a
        /// newer TIMESTAMP on a single item returns only that item's row. UNION also drops rows
        /// that come out identical.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IDeliveryListProjection> GetListsForExport(long timestamp)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // With Dapper's default buffering, every row is read into memory before the using
                // block disposes the connection, so returning the result after the block still
                // works.
                var raw = connection.Query<Models.ExportToCourier.DeliveryListProjection>(
@"
SELECT
	Number = DL.NUMBER,
	Date = DL.DELIVERY_DATE,
	CourierName = E.MIDDLE_NAME + ' ' + E.FIRST_NAME + ' ' + E.LAST_NAME,
	DocumentDate = D.DATE_CREATED,
	DocumentNumber = D.EXTERNAL_ID,
	DocumentBarcode = D.BARCODE
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.EMPLOYEE AS E ON E.ID_EMPLOYEE = DL.ID_EMPLOYEE_COURIER
	JOIN dbo.ESHOP_ORDER AS D ON D.ID_ESHOP_ORDER = I.ID_DOCUMENT
WHERE DL.ID_TABLE = 59
	AND DL.STATUS = 10
	AND (DL.TIMESTAMP > @timestamp OR I.TIMESTAMP > @timestamp)
UNION
SELECT
	Number = DL.NUMBER,
	Date = DL.DELIVERY_DATE,
	CourierName = E.MIDDLE_NAME + ' ' + E.FIRST_NAME + ' ' + E.LAST_NAME,
	DocumentDate = D.DATE,
	DocumentNumber = D.MNEMOCODE,
	DocumentBarcode = D.BARCODE
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.EMPLOYEE AS E ON E.ID_EMPLOYEE = DL.ID_EMPLOYEE_COURIER
	JOIN dbo.INTERFIRM_MOVING AS D ON D.ID_INTERFIRM_MOVING_GLOBAL = I.ID_DOCUMENT
WHERE DL.ID_TABLE = 37
	AND DL.STATUS = 10
	AND (DL.TIMESTAMP > @timestamp OR I.TIMESTAMP > @timestamp)", new { timestamp });
                return raw;
            }
        }

        /// <summary>
        /// Selects on the list's DATE_CREATED, not its delivery date. BETWEEN includes both ends,
        /// so a "to" value at midnight leaves out lists created later on that day.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IDeliveryListProjection> GetListsForExportByDate(DateTime @from, DateTime to)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                var raw = connection.Query<Models.ExportToCourier.DeliveryListProjection>(
@"
SELECT
	Number = DL.NUMBER,
	Date = DL.DELIVERY_DATE,
	CourierName = E.MIDDLE_NAME + ' ' + E.FIRST_NAME + ' ' + E.LAST_NAME,
	DocumentDate = D.DATE_CREATED,
	DocumentNumber = D.EXTERNAL_ID,
	DocumentBarcode = D.BARCODE
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.EMPLOYEE AS E ON E.ID_EMPLOYEE = DL.ID_EMPLOYEE_COURIER
	JOIN dbo.ESHOP_ORDER AS D ON D.ID_ESHOP_ORDER = I.ID_DOCUMENT
WHERE DL.ID_TABLE = 59
	AND DL.STATUS = 10
	AND (DL.DATE_CREATED BETWEEN @DateFrom AND @DateTo)
UNION
SELECT
	Number = DL.NUMBER,
	Date = DL.DELIVERY_DATE,
	CourierName = E.MIDDLE_NAME + ' ' + E.FIRST_NAME + ' ' + E.LAST_NAME,
	DocumentDate = D.DATE,
	DocumentNumber = D.MNEMOCODE,
	DocumentBarcode = D.BARCODE
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS I ON I.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.EMPLOYEE AS E ON E.ID_EMPLOYEE = DL.ID_EMPLOYEE_COURIER
	JOIN dbo.INTERFIRM_MOVING AS D ON D.ID_INTERFIRM_MOVING_GLOBAL = I.ID_DOCUMENT
WHERE DL.ID_TABLE = 37
	AND DL.STATUS = 10
	AND (DL.DATE_CREATED BETWEEN @DateFrom AND @DateTo)", new { DateFrom = from, DateTo = to });
                return raw;
            }
        }
    }
}
