/*
 * Loads incoming invoices from the INVOICE table together with the global ids of the supplier, the
 * receiving store and that store's contractor, and maps them to IncomingInvoice objects. GetById
 * returns one invoice by its global id, and GetByDate returns all invoices whose document date
 * falls in a range. Both open a fresh connection per call and use the same select and joins,
 * differing only in the WHERE clause.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    /// <summary>
    /// Serves both the invoice-specific interface and the generic document interface with the same
    /// two lookups.
    /// </summary>
    public class IncomingInvoiceDataManager : IIncomingInvoiceDataManager, IDocumentDataManager<IncomingInvoice>
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;
        private const string Query = @"
                SELECT 
                    i.ID_INVOICE_GLOBAL AS [Id],
                    i.INCOMING_NUMBER AS [Number],
                    i.INCOMING_DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    ts.ID_STORE_GLOBAL AS [RecipientStoreId],
                    i.DOCUMENT_DATE AS [DocumentDate]
                FROM 
                    dbo.INVOICE i
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = i.ID_CONTRACTOR_SUPPLIER
                    JOIN dbo.STORE ts ON ts.ID_STORE = i.ID_STORE
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR";
       
        /// <summary>
        /// A mapper is required. A missing connection provider falls back to
        /// ConnectionStringProvider.Current.
        /// </summary>
        public IncomingInvoiceDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null) throw new ArgumentNullException(nameof(mapper));
            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
        
        public IncomingInvoice GetById(Guid incomingInvoiceId)
        {
            IncomingInvoice incomingInvoice;
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Number and Date come from the incoming number and incoming date, while
                // DocumentDate is a separate column. Because all three joins are inner, an invoice
                // lacking a supplier, a store or a store owner is not found.
                var detailDtos = con.QueryFirstOrDefault<IncomingInvoiceDto>(@"
                SELECT 
                    i.ID_INVOICE_GLOBAL AS [Id],
                    i.INCOMING_NUMBER AS [Number],
                    i.INCOMING_DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    ts.ID_STORE_GLOBAL AS [RecipientStoreId],
                    i.DOCUMENT_DATE AS [DocumentDate]
                FROM 
                    dbo.INVOICE i
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = i.ID_CONTRACTOR_SUPPLIER
                    JOIN dbo.STORE ts ON ts.ID_STORE = i.ID_STORE
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE i.ID_INVOICE_GLOBAL = @incomingInvoiceId", new { incomingInvoiceId });
                // When no row matches, the dto is null and is passed to the mapper as is.
                incomingInvoice = mapper.Map<IncomingInvoice>(detailDtos);
            }

            return incomingInvoice;
        }

        public List<IncomingInvoice> GetByDate(DateTime startDate, DateTime endDate)
        {
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both ends and filters on DOCUMENT_DATE, not on the
                // INCOMING_DATE returned as Date. An endDate at midnight therefore drops rows with
                // a later time on that day.
                var detailDtos = con.Query<IncomingInvoiceDto>(@"
                SELECT 
                    i.ID_INVOICE_GLOBAL AS [Id],
                    i.INCOMING_NUMBER AS [Number],
                    i.INCOMING_DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    ts.ID_STORE_GLOBAL AS [RecipientStoreId],
                    i.DOCUMENT_DATE AS [DocumentDate]
                FROM 
                    dbo.INVOICE i
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = i.ID_CONTRACTOR_SUPPLIER
                    JOIN dbo.STORE ts ON ts.ID_STORE = i.ID_STORE
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE i.DOCUMENT_DATE BETWEEN @startDate AND @endDate", new { startDate, endDate }).ToList();
                // An empty query result maps to an empty list.
                return mapper.Map<List<IncomingInvoice>>(detailDtos);
            }
        }
    }
}
