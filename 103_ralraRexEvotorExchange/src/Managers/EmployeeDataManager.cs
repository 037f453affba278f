/*
 * Stores employee rows of dbo.EVOTOR_EMPLOYEE and their store links in
 * dbo.EVOTOR_EMPLOYEE_TO_EVOTOR_STORE, using Dapper over a new SqlConnection per call. Employees
 * are upserted by EXTERNAL_ID, soft-deleted through DELETED, and tied to a META_USER row by
 * ID_USER, which only UpdateF3TailUser writes. Store links are never edited in place: DeleteStores
 * clears all of an employee's links and AddStores inserts new ones, each on its own connection, so
 * replacing the set means calling them in that order. GetUserByExternalId follows the ID_USER link
 * to read the user's id and number.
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
	/// Менеджер сотрудников.
	/// </summary>
	public class EmployeeDataManager : IEmployeeDataManager {

		private readonly IConnectionStringProvider connectionStringProvider;

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="EmployeeDataManager"/>
		/// </summary>
		/// <param name="connectionStringProvider">Провайдер строку подключения.</param>
		public EmployeeDataManager(IConnectionStringProvider connectionStringProvider = null) {
			// A null argument falls back to ConnectionStringProvider.Current; the connection
			// string is read from the provider on every call.
			this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
		}

		#endregion

		#region Методы

		#region IEmployeeDataManager

		/// <summary>
		/// Возвращает сотрудника по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор сотрудника.</param>
		/// <returns></returns>
		public EmployeeProjection GetById(Guid id) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Null when no row has this id; deleted employees are still returned.
				return connection.QuerySingleOrDefault<EmployeeProjection>(
@"
SELECT
    ID_EVOTOR_EMPLOYEE AS Id,
    EXTERNAL_ID AS ExternalId,
    NAME AS Name,
    PHONE AS Phone,
    ROLE AS Role,
    ID_USER AS F3TailUserId,
    DELETED AS Deleted
FROM
    dbo.EVOTOR_EMPLOYEE WHERE ID_EVOTOR_EMPLOYEE = @id", new { id = id});
			}
		}

		/// <summary>
		/// Возвращает сотрудника по его внешнему идентификатору.
		/// </summary>
		/// <param name="externalId">Внешний идентификатор сотрудника.</param>
		/// <returns></returns>
		public EmployeeProjection GetByExternalId(string externalId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Same projection keyed by EXTERNAL_ID; QuerySingleOrDefault throws if two rows
				// share it.
				return connection.QuerySingleOrDefault<EmployeeProjection>(
@"
SELECT
    ID_EVOTOR_EMPLOYEE AS Id,
    EXTERNAL_ID AS ExternalId,
    NAME AS Name,
    PHONE AS Phone,
    ROLE AS Role,
    ID_USER AS F3TailUserId,
    DELETED AS Deleted
FROM
    dbo.EVOTOR_EMPLOYEE WHERE EXTERNAL_ID = @externalId", new { externalId = externalId});
			}
		}

		#region Commands

		/// <summary>
		/// Возвращает всех действующих сотрудников.
		/// </summary>
		/// <returns></returns>
		public List<EmployeeProjection> GetAll() {
			// Only rows with DELETED null, that is, employees not removed by Delete.
			const string query =
@"
SELECT
    ID_EVOTOR_EMPLOYEE AS Id,
    EXTERNAL_ID AS ExternalId,
    NAME AS Name,
    PHONE AS Phone,
    ROLE AS Role,
    ID_USER AS F3TailUserId,
    DELETED AS Deleted
FROM
    dbo.EVOTOR_EMPLOYEE WHERE DELETED IS NULL";

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				return connection.Query<EmployeeProjection>(query).ToList();
			}
		}

		/// <summary>
		/// Возвращает магазины сотрудника по его идентификатору.
		/// </summary>
		/// <param name="employeeId">Идентификатор сотрудника.</param>
		/// <returns></returns>
		public List<StoreProjection> GetStoresById(Guid employeeId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Inner join through the link table, so an employee with no links gives an empty
				// list. Stores are returned whatever their own DELETED value.
				return connection.Query<StoreProjection>(
@"
SELECT
    es.ID_EVOTOR_STORE AS Id,
    es.EXTERNAL_ID AS ExternalId,
    es.NAME AS Name,
    es.ADDRESS AS Address,
    es.ID_STORE AS F3TailStoreId,
    es.DELETED AS Deleted
FROM
    dbo.EVOTOR_EMPLOYEE_TO_EVOTOR_STORE eetoes
    JOIN dbo.EVOTOR_STORE es ON es.ID_EVOTOR_STORE = eetoes.ID_EVOTOR_STORE
WHERE
    eetoes.ID_EVOTOR_EMPLOYEE = @employeeId",
					new { employeeId = employeeId }).ToList();
			}
		}

		/// <summary>
		/// Возвращает пользователя по внешнему идентификатору сотрудника.
		/// </summary>
		/// <param name="externalId">Внешний идентификатор сотрудника.</param>
		/// <returns></returns>
		public User GetUserByExternalId(string externalId) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// The inner join drops employees whose ID_USER is null or points at no META_USER
				// row. Null therefore comes back both for an unknown external id and for an
				// employee not yet linked by UpdateF3TailUser.
				return connection.QuerySingleOrDefault<User>(
@"
SELECT 
    mu.ID_USER AS Id,
    mu.USER_NUM AS Number
FROM 
    dbo.EVOTOR_EMPLOYEE ee
    JOIN dbo.META_USER mu ON mu.ID_USER = ee.ID_USER
WHERE
    ee.EXTERNAL_ID = @externalId",
	new { externalId = externalId});
			}
		}

		/// <summary>
		/// Удаляет связи с магазинами по идентификатору сотрудника.
		/// </summary>
		/// <param name="employeeId">Идентификатор сотрудника.</param>
		public void DeleteStores(Guid employeeId) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Removes every link of this employee at once; the employee row itself is kept.
				connection.Execute(
					"DELETE FROM dbo.EVOTOR_EMPLOYEE_TO_EVOTOR_STORE WHERE ID_EVOTOR_EMPLOYEE = @employeeId",
					new { employeeId = employeeId });
			}
		}

		/// <summary>
		/// Добавление связей с магазинами по идентификатору сотрудника.
		/// </summary>
		/// <param name="employeeId">Идентификатор сотрудника.</param>
		/// <param name="storeIds">Идентификаторы магазинов.</param>
		public void AddStores(Guid employeeId, params Guid[] storeIds) {

			// Each store id becomes one parameter object whose EmployeeId and StoreId fill
			// @EmployeeId and @StoreId. For employee E and stores A and B, the rows (E, A) and (E,
			// B) are inserted. An empty storeIds array yields an empty list, and a null one makes
			// Select throw ArgumentNullException.
			var commands = storeIds.Select(storeId => new EmployeeToStoreProjection { EmployeeId = employeeId, StoreId = storeId }).ToList();
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				connection.Execute("INSERT INTO dbo.EVOTOR_EMPLOYEE_TO_EVOTOR_STORE (ID_EVOTOR_EMPLOYEE, ID_EVOTOR_STORE) VALUES (@EmployeeId, @StoreId)", commands);
			}
		}

		/// <summary>
		/// Добавление или обновление информации о сотрудниках.
		/// </summary>
		/// <param name="employees">Сотрудники.</param>
		public void AddOrUpdate(List<EmployeeProjection> employees) {

			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Run once per list element with no transaction. For an existing EXTERNAL_ID the
				// row keeps its ID_EVOTOR_EMPLOYEE, ID_USER and store links and takes the incoming
				// DELETED, so a null there restores an employee removed by Delete.
				connection.Execute(
@"
IF EXISTS (SELECT * FROM dbo.EVOTOR_EMPLOYEE WHERE EXTERNAL_ID = @ExternalId)
    UPDATE dbo.EVOTOR_EMPLOYEE SET
        NAME = @Name,
        PHONE = @Phone,
        ROLE = @Role,
        DELETED = @Deleted
    WHERE 
        EXTERNAL_ID = @ExternalId
ELSE
    INSERT INTO dbo.EVOTOR_EMPLOYEE (
        ID_EVOTOR_EMPLOYEE,
        EXTERNAL_ID,
        NAME,
        PHONE,
        ROLE,
        DELETED)
    VALUES (
        @Id,
        @ExternalId,
        @Name,
        @Phone,
        @Role,
        @Deleted)",
					employees);
			}
		}

		/// <summary>
		/// Удаляет информацию о сотруднике.
		/// </summary>
		/// <param name="id">Идентификатор сотрудника.</param>
		public void Delete(Guid id) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Soft delete with the server's current time; store links and the ID_USER link are
				// left in place.
				connection.Execute(
					"UPDATE dbo.EVOTOR_EMPLOYEE SET DELETED = GETDATE() WHERE ID_EVOTOR_EMPLOYEE = @id",
					new { id = id });
			}
		}

		/// <summary>
		/// Обновляет идентификатор F3Tail пользователя.
		/// </summary>
		/// <param name="id">Идентификатор сотрудника.</param>
		/// <param name="f3TailUserId">Идентификатор пользователя.</param>
		public void UpdateF3TailUser(Guid id, Guid f3TailUserId) {
			using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString)) {
				// Keyed by the internal ID_EVOTOR_EMPLOYEE. This is the only write to ID_USER
				// here, which GetUserByExternalId relies on.
				connection.Execute(
					"UPDATE dbo.EVOTOR_EMPLOYEE SET ID_USER = @f3TailUserId WHERE ID_EVOTOR_EMPLOYEE = @id",
					new { id = id, f3TailUserId = f3TailUserId });
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
