/*
 * Loads outgoing invoices from dbo.INVOICE_OUT, either one by its global id or all of them in a
 * date range, and maps them to the SalesInvoice model through AutoMapper. The sender contractor is
 * found through the invoice's store, as that store's owning contractor, while the recipient
 * contractor comes straight from ID_CONTRACTOR_TO. Only the sender store is returned. Each call
 * opens its own connection from the connection string provider.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using AutoMapper;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class SalesInvoiceDataManager : ISalesInvoiceDataManager
    {
        private const string Query = @"
                SELECT 
                    [io].ID_INVOICE_OUT_GLOBAL AS [Id],
                    [io].MNEMOCODE AS [Number],
                    [io].DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    fs.ID_STORE_GLOBAL AS [SenderStoreId]
                FROM 
                    dbo.INVOICE_OUT [io]
                    JOIN dbo.STORE fs ON fs.ID_STORE = [io].ID_STORE
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = [io].ID_CONTRACTOR_TO";

        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        /// <summary>
        /// The mapper is checked up front so a missing one fails at construction. A null provider
        /// falls back to ConnectionStringProvider.Current.
        /// </summary>
        public SalesInvoiceDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public SalesInvoice GetById(Guid salesInvoiceId)
        {
            SalesInvoiceDto dto;
            SalesInvoice model;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // The inner joins drop an invoice whose store, that store's contractor, or whose
                // recipient contractor has no matching row. For such an invoice, as for an unknown
                // id, dto is null when it is passed to the mapper.
                dto = connection.QueryFirstOrDefault<SalesInvoiceDto>(@"
                SELECT 
                    [io].ID_INVOICE_OUT_GLOBAL AS [Id],
                    [io].MNEMOCODE AS [Number],
                    [io].DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    fs.ID_STORE_GLOBAL AS [SenderStoreId]
                FROM 
                    dbo.INVOICE_OUT [io]
                    JOIN dbo.STORE fs ON fs.ID_STORE = [io].ID_STORE
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = [io].ID_CONTRACTOR_TO WHERE io.ID_INVOICE_OUT_GLOBAL = @salesInvoiceId", new { salesInvoiceId = salesInvoiceId });

                model = mapper.Map<SalesInvoice>(dto);
            }

            return model;
        }

        public List<SalesInvoice> GetByDate(DateTime startDate, DateTime endDate)
        {
            List<SalesInvoiceDto> dtos;
            List<SalesInvoice> models;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both bounds, so invoices dated exactly startDate or endDate are
                // returned. Equal bounds match only that exact value. When nothing matches, AsList
                // returns an empty list, not null.
                dtos = connection.Query<SalesInvoiceDto>(@"
                SELECT 
                    [io].ID_INVOICE_OUT_GLOBAL AS [Id],
                    [io].MNEMOCODE AS [Number],
                    [io].DATE AS [Date],
                    fc.ID_CONTRACTOR_GLOBAL AS [SenderId],
                    tc.ID_CONTRACTOR_GLOBAL AS [RecipientId],
                    fs.ID_STORE_GLOBAL AS [SenderStoreId]
                FROM 
                    dbo.INVOICE_OUT [io]
                    JOIN dbo.STORE fs ON fs.ID_STORE = [io].ID_STORE
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = [io].ID_CONTRACTOR_TO WHERE io.DATE BETWEEN @startDate AND @endDate", new { startDate = startDate, endDate = endDate }).AsList();

                // The list is converted in one call and keeps the query's order, which has no
                // ORDER BY behind it.
                models = mapper.Map<List<SalesInvoice>>(dtos);
            }

            return models;
        }
    }
}
