/*
 * Loads return-from-buyer acts from dbo.ACT_RETURN_TO_BUYER, either one by its global id or all of
 * them in a date range, and maps them to the ReturnFromBuyer model through AutoMapper. The act row
 * holds both contractors directly in ID_CONTRACTOR_FROM and ID_CONTRACTOR_TO. Of the stores it
 * joins only the destination one, so the result carries RecipientStoreId and no sender store. Each
 * call opens its own connection from the connection string provider.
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
    public class ReturnFromBuyerDataManager : IReturnFromBuyerDataManager
    {
        private const string Query = @"
                SELECT 
                    artb.ID_ACT_RETURN_TO_BUYER_GLOBAL AS Id,
                    artb.MNEMOCODE AS Number,
                    artb.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.ACT_RETURN_TO_BUYER artb
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artb.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artb.ID_CONTRACTOR_TO
                    JOIN dbo.STORE ts ON ts.ID_STORE = artb.ID_STORE_TO";

        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        /// <summary>
        /// The mapper is checked up front so a missing one fails at construction. A null provider
        /// falls back to ConnectionStringProvider.Current.
        /// </summary>
        public ReturnFromBuyerDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public ReturnFromBuyer GetById(Guid returnFromBuyerId)
        {
            ReturnFromBuyerDto dto;
            ReturnFromBuyer model;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // The inner joins drop any act whose from-contractor, to-contractor or destination
                // store has no matching row. In that case, as with an unknown id, dto is null when
                // it is passed to the mapper.
                dto = connection.QueryFirstOrDefault<ReturnFromBuyerDto>(@"
                SELECT 
                    artb.ID_ACT_RETURN_TO_BUYER_GLOBAL AS Id,
                    artb.MNEMOCODE AS Number,
                    artb.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.ACT_RETURN_TO_BUYER artb
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artb.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artb.ID_CONTRACTOR_TO
                    JOIN dbo.STORE ts ON ts.ID_STORE = artb.ID_STORE_TO WHERE artb.ID_ACT_RETURN_TO_BUYER_GLOBAL = @returnFromBuyerId", new { returnFromBuyerId = returnFromBuyerId });

                model = mapper.Map<ReturnFromBuyer>(dto);
            }

            return model;
        }

        public List<ReturnFromBuyer> GetByDate(DateTime startDate, DateTime endDate)
        {
            List<ReturnFromBuyerDto> dtos;
            List<ReturnFromBuyer> models;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both ends, so an act dated exactly startDate or endDate is
                // returned. With equal bounds, only acts at that exact value match. When nothing
                // matches, AsList yields an empty list rather than null.
                dtos = connection.Query<ReturnFromBuyerDto>(@"
                SELECT 
                    artb.ID_ACT_RETURN_TO_BUYER_GLOBAL AS Id,
                    artb.MNEMOCODE AS Number,
                    artb.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.ACT_RETURN_TO_BUYER artb
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = artb.ID_CONTRACTOR_FROM
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = artb.ID_CONTRACTOR_TO
                    JOIN dbo.STORE ts ON ts.ID_STORE = artb.ID_STORE_TO WHERE artb.DATE BETWEEN @startDate AND @endDate", new { startDate = startDate, endDate = endDate }).AsList();

                // The list is converted in one call and keeps the query's order, which has no
                // ORDER BY behind it.
                models = mapper.Map<List<ReturnFromBuyer>>(dtos);
            }

            return models;
        }
    }
}
