/*
 * Persists delivery lists through SQL Server. Each public method opens its own SqlConnection from
 * the stored connection string, runs one stored procedure or inline statement through Dapper, and
 * disposes the connection, so the connection string is the only state shared between calls. Delete
 * and Restore switch DELIVERY_LIST.STATUS between -1 and 0 instead of removing rows, and Restore
 * refuses when another list not at -1 already holds one of this list's documents. Save and Return
 * wrap their procedure calls in a transaction, which is rolled back and the exception rethrown on
 * failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using ralraRex.DeliveryList.Data.Models;
using ralraRex.DeliveryList.Interfaces.DataManagers;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.MetaData;

namespace ralraRex.DeliveryList.Data.DataManagers
{
	/// <summary>
	/// Класс для взаимодействия с таблицами БД
	/// </summary>
	public class DeliveryListBaseDataManager : IDeliveryListBaseDataManager
	{
		private readonly string _connectionString;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="connectionString">Строка подключения к БД</param>
		public DeliveryListBaseDataManager(string connectionString)
		{
			_connectionString = connectionString;
		}

		/// <summary>
		/// Сохранить список в БД
		/// </summary>
		/// <param name="deliveryList">Экспедиционный лист</param>
		public void Save(IDeliveryList deliveryList)
		{
			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();
				// Dapper turns each property of this anonymous object into a procedure parameter
				// of the same name (@deliveryList, @items). A null Items collection is sent as a
				// null parameter, and SerializeItems is not called.
				var parameters = new
				{
					deliveryList = deliveryList.Serialize(),
					items = deliveryList.Items == null
						? null
						: deliveryList.SerializeItems()
				};

				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						conn.Execute("dbo.USP_DELIVERY_LIST_SAVE", parameters, transaction, null, CommandType.StoredProcedure);
						transaction.Commit();
					}
					catch (Exception)
					{
						// Rollback undoes any partial work the procedure did, and the bare throw
						// keeps the original stack trace for the caller.
						transaction.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Удалить список из БД
		/// </summary>
		/// <param name="idDeliveryList">Список</param>
		public void Delete(Guid idDeliveryList)
		{
			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();
				// The row is kept and marked with STATUS -1, the value the document queries
				// exclude with STATUS <> -1.
				conn.Execute(@"
UPDATE dbo.DELIVERY_LIST
SET STATUS = -1
WHERE ID_DELIVERY_LIST = @idDeliveryList
", new { idDeliveryList });
			}
		}

		public void Restore(Guid idDeliveryList)
		{
			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();
				// The INTERSECT finds document ids this list shares with any other list not at
				// status -1. If one exists, RAISERROR at severity 16 fails the batch, which
				// Execute reports as a SqlException. Otherwise the list goes back to status 0.
				conn.Execute(@"
IF EXISTS (SELECT I.ID_DOCUMENT FROM dbo.DELIVERY_LIST_ITEM AS I
		        JOIN dbo.DELIVERY_LIST AS D ON I.ID_DELIVERY_LIST = D.ID_DELIVERY_LIST
	        WHERE D.STATUS <> -1
		        AND D.ID_DELIVERY_LIST <> @idDeliveryList
            INTERSECT 
            SELECT ID_DOCUMENT FROM dbo.DELIVERY_LIST_ITEM WHERE ID_DELIVERY_LIST = @idDeliveryList)
	RAISERROR('Документы из данного экспедиционного листа уже добавлены в другой экспедиционный лист. Восстановление не возможно.',16,1)
ELSE
    UPDATE dbo.DELIVERY_LIST
    SET STATUS = 0
    WHERE ID_DELIVERY_LIST = @idDeliveryList
", new { idDeliveryList });
			}
		}

		/// <summary>
		/// Вернуть документ из экспедиционного листа
		/// </summary>
		/// <param name="doumentsForReturn">Документы для возвращения</param>
		public void Return(params IDeliveryListDocument[] doumentsForReturn)
		{
			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();

				using (var transaction = conn.BeginTransaction())
				{
					try
					{
						// All documents share one transaction, so one failing call also rolls back
						// the returns already made in this batch. An empty array commits nothing.
						foreach (var document in doumentsForReturn)
						{
							var parameters = new
							{
								idDeliveryListitem = document.Id,
								comment = document.Comment
							};
							conn.Execute("dbo.USP_DELIVERY_LIST_ITEM_RETURN", parameters, transaction, null, CommandType.StoredProcedure);
						}

						transaction.Commit();
					}
					catch (Exception)
					{
						transaction.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Загрузить
		/// </summary>
		/// <param name="idDeliveryList">Идентификатор</param>
		/// <returns>Список</returns>
		public IDeliveryList Load(Guid idDeliveryList)
		{
			// An empty id means a new list: a fresh id, an empty item list and Opened status are
			// built in memory without touching the database.
			if (idDeliveryList == Guid.Empty)
			{
				return new Models.DeliveryList
				{
					IdDeliveryList = Guid.NewGuid(),
					Items = new System.Collections.Generic.List<IDeliveryListDocument>(),
					Status = DeliveryListStatus.Opened
				};
			}

			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();
				// Only the header columns are read, aliased to the model's property names, and
				// Items is not filled here. If no row matches, the result is null.
				return conn.QuerySingleOrDefault<ralraRex.DeliveryList.Data.Models.DeliveryList>(@"
SELECT 
	ID_DELIVERY_LIST AS IdDeliveryList,
	NUMBER AS Number,
	DELIVERY_DATE AS DeliveryDate,
	ID_EMPLOYEE_COURIER AS IdCurier,
	ID_TABLE AS Type,
    STATUS AS Status
FROM dbo.DELIVERY_LIST
WHERE ID_DELIVERY_LIST = @idDeliveryList
", new { idDeliveryList });
			}
		}

		/// <summary>
		/// Изменить статус
		/// </summary>
		/// <param name="idDeliveryList">Идентификатор</param>
		/// <param name="status">Статус</param>
		public void ChangeStatus(Guid idDeliveryList, DeliveryListStatus status)
		{
			if (idDeliveryList == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("idDeliveryList");
			}

			using (var conn = new SqlConnection(_connectionString))
			{
				conn.OpenConnection();
				conn.Execute("USP_DELIVERY_LIST_CHANGE_STATUS", new { idDeliveryList, status }, null, null, CommandType.StoredProcedure);
			}
		}
	}
}
