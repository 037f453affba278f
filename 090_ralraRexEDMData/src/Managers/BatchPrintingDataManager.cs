/*
 * Reads the default batch-printing setup for a document type from SQL Server and maps it to
 * BatchPrinting objects with AutoMapper. DocumentTypeConverter first turns the document type into
 * a plugin code, and that code selects the packet. Each item of that packet becomes one row and
 * one mapped object. Every call opens and disposes its own connection, so the manager keeps no
 * state beyond the mapper and the connection provider.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Models.Converters;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class BatchPrintingDataManager : IBatchPrintingDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;
        
        public BatchPrintingDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null) throw new ArgumentNullException(nameof(mapper));
            this.mapper = mapper;
            // Without an explicit provider, the shared ConnectionStringProvider.Current is used.
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public List<BatchPrinting> GetByDocumentType(DocumentType documentType)
        {
            using (var con = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                	// Only packets with IS_DEFAULT = 1 qualify. The column aliases must match
                	// BatchPrintingDto property names, since Dapper binds columns by name.
                	var detailDtos = con.Query<BatchPrintingDto>(@"
                SELECT 
                    bpp.DATA_FORMAT AS ReportFormat,
                    bppi.META_REPORT_TYPE_NAME AS DllName,
                    bppi.DEFAULT_PARAMS AS DefaultParameters
                FROM 
                    dbo.BATCH_PRINTING_PACKET bpp
                    JOIN dbo.BATCH_PRINTING_PACKET_ITEM bppi ON bppi.ID_BATCH_PRINTING_PACKET = bpp.ID_BATCH_PRINTING_PACKET
                WHERE 
                    bpp.PLUGIN_CODE = @Code AND
                    bpp.IS_DEFAULT = 1", new { Code = new DocumentTypeConverter().ConvertToBatchPrintingCode(documentType) }).ToList();
                // An empty query result maps to an empty list.
                return mapper.Map<List<BatchPrinting>>(detailDtos);
            }
        }
    }
}
