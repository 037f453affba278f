/*
 * Supplies interfirm movings to the delivery-list code through IDeliveryListDocumentsDataManager,
 * reading them from SQL Server with Dapper. A document enters a list by barcode lookup or by
 * conversion of prepared DataRows, and is read back per list by LoadItems, which
 * GetDocumentsForReturn filters further. Lookup and conversion both set the delivery window to the
 * whole current day, because date intervals are not supported: GetAvaliableDocumentsByDate always
 * throws. Each query opens and disposes its own connection from the stored connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Dapper;
using ralraRex.DeliveryList.Data.Models;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.DeliveryList.Data.DataManagers
{
	public class DeliveryListItnerfirmMovingDataManager : IDeliveryListDocumentsDataManager
	{
		private readonly string _connectionString;

		public DeliveryListItnerfirmMovingDataManager(string connectionString)
        {
			_connectionString = connectionString;
		}

        public DeliveryListType Type => DeliveryListType.InterfirmMoving;

        public string TypeName => "Перемещение между подразделениями";

        public string PluginMnemocode => "INTERFIRM_MOVING";

		/// <summary>
		/// Always throws, so callers must not request date-range selection for this document type.
		/// </summary>
		public IEnumerable<IDeliveryListDocument> GetAvaliableDocumentsByDate(DateTime fromDate, DateTime toDate)
		{
			throw new Exception("Перемещения между подразделениями не поддерживают интервалы доставки.");
		}

		public IEnumerable<IDeliveryListDocument> LoadItems(Guid idDeliveryList)
		{
			using (var сonnection = new SqlConnection(_connectionString))
			{
				сonnection.OpenConnection();
				// ToArray materializes the rows before the using block disposes the connection.
				// Address comes from the list item, while phone and recipient come from the
				// receiving contractor (ID_CONTRACTOR_TO). Inner joins drop any list item that has
				// no matching interfirm moving or contractor.
				return сonnection.Query<DeliveryListDocument>(@"
SELECT 
    Id = DLI.ID_DELIVERY_LIST_ITEM,
	IdDocument = M.ID_INTERFIRM_MOVING_GLOBAL,
    Barcode = M.BARCODE,
    Address = DLI.ADDRESS,
    DateCreated = M.DATE,
    Name = M.MNEMOCODE,
    Phone = C.PHONE,
    Recipient = C.NAME,
    [Sum] = M.SUM_SUPPLIER,
    DeliveryTimeFrom = DLI.DATE_FROM,
	DeliveryTimeTo = DLI.DATE_TO,
    PaymentInfo = DLI.PAYMENT_INFO,
    EntraceInfo = DLI.ENTRANCE_INFO,
    Status = DLI.STATUS,
    Comment = DLI.COMMENT
FROM dbo.DELIVERY_LIST AS DL
	JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DELIVERY_LIST = DL.ID_DELIVERY_LIST
	JOIN dbo.INTERFIRM_MOVING AS M ON M.ID_INTERFIRM_MOVING_GLOBAL = DLI.ID_DOCUMENT
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = M.ID_CONTRACTOR_TO
WHERE DL.ID_DELIVERY_LIST = @idDeliveryList
", new { idDeliveryList }).ToArray();
			}
		}

		/// <summary>
		/// Expects the contractor columns under the CONTRACTOR_TO_ prefix. Id stays at its default
		/// because these rows are not yet list items. The window runs from today's midnight to
		/// 23:59:59 of the same day.
		/// </summary>
		public IList<IDeliveryListDocument> ConvertFromDataRows(IEnumerable<DataRow> rows)
		{
			return rows
				.Select(row =>
					new DeliveryListDocument
					{
						IdDocument = row.GetGuid("ID_INTERFIRM_MOVING_GLOBAL"),
						Address = row.GetString("CONTRACTOR_TO_ADDRESS"),
						Barcode = row.GetString("BARCODE"),
						DateCreated = row.GetDate("DATE"),
						Name = row.GetString("MNEMOCODE"),
						Phone = row.GetString("CONTRACTOR_TO_PHONE"),
						Recipient = row.GetString("CONTRACTOR_TO_NAME"),
						Sum = row.GetDecimal("SUM_SUPPLIER"),
						DeliveryTimeFrom = DateTime.Today,
                        DeliveryTimeTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59)
					})
				.Cast<IDeliveryListDocument>()
				.ToList();
		}

		public IDeliveryListDocument GetDocumentByBarcode(string barcode, SqlConnection connection = null, SqlTransaction transaction = null)
		{
			using (var connection2 = new SqlConnection(_connectionString))
			{
				connection2.OpenConnection();
				// The first half keeps a processed (PROC) moving with sent goods when a joined
				// item row has no active list. That can still happen for a moving that also sits
				// on an active list, for example through an item whose status is -1. EXCEPT
				// removes every moving that has any item with status other than -1 on a list with
				// status other than -1, and it also collapses duplicate join rows.
				// QuerySingleOrDefault gives null when no row remains.
				var document = connection2.QuerySingleOrDefault<DeliveryListDocument>(@"
SELECT 
	IdDocument = M.ID_INTERFIRM_MOVING_GLOBAL,
    Barcode = M.BARCODE,
    Address = C.ADDRESS,
    DateCreated = M.DATE,
    Name = M.MNEMOCODE,
    Phone = C.PHONE,
    Recipient = C.NAME,
    [Sum] = M.SUM_SUPPLIER
FROM dbo.INTERFIRM_MOVING AS M
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = M.ID_CONTRACTOR_TO
    LEFT JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DOCUMENT = M.ID_INTERFIRM_MOVING_GLOBAL AND DLI.STATUS <> -1
	LEFT JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = DLI.ID_DELIVERY_LIST AND DL.STATUS <> -1
WHERE M.BARCODE = @barcode
	AND DL.ID_DELIVERY_LIST IS NULL
    AND M.DOCUMENT_STATE = 'PROC'
    AND M.GOODS_SENT = 1
EXCEPT
SELECT 
	IdDocument = M.ID_INTERFIRM_MOVING_GLOBAL,
    Barcode = M.BARCODE,
    Address = C.ADDRESS,
    DateCreated = M.DATE,
    Name = M.MNEMOCODE,
    Phone = C.PHONE,
    Recipient = C.NAME,
    [Sum] = M.SUM_SUPPLIER
FROM dbo.INTERFIRM_MOVING AS M
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = M.ID_CONTRACTOR_TO
    JOIN dbo.DELIVERY_LIST_ITEM AS DLI ON DLI.ID_DOCUMENT = M.ID_INTERFIRM_MOVING_GLOBAL AND DLI.STATUS <> -1
	JOIN dbo.DELIVERY_LIST AS DL ON DL.ID_DELIVERY_LIST = DLI.ID_DELIVERY_LIST AND DL.STATUS <> -1
WHERE M.BARCODE = @barcode", new { barcode });

			    // The window is set only for a found document; null is returned as is.
			    if(document != null)
			    {
                    document.DeliveryTimeFrom = DateTime.Today;
                    document.DeliveryTimeTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
                }
                return document;
            }
		}

        public IEnumerable<IDeliveryListDocumentForReturn> GetDocumentsForReturn(Guid idDeliveryList)
        {
            // The iterator is deferred, so LoadItems runs only when enumeration starts, and it
            // runs again on every enumeration. Items whose status converts to -1 are skipped.
            var items = LoadItems(idDeliveryList)
                .Where(x => (int)x.Status != -1);
            foreach (var item in items)
            {
                yield return new DeliveryListDocumentForReturn(item);
            }
        }
	}
}
