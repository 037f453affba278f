/*
 * Loads rows of INTERFIRM_MOVING with sender and recipient contractors, source and target stores
 * and the GoodsSent value, and maps them to MovingBetweenUnits objects. The sender is the
 * contractor owning the source main store, while the recipient is read directly from
 * ID_CONTRACTOR_TO. GetById returns one moving by global id, and GetByDate returns all movings
 * whose DATE lies in an inclusive range; each runs over its own connection.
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
    /// Implements its own interface and the generic document interface with the same two lookups.
    /// </summary>
    public class MovingBetweenUnitsDataManager : IMovingBetweenUnitsDataManager, IDocumentDataManager<MovingBetweenUnits>
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;
        private const string Query = @"
                SELECT 
                    im.ID_INTERFIRM_MOVING_GLOBAL AS Id,
                    im.MNEMOCODE AS Number,
                    im.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    im.GOODS_SENT AS GoodsSent
                FROM 
                    dbo.INTERFIRM_MOVING im
                    JOIN dbo.STORE fs ON fs.ID_STORE = im.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = im.ID_CONTRACTOR_TO
                    LEFT JOIN dbo.STORE ts ON ts.ID_STORE = im.ID_STORE_TO_MAIN";
       
        /// <summary>
        /// Throws when mapper is null. A null provider falls back to
        /// ConnectionStringProvider.Current.
        /// </summary>
        public MovingBetweenUnitsDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null) throw new ArgumentNullException(nameof(mapper));
            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
        
        public MovingBetweenUnits GetById(Guid movingBetweenUnitsId)
        {
            MovingBetweenUnits movingBetweenUnits;
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // The target store is joined with LEFT JOIN, so a moving without a target main
                // store is still returned, just with no target store id. This differs from the
                // acceptance act query, where both stores are required. The source store and both
                // contractors use inner joins and must exist.
                var detailDtos = con.QueryFirstOrDefault<MovingBetweenUnitsDto>(@"
                SELECT 
                    im.ID_INTERFIRM_MOVING_GLOBAL AS Id,
                    im.MNEMOCODE AS Number,
                    im.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    im.GOODS_SENT AS GoodsSent
                FROM 
                    dbo.INTERFIRM_MOVING im
                    JOIN dbo.STORE fs ON fs.ID_STORE = im.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = im.ID_CONTRACTOR_TO
                    LEFT JOIN dbo.STORE ts ON ts.ID_STORE = im.ID_STORE_TO_MAIN WHERE im.ID_INTERFIRM_MOVING_GLOBAL = @movingBetweenUnitsId", new { movingBetweenUnitsId });
                // When no row matches, the dto is null and is passed to the mapper as is.
                movingBetweenUnits = mapper.Map<MovingBetweenUnits>(detailDtos);
            }

            return movingBetweenUnits;
        }

        public List<MovingBetweenUnits> GetByDate(DateTime startDate, DateTime endDate)
        {
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Uses the same select as GetById but with a date filter. BETWEEN keeps both
                // bounds, so an endDate at midnight drops movings later that day if DATE holds a
                // time.
                var detailDtos = con.Query<MovingBetweenUnitsDto>(@"
                SELECT 
                    im.ID_INTERFIRM_MOVING_GLOBAL AS Id,
                    im.MNEMOCODE AS Number,
                    im.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    im.GOODS_SENT AS GoodsSent
                FROM 
                    dbo.INTERFIRM_MOVING im
                    JOIN dbo.STORE fs ON fs.ID_STORE = im.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = im.ID_CONTRACTOR_TO
                    LEFT JOIN dbo.STORE ts ON ts.ID_STORE = im.ID_STORE_TO_MAIN WHERE im.DATE BETWEEN @startDate AND @endDate", new { startDate, endDate }).ToList();
                // An empty query result maps to an empty list.
                return mapper.Map<List<MovingBetweenUnits>>(detailDtos);
            }
        }
    }
}
