/*
 * Loads movement documents from dbo.MOVEMENT, either one by its global id or all of them in a date
 * range, and maps them to the Moving model through AutoMapper. Sender and recipient are both taken
 * through stores: the source and destination store rows give the global store ids, and the
 * contractor that owns each store gives the contractor global id. Each call opens its own
 * SqlConnection from the connection string provider.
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
    public class MovingDataManager : IMovingDataManager
    {
        private const string Query = @"
                SELECT 
                    m.ID_MOVEMENT_GLOBAL AS Id,
                    m.MNEMOCODE AS Number,
                    m.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.MOVEMENT m
                    JOIN dbo.STORE fs ON fs.ID_STORE = m.ID_STORE_FROM
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = m.ID_STORE_TO
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR";

        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        /// <summary>
        /// The mapper is checked up front so a missing one fails at construction. A null provider
        /// falls back to ConnectionStringProvider.Current.
        /// </summary>
        public MovingDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public Moving GetById(Guid movingId)
        {
            MovingDto dto;
            Moving model;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // All four joins are inner joins. If a movement's source or destination store, or
                // either store's contractor, has no matching row, the movement yields no row, and
                // dto is then null when it reaches the mapper.
                dto = connection.QueryFirstOrDefault<MovingDto>(@"
                SELECT 
                    m.ID_MOVEMENT_GLOBAL AS Id,
                    m.MNEMOCODE AS Number,
                    m.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.MOVEMENT m
                    JOIN dbo.STORE fs ON fs.ID_STORE = m.ID_STORE_FROM
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = m.ID_STORE_TO
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE m.ID_MOVEMENT_GLOBAL = @movingId", new { movingId = movingId });

                model = mapper.Map<Moving>(dto);
            }

            return model;
        }

        public List<Moving> GetByDate(DateTime startDate, DateTime endDate)
        {
            List<MovingDto> dtos;
            List<Moving> models;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both ends, so rows whose DATE equals startDate or endDate are
                // returned. When start and end are equal, only rows at exactly that value match.
                // AsList gives a List<MovingDto> for the mapper, and when nothing matches it is an
                // empty list, not null.
                dtos = connection.Query<MovingDto>(@"
                SELECT 
                    m.ID_MOVEMENT_GLOBAL AS Id,
                    m.MNEMOCODE AS Number,
                    m.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId
                FROM 
                    dbo.MOVEMENT m
                    JOIN dbo.STORE fs ON fs.ID_STORE = m.ID_STORE_FROM
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = m.ID_STORE_TO
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE m.DATE BETWEEN @startDate AND @endDate", new { startDate = startDate, endDate = endDate }).AsList();

                // The whole list is converted in one call. Its order is whatever order the query
                // returned, since the query has no ORDER BY.
                models = mapper.Map<List<Moving>>(dtos);
            }

            return models;
        }
    }
}
