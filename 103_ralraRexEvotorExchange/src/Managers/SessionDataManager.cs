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
	/// Менеджер сессий.
	/// </summary>
	public class SessionDataManager : ISessionDataManager {

		private readonly IConnectionStringProvider connectionStringProvider;

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SessionDataManager"/>
		/// </summary>
		/// <param name="connectionStringProvider">Провайдер строку подключения.</param>
		public SessionDataManager(IConnectionStringProvider connectionStringProvider = null) {
			// When no provider is passed, the process-wide ConnectionStringProvider.Current is
			// used, so tests or callers can inject their own source.
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}

		#endregion

		#region Методы

		#region ISessionDataManager

		/// <summary>
		/// Получает сессию по её идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор сессии.</param>
		/// <returns></returns>
		public SessionProjection GetById(Guid id) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Null when no row matches; more than one row with this id makes Dapper throw.
				return connection.QuerySingleOrDefault<SessionProjection>(
@"
SELECT
    ID_EVOTOR_SESSION AS Id,
    EXTERNAL_ID AS ExternalId,
    ID_CASH_SESSION_GLOBAL AS F3TailCashSessionId
FROM
    dbo.EVOTOR_SESSION WHERE ID_EVOTOR_SESSION = @id", new { id = id});
			}
		}

		/// <summary>
		/// Получает сессию по её внешнему идентификатору.
		/// </summary>
		/// <param name="externalId">Внешний идентификатор сессии.</param>
		/// <returns></returns>
		public SessionProjection GetByExternalId(string externalId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// EXTERNAL_ID is the match key for AddOrUpdate, so a duplicate value here makes
				// this call throw instead of picking one.
				return connection.QuerySingleOrDefault<SessionProjection>(
@"
SELECT
    ID_EVOTOR_SESSION AS Id,
    EXTERNAL_ID AS ExternalId,
    ID_CASH_SESSION_GLOBAL AS F3TailCashSessionId
FROM
    dbo.EVOTOR_SESSION WHERE EXTERNAL_ID = @externalId", new { externalId = externalId});
			}
		}

		#region Commands

		/// <summary>
		/// Возвращает все сессии.
		/// </summary>
		/// <returns></returns>
		public List<SessionProjection> GetAll() {
			const string query =
@"
SELECT
    ID_EVOTOR_SESSION AS Id,
    EXTERNAL_ID AS ExternalId,
    ID_CASH_SESSION_GLOBAL AS F3TailCashSessionId
FROM
    dbo.EVOTOR_SESSION";

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Returns every session, with no filter, since sessions carry no deleted mark.
				return connection.Query<SessionProjection>(query).ToList();
			}
		}

		/// <summary>
		/// Добавление или обновление информации о сессиях.
		/// </summary>
		/// <param name="sessions">Сессии.</param>
		public void AddOrUpdate(List<SessionProjection> sessions) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Rows already present by EXTERNAL_ID are left untouched, so this only ever
				// inserts; the Id of a repeated session is ignored and the stored one stays.
				connection.Execute(
@"
IF NOT EXISTS (SELECT * FROM dbo.EVOTOR_SESSION WHERE EXTERNAL_ID = @ExternalId)
    INSERT INTO dbo.EVOTOR_SESSION (
        ID_EVOTOR_SESSION,
        EXTERNAL_ID)
    VALUES (
        @Id,
        @ExternalId)",
					sessions);
			}
		}

		/// <summary>
		/// Обновляет идентификатор F3Tail кассовой сессии.
		/// </summary>
		/// <param name="id">Идентификатор сессии.</param>
		/// <param name="f3TailCashSessionId">Идентификатор F3Tail кассовой сессии.</param>
		public void UpdateF3TailCashSession(Guid id, Guid f3TailCashSessionId) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// The link is set by internal id, not external id; an unknown id updates zero rows
				// silently.
				connection.Execute(
					"UPDATE dbo.EVOTOR_SESSION SET ID_CASH_SESSION_GLOBAL = @f3TailCashSessionId WHERE ID_EVOTOR_SESSION = @id",
					new { id = id, f3TailCashSessionId = f3TailCashSessionId });
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
