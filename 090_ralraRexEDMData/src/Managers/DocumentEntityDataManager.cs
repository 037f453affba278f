/*
 * Reads and writes rows of dbo.EDM_DOCUMENT_ENTITY, converting between the DocumentEntity model
 * and DocumentEntityDto through the injected AutoMapper instance. Each method opens its own
 * SqlConnection from the shared connection string provider, so no connection or transaction lives
 * between calls. Reads find a row by its document id, while writes choose between update and
 * insert by the row's own id.
 */
using System;
using System.Data.SqlClient;
using AutoMapper;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class DocumentEntityDataManager : IDocumentEntityDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;
        private readonly IMapper mapper;

        /// <summary>
        /// The mapper is checked here, so a missing one fails at construction rather than on the
        /// first call. A null provider falls back to ConnectionStringProvider.Current, whose
        /// connection string is then read afresh on every call.
        /// </summary>
        public DocumentEntityDataManager(IMapper mapper, IConnectionStringProvider connectionStringProvider = null)
        {
            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.mapper = mapper;
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public DocumentEntity GetByDocumentId(Guid documentId)
        {
            DocumentEntityDto dto;
            DocumentEntity model;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // Each column is aliased to a DTO property name so Dapper can fill
                // DocumentEntityDto by name. When no row has this document id, dto is null and
                // that null goes to the mapper. If several rows match, Dapper takes the first one
                // the server returns, and without ORDER BY that choice is not fixed.
                dto = connection.QueryFirstOrDefault<DocumentEntityDto>(@"
                SELECT 
                    ID_EDM_DOCUMENT_ENTITY AS Id,
                    ID_DOCUMENT AS DocumentId,
                    DOCUMENT_TYPE AS DocumentType,
                    EXTERNAL_ID AS ExternalId,
                    STATUS AS Status,
                    COMMENT AS Comment,
                    SIGNER AS Signer,
                    ERROR AS Error,
                    ID_USER AS UserId
                FROM 
                    dbo.EDM_DOCUMENT_ENTITY
                WHERE 
                    ID_DOCUMENT = @documentId", new { documentId = documentId });

                model = mapper.Map<DocumentEntity>(dto);
            }

            return model;
        }

        public void AddOrUpdate(DocumentEntity documentEntity)
        {
            if (documentEntity == null)
            {
                throw new ArgumentNullException("documentEntity");
            }

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // Dapper binds the DTO's public properties to the @-parameters by name, so Id,
                // DocumentId and the rest must exist on DocumentEntityDto with those names.
                var documentEntityDto = mapper.Map<DocumentEntityDto>(documentEntity);

                // The existence test keys on Id, not DocumentId. A known Id rewrites every column
                // of that row, null properties included, and an unknown Id inserts a new row.
                connection.Execute(@"
                IF EXISTS (SELECT 1 FROM dbo.EDM_DOCUMENT_ENTITY WHERE ID_EDM_DOCUMENT_ENTITY = @Id)
                    UPDATE dbo.EDM_DOCUMENT_ENTITY SET
                        ID_EDM_DOCUMENT_ENTITY = @Id,
                        ID_DOCUMENT = @DocumentId,
                        DOCUMENT_TYPE = @DocumentType,
                        EXTERNAL_ID = @ExternalId,
                        STATUS = @Status,
                        COMMENT = @Comment,
                        SIGNER = @Signer,
                        ERROR = @Error,
                        ID_USER = @UserId
                    WHERE 
                        ID_EDM_DOCUMENT_ENTITY = @Id
                ELSE
                    INSERT INTO dbo.EDM_DOCUMENT_ENTITY (
                        ID_EDM_DOCUMENT_ENTITY,
                        ID_DOCUMENT,
                        DOCUMENT_TYPE,
                        EXTERNAL_ID,
                        STATUS,
                        COMMENT,
                        SIGNER,
                        ERROR,
                        ID_USER)
                    VALUES (
                        @Id,
                        @DocumentId,
                        @DocumentType,
                        @ExternalId,
                        @Status,
                        @Comment,
                        @Signer,
                        @Error,
                        @UserId)", documentEntityDto);
            }
        }
    }
}
