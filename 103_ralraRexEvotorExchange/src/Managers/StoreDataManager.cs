/*
 * Keeps the EVOTOR_STORE table in SQL Server through Dapper, opening a new connection per call.
 * Reads share getAllStoresQuery with a WHERE appended. AddOrUpdate matches rows by external id,
 * while Delete and the Update methods address a row by its Guid and set one column each. Deletion
 * only stamps DELETED, so GetAll hides such rows while GetById and GetByExternalId still return
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Models;
using ralraRex.MetaData.Server;

namespace ralraRex.Evotor.Exchange.Managers
{
    public class StoreDataManager : IStoreDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;

        public StoreDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        private const string getAllStoresQuery = @"
SELECT
    ID_EVOTOR_STORE AS Id,
    EXTERNAL_ID AS ExternalId,
    NAME AS Name,
    ADDRESS AS Address,
    ID_STORE AS F3TailStoreId,
    LAST_IMPORT_EVOTOR_DOCUMENT_DATE AS LastImportDocumentDate,
    LAST_EXPORT_DATABASE_TIMESTAMP AS LastExportTimestamp,
    DELETED AS Deleted
FROM
    dbo.EVOTOR_STORE";


        /// <summary>
        /// Returns null when no row has this Guid.
        /// </summary>
        public StoreProjection GetById(Guid id)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                return connection.QuerySingleOrDefault<StoreProjection>(getAllStoresQuery + " WHERE ID_EVOTOR_STORE = @id", new { id });
            }
        }

        /// <summary>
        /// Returns null when nothing matches; QuerySingleOrDefault throws if two rows share the
        /// external id.
        /// </summary>
        public StoreProjection GetByExternalId(string externalId)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                return connection.QuerySingleOrDefault<StoreProjection>(getAllStoresQuery + " WHERE EXTERNAL_ID = @externalId", new { externalId });
            }
        }

        public List<StoreProjection> GetAll()
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                return connection.Query<StoreProjection>(getAllStoresQuery + " WHERE DELETED IS NULL").ToList();
            }
        }
            
        /// <summary>
        /// Dapper runs the statement once per list element, each in its own autocommit, so a
        /// failure leaves earlier rows saved, and an empty list runs nothing. An existing row keeps
        /// its Guid, ID_STORE, last import date and export timestamp. DELETED is overwritten from
        /// the projection, so a null value restores a deleted store.
        /// </summary>
        public void AddOrUpdate(List<StoreProjection> stores)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Execute(@"
IF EXISTS (SELECT * FROM dbo.EVOTOR_STORE WHERE EXTERNAL_ID = @ExternalId)
    UPDATE dbo.EVOTOR_STORE SET
        NAME = @Name,
        ADDRESS = @Address,
        DELETED = @Deleted
    WHERE 
        EXTERNAL_ID = @ExternalId
ELSE
    INSERT INTO dbo.EVOTOR_STORE (
        ID_EVOTOR_STORE,
        EXTERNAL_ID,
        NAME,
        ADDRESS,
        DELETED)
    VALUES (
        @Id,
        @ExternalId,
        @Name,
        @Address,
        @Deleted)", stores);
            }
        }

        /// <summary>
        /// Soft delete: DELETED gets the server's current time, no row is removed, and an unknown
        /// id changes nothing.
        /// </summary>
        public void Delete(Guid id)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Execute(@"UPDATE dbo.EVOTOR_STORE SET DELETED = GETDATE() WHERE ID_EVOTOR_STORE = @id", new { id });
            }
        }

        /// <summary>
        /// ID_STORE is never written by AddOrUpdate, so this is the only way here to link the store
        /// to a local store id.
        /// </summary>
        public void UpdateF3TailStore(Guid id, long f3TailStoreId)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Execute("UPDATE dbo.EVOTOR_STORE SET ID_STORE = @f3TailStoreId WHERE ID_EVOTOR_STORE = @id", new { f3TailStoreId, id });
            }
        }

        public void UpdateLastImportDocumentDate(Guid id, DateTime lastImportDocumentDate)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Execute("UPDATE dbo.EVOTOR_STORE SET LAST_IMPORT_EVOTOR_DOCUMENT_DATE = @lastImportDocumentDate WHERE ID_EVOTOR_STORE = @id", new { lastImportDocumentDate, id });
            }            
        }

        /// <summary>
        /// As with the other single-column updates, nothing happens if no row has this Guid.
        /// </summary>
        public void UpdateLastExportTimestamp(Guid id, long lastExportTimestamp)
        {
            using (var connection = new System.Data.SqlClient.SqlConnection(connectionStringProvider.ConnectionString))
            {
                connection.Execute("UPDATE dbo.EVOTOR_STORE SET LAST_EXPORT_DATABASE_TIMESTAMP = @lastExportTimestamp WHERE ID_EVOTOR_STORE = @id", new { lastExportTimestamp, id });
            }
        }
    }
}
