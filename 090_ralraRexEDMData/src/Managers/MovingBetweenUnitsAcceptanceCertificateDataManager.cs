/*
 * Loads rows of INTERFIRM_MOVING_ACCEPTANCE_ACT with their source and target stores and the
 * contractors owning those stores, and maps them to MovingBetweenUnitsAcceptanceCertificate
 * objects. Each act carries the global id of its moving document as MovingBetweenUnitsId, which
 * links it to the records read by MovingBetweenUnitsDataManager. GetById fetches one act by global
 * id, and GetByDate fetches all acts whose DATE lies in an inclusive range; each call uses its own
 * connection.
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
    /// Implements the specific interface and the generic document interface with the same two
    /// lookups.
    /// </summary>
    public class MovingBetweenUnitsAcceptanceCertificateDataManager : IMovingBetweenUnitsAcceptanceCertificateDataManager, IDocumentDataManager<MovingBetweenUnitsAcceptanceCertificate>
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;
        private const string Query = @"
                SELECT 
                    imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL AS Id,
                    imaa.MNEMOCODE AS Number,
                    imaa.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    imaa.ID_INTERFIRM_MOVING_GLOBAL AS MovingBetweenUnitsId
                FROM 
                    dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT imaa
                    JOIN dbo.STORE fs ON fs.ID_STORE = imaa.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = imaa.ID_STORE_TO_MAIN
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR";
       
        /// <summary>
        /// Throws when mapper is null. A null provider falls back to
        /// ConnectionStringProvider.Current.
        /// </summary>
        public MovingBetweenUnitsAcceptanceCertificateDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null) throw new ArgumentNullException(nameof(mapper));
            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
        
        public MovingBetweenUnitsAcceptanceCertificate GetById(Guid movingBetweenUnitsAcceptanceCertificateId)
        {
            MovingBetweenUnitsAcceptanceCertificate movingBetweenUnitsAcceptanceCertificate;
            // The connection lives only for the query and the mapping, and it is disposed before
            // the result is returned.
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Sender and recipient are not stored on the act: each is the contractor that owns
                // the source or target main store, reached through STORE. MNEMOCODE is exposed as
                // Number. All joins are inner, so an act whose store or store owner is missing
                // returns no row.
                var detailDtos = con.QueryFirstOrDefault<MovingBetweenUnitsAcceptanceCertificateDto>(@"
                SELECT 
                    imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL AS Id,
                    imaa.MNEMOCODE AS Number,
                    imaa.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    imaa.ID_INTERFIRM_MOVING_GLOBAL AS MovingBetweenUnitsId
                FROM 
                    dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT imaa
                    JOIN dbo.STORE fs ON fs.ID_STORE = imaa.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = imaa.ID_STORE_TO_MAIN
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL = @movingBetweenUnitsAcceptanceCertificateId", new { movingBetweenUnitsAcceptanceCertificateId });
                // With no matching row the dto is null and goes to the mapper unchanged, so the
                // mapper configuration decides the result.
                movingBetweenUnitsAcceptanceCertificate = mapper.Map<MovingBetweenUnitsAcceptanceCertificate>(detailDtos);
            }

            return movingBetweenUnitsAcceptanceCertificate;
        }

        public List<MovingBetweenUnitsAcceptanceCertificate> GetByDate(DateTime startDate, DateTime endDate)
        {
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // BETWEEN includes both bounds, so acts dated exactly startDate or endDate are
                // returned. An endDate at midnight excludes acts later that same day if DATE
                // carries a time.
                var detailDtos = con.Query<MovingBetweenUnitsAcceptanceCertificateDto>(@"
                SELECT 
                    imaa.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL AS Id,
                    imaa.MNEMOCODE AS Number,
                    imaa.DATE AS Date,
                    fc.ID_CONTRACTOR_GLOBAL AS SenderId,
                    tc.ID_CONTRACTOR_GLOBAL AS RecipientId,
                    fs.ID_STORE_GLOBAL AS SenderStoreId,
                    ts.ID_STORE_GLOBAL AS RecipientStoreId,
                    imaa.ID_INTERFIRM_MOVING_GLOBAL AS MovingBetweenUnitsId
                FROM 
                    dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT imaa
                    JOIN dbo.STORE fs ON fs.ID_STORE = imaa.ID_STORE_FROM_MAIN
                    JOIN dbo.CONTRACTOR fc ON fc.ID_CONTRACTOR = fs.ID_CONTRACTOR
                    JOIN dbo.STORE ts ON ts.ID_STORE = imaa.ID_STORE_TO_MAIN
                    JOIN dbo.CONTRACTOR tc ON tc.ID_CONTRACTOR = ts.ID_CONTRACTOR WHERE imaa.DATE BETWEEN @startDate AND @endDate", new { startDate, endDate }).ToList();
                // An empty query result maps to an empty list.
                return mapper.Map<List<MovingBetweenUnitsAcceptanceCertificate>>(detailDtos);
            }
        }
    }
}
