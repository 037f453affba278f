using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Работает с таблицей, хранящей статусы документов выгруженных в бухгалтерию
	/// </summary>	
	public class ExchangeDocumentsStatusRepository
	{
		/// <summary>
		/// Обновить статус неподтвержденных документов на статус 'подтвержден' 
		/// </summary>
		public void UpdateResponceStatusToConfirm()
		{
			using (var con = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				// Every row still in 'CRE' is switched to 'CNF' in one statement, regardless of
				// which response file it came from.
				const string query = "UPDATE BOOKKEEPING_EXPORT_DOCUMENT_STATUS " +
				                     "SET RESPONCE_STATUS = 'CNF' " +
				                     "WHERE RESPONCE_STATUS = 'CRE'";

				con.Query(query);
			}
		}

		/// <summary>
		/// Удалить запись об неподтвержденном экспорте
		/// </summary>
		public void DeleteNotConfirmed()
		{
			using (var con = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				// Removes all rows still in 'CRE'; run after UpdateResponceStatusToConfirm, this
				// finds nothing left to delete.
				const string query = "DELETE FROM BOOKKEEPING_EXPORT_DOCUMENT_STATUS WHERE RESPONCE_STATUS = 'CRE'";

				con.Query(query);
			}
		}
	}
}
