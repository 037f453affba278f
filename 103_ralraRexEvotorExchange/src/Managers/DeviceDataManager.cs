/*
 * Reads and writes cash-register rows of dbo.EVOTOR_DEVICE through Dapper, opening a new
 * SqlConnection per call and disposing it before returning. Lookups by internal Guid or external
 * id return null on no match, while GetAll skips rows whose DELETED is set. AddOrUpdate upserts by
 * EXTERNAL_ID, Delete stamps DELETED instead of removing the row, and only
 * UpdateF3TailCashRegister writes ID_CASH_REGISTER, so the upsert never clears that link.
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
	/// Менеджер касс.
	/// </summary>
	public class DeviceDataManager : IDeviceDataManager {

		/// <summary>
		/// The connection string is read from the provider on every call, not once at construction.
		/// </summary>
		private readonly IConnectionStringProvider connectionStringProvider;

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="DeviceDataManager"/>
		/// </summary>
		/// <param name="connectionStringProvider">Провайдер строку подключения.</param>
		public DeviceDataManager(IConnectionStringProvider connectionStringProvider = null) {
			// A null argument falls back to the shared ConnectionStringProvider.Current instance.
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}

		#endregion

		#region Методы

		#region IDeviceDataManager

		/// <summary>
		/// Возвращает кассу по её идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор кассы.</param>
		/// <returns></returns>
		public DeviceProjection GetById(Guid id) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// QuerySingleOrDefault yields null when no row matches and throws if more than one
				// does. The AS aliases are what Dapper matches to DeviceProjection property names,
				// so renaming either side breaks the mapping. Soft-deleted devices are returned
				// too.
				return connection.QuerySingleOrDefault<DeviceProjection>(
@"
SELECT
    ID_EVOTOR_DEVICE AS Id,
    EXTERNAL_ID AS ExternalId,
    IMEI AS Imei,
    NAME AS Name,
    EVOTOR_STORE_EXTERNAL_ID AS StoreExternalId,
    ID_CASH_REGISTER AS F3TailCashRegisterId, 
    DELETED AS Deleted
FROM
    dbo.EVOTOR_DEVICE WHERE ID_EVOTOR_DEVICE = @id", new { id = id});
			}
		}

		/// <summary>
		/// Возвращает кассу по её внешнему идентификатору.
		/// </summary>
		/// <param name="externalId">Внешний идентификатор кассы.</param>
		/// <returns></returns>
		public DeviceProjection GetByExternalId(string externalId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Same columns as GetById but keyed by EXTERNAL_ID; two rows sharing an external
				// id make the call throw.
				return connection.QuerySingleOrDefault<DeviceProjection>(
@"
SELECT
    ID_EVOTOR_DEVICE AS Id,
    EXTERNAL_ID AS ExternalId,
    IMEI AS Imei,
    NAME AS Name,
    EVOTOR_STORE_EXTERNAL_ID AS StoreExternalId,
    ID_CASH_REGISTER AS F3TailCashRegisterId, 
    DELETED AS Deleted
FROM
    dbo.EVOTOR_DEVICE WHERE EXTERNAL_ID = @externalId", new { externalId = externalId});
			}
		}

		#region Commands

		/// <summary>
		/// Возвращает все действующие кассы.
		/// </summary>
		/// <returns></returns>
		public List<DeviceProjection> GetAll() {
			// Rows with a DELETED timestamp, as set by Delete, are left out.
			const string query =
@"
SELECT
    ID_EVOTOR_DEVICE AS Id,
    EXTERNAL_ID AS ExternalId,
    IMEI AS Imei,
    NAME AS Name,
    EVOTOR_STORE_EXTERNAL_ID AS StoreExternalId,
    ID_CASH_REGISTER AS F3TailCashRegisterId, 
    DELETED AS Deleted
FROM
    dbo.EVOTOR_DEVICE WHERE DELETED IS NULL";

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				return connection.Query<DeviceProjection>(query).ToList();
			}
		}

		/// <summary>
		/// Добавление или обновление информации о кассах.
		/// </summary>
		/// <param name="devices">Кассы.</param>
		public void AddOrUpdate(List<DeviceProjection> devices) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Dapper runs the batch once per list element with no transaction around it, so a
				// failure part-way leaves earlier devices written. An existing row keeps its
				// ID_EVOTOR_DEVICE and ID_CASH_REGISTER and takes the incoming DELETED, so a null
				// Deleted revives a device removed by Delete.
				connection.Execute(
@"
IF EXISTS (SELECT * FROM dbo.EVOTOR_DEVICE WHERE EXTERNAL_ID = @ExternalId)
    UPDATE dbo.EVOTOR_DEVICE SET
        IMEI = @Imei,
        NAME = @Name,
        EVOTOR_STORE_EXTERNAL_ID = @StoreExternalId,
        DELETED = @Deleted
    WHERE 
        EXTERNAL_ID = @ExternalId
ELSE
    INSERT INTO dbo.EVOTOR_DEVICE (
        ID_EVOTOR_DEVICE,
        EXTERNAL_ID,
        IMEI,
        NAME,
        EVOTOR_STORE_EXTERNAL_ID,
        DELETED)
    VALUES (
        @Id,
        @ExternalId,
        @Imei,
        @Name,
        @StoreExternalId,
        @Deleted)",
					devices);
			}
		}

		/// <summary>
		/// Удаляет информацию о кассе.
		/// </summary>
		/// <param name="id">Идентификатор кассы.</param>
		public void Delete(Guid id) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Soft delete: the row stays and DELETED gets the database server's current time;
				// calling again moves the timestamp, and an unknown id changes nothing.
				connection.Execute(
					"UPDATE dbo.EVOTOR_DEVICE SET DELETED = GETDATE() WHERE ID_EVOTOR_DEVICE = @id",
					new { id = id });
			}
		}

		/// <summary>
		/// Обновляет идентификатор F3Tail кассы.
		/// </summary>
		/// <param name="id">Идентификатор кассы.</param>
		/// <param name="f3TailCashRegisterId">Идентификатор F3Tail кассы.</param>
		public void UpdateF3TailCashRegister(Guid id, long f3TailCashRegisterId) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Matches on the internal ID_EVOTOR_DEVICE, not the external id.
				connection.Execute(
					"UPDATE dbo.EVOTOR_DEVICE SET ID_CASH_REGISTER = @f3TailCashRegisterId WHERE ID_EVOTOR_DEVICE = @id",
					new { id = id, f3TailCashRegisterId = f3TailCashRegisterId });
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
