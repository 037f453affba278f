/*
 * Loads return-to-supplier acts from dbo.ACT_RETURN_TO_CONTRACTOR, either one by its global id or
 * all of them in a date range, and maps them to the ReturnToSupplier model through AutoMapper.
 * Both contractors come straight from the act's ID_CONTRACTOR_FROM and ID_CONTRACTOR_TO columns.
 * The only store is the one in ID_STORE, which is reported as SenderStoreId, so the result has no
 * recipient store. Each call opens its own connection from the connection string provider.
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
    public class ReturnToSupplierDataManager : IReturnToSupplierDataManager
    {
        private const string Query = @"
                SELECT 
                    artc.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL AS Id,
                    artc.MNEMOCODE AS Number,
                    artc.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId
                FROM 
                    dbo.ACT_RETURN_TO_CONTRACTOR artc
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artc.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artc.ID_CONTRACTOR_TO
                    JOIN dbo.STORE fs ON fs.ID_STORE = artc.ID_STORE";

        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        /// <summary>
        /// The mapper is checked up front so a missing one fails at construction. A null provider
        /// falls back to ConnectionStringProvider.Current.
        /// </summary>
        public ReturnToSupplierDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public ReturnToSupplier GetById(Guid returnToSupplierId)
        {
            ReturnToSupplierDto dto;
            ReturnToSupplier model;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // Because the joins are inner joins, an act whose either contractor or whose store
                // has no matching row is not returned. For such an act, as for an unknown id, dto
                // is null when it reaches the mapper.
                dto = connection.QueryFirstOrDefault<ReturnToSupplierDto>(@"
                SELECT 
                    artc.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL AS Id,
                    artc.MNEMOCODE AS Number,
                    artc.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId
                FROM 
                    dbo.ACT_RETURN_TO_CONTRACTOR artc
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artc.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artc.ID_CONTRACTOR_TO
                    JOIN dbo.STORE fs ON fs.ID_STORE = artc.ID_STORE WHERE artc.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL = @returnToSupplierId", new { returnToSupplierId = returnToSupplierId });

                model = mapper.Map<ReturnToSupplier>(dto);
            }

            return model;
        }

        public List<ReturnToSupplier> GetByDate(DateTime startDate, DateTime endDate)
        {
            List<ReturnToSupplierDto> dtos;
            List<ReturnToSupplier> models;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both bounds, so acts dated exactly startDate or endDate are
                // included. Equal bounds match only that exact value. When nothing matches, AsList
                // returns an empty list, not null.
                dtos = connection.Query<ReturnToSupplierDto>(@"
                SELECT 
                    artc.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL AS Id,
                    artc.MNEMOCODE AS Number,
                    artc.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId
                FROM 
                    dbo.ACT_RETURN_TO_CONTRACTOR artc
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artc.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artc.ID_CONTRACTOR_TO
                    JOIN dbo.STORE fs ON fs.ID_STORE = artc.ID_STORE WHERE artc.DATE BETWEEN @startDate AND @endDate", new { startDate = startDate, endDate = endDate }).AsList();

                // The list is converted in one call and keeps the query's order, which has no
                // ORDER BY behind it.
                models = mapper.Map<List<ReturnToSupplier>>(dtos);
            }

            return models;
        }
    }
}
