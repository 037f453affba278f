/*
 * Maps document rows of dbo.EVOTOR_DOCUMENT to DocumentProjection through Dapper, with one
 * short-lived SqlConnection per call. Lookups by internal Guid or external id return null on no
 * match, and GetAll reads the table without any filter. AddOrUpdate upserts by EXTERNAL_ID, and
 * UpdateF3TailCheque is the only method that sets ID_CHEQUE_GLOBAL, which the upsert leaves
 * untouched.
 */
namespace ralraRex.Evotor.Exchange.Managers {

	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Linq;
	using Dapper;
	using ralraRex.Evotor.Exchange.Interfaces;
	using ralraRex.Evotor.Exchange.Models;
	using ralraRex.MetaData.Server;

	/// <summary>
	/// Менеджер документов.
	/// </summary>
	public class DocumentDataManager : IDocumentDataManager {

		private readonly IConnectionStringProvider connectionStringProvider;

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DocumentDataManager"/>
		/// </summary>
		/// <param name="connectionStringProvider">Провайдер строку подключения.</param>
		public DocumentDataManager(IConnectionStringProvider connectionStringProvider = null) {
			// A null argument is replaced by ConnectionStringProvider.Current; the string itself
			// is fetched again on each call.
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}

		#endregion

		#region Методы

		#region IDocumentDataManager

		/// <summary>
		/// Получает документ по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор документа.</param>
		/// <returns></returns>
		public DocumentProjection GetById(Guid id) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Returns null when the id is absent and throws on more than one match. The
				// aliases must equal DocumentProjection property names for Dapper to fill them.
				return connection.QuerySingleOrDefault<DocumentProjection>(
@"
SELECT
    ID_EVOTOR_DOCUMENT AS Id,
    EXTERNAL_ID AS ExternalId,
    TYPE AS Type,
    EVOTOR_SESSION_EXTERNAL_ID AS SessionExternalId,
    ID_CHEQUE_GLOBAL AS F3TailChequeId
FROM
    dbo.EVOTOR_DOCUMENT WHERE ID_EVOTOR_DOCUMENT = @id", new { id = id });
			}
		}

		/// <summary>
		/// Получает документ по его внешнему идентификатору.
		/// </summary>
		/// <param name="externalId">Внешний идентификатор документа.</param>
		/// <returns></returns>
		public DocumentProjection GetByExternalId(string externalId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Keyed by EXTERNAL_ID, so duplicate external ids make QuerySingleOrDefault throw
				// instead of picking one.
				return connection.QuerySingleOrDefault<DocumentProjection>(
@"
SELECT
    ID_EVOTOR_DOCUMENT AS Id,
    EXTERNAL_ID AS ExternalId,
    TYPE AS Type,
    EVOTOR_SESSION_EXTERNAL_ID AS SessionExternalId,
    ID_CHEQUE_GLOBAL AS F3TailChequeId
FROM
    dbo.EVOTOR_DOCUMENT WHERE EXTERNAL_ID = @externalId", new { externalId = externalId });
			}
		}

		#region Commands

		/// <summary>
		/// Возвращает все документы.
		/// </summary>
		/// <returns></returns>
		public List<DocumentProjection> GetAll() {
			// No WHERE clause, so every document row is returned.
			const string query =
@"
SELECT
    ID_EVOTOR_DOCUMENT AS Id,
    EXTERNAL_ID AS ExternalId,
    TYPE AS Type,
    EVOTOR_SESSION_EXTERNAL_ID AS SessionExternalId,
    ID_CHEQUE_GLOBAL AS F3TailChequeId
FROM
    dbo.EVOTOR_DOCUMENT";

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// ToList materializes the rows inside the using block, before the connection is
				// disposed.
				return connection.Query<DocumentProjection>(query).ToList();
			}
		}

		/// <summary>
		/// Добавление или обновление информации о документах.
		/// </summary>
		/// <param name="documents">Документы.</param>
		public void AddOrUpdate(List<DocumentProjection> documents) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Executed once per element of documents, without a transaction. An existing row
				// keeps its ID_EVOTOR_DOCUMENT and ID_CHEQUE_GLOBAL, and only TYPE and
				// EVOTOR_SESSION_EXTERNAL_ID change. A new row gets the caller's Id and no cheque
				// link until UpdateF3TailCheque runs.
				connection.Execute(
@"
IF EXISTS (SELECT * FROM dbo.EVOTOR_DOCUMENT WHERE EXTERNAL_ID = @ExternalId)
    UPDATE dbo.EVOTOR_DOCUMENT SET
        TYPE = @Type,
        EVOTOR_SESSION_EXTERNAL_ID = @SessionExternalId
    WHERE 
        EXTERNAL_ID = @ExternalId
ELSE
    INSERT INTO dbo.EVOTOR_DOCUMENT (
        ID_EVOTOR_DOCUMENT,
        EXTERNAL_ID,
        TYPE,
        EVOTOR_SESSION_EXTERNAL_ID)
    VALUES (
        @Id,
        @ExternalId,
        @Type,
        @SessionExternalId)",
					documents);
			}
		}

		/// <summary>
		/// Обновляет идентификатор F3Tail документа продажи.
		/// </summary>
		/// <param name="id">Идентификатор документа.</param>
		/// <param name="f3TailChequeId">Идентификатор F3Tail документа продажи.</param>
		public void UpdateF3TailCheque(Guid id, Guid f3TailChequeId) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Matches the internal ID_EVOTOR_DOCUMENT; if no row has that id the update
				// affects nothing and raises no error.
				connection.Execute(
					"UPDATE dbo.EVOTOR_DOCUMENT SET ID_CHEQUE_GLOBAL = @f3TailChequeId WHERE ID_EVOTOR_DOCUMENT = @id",
					new { id = id, f3TailChequeId = f3TailChequeId });
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
