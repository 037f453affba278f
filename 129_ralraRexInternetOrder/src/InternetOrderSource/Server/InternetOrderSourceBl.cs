using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.InternetOrder.InternetOrderSource.BusinessObjects;
using System.Data;


namespace ralraRex.InternetOrder.InternetOrderSource.Server
{
	/// <summary>
	/// Бизнес-логика объекта "Источник заказа".
	/// </summary>
	public class InternetOrderSourceBl
	{
		/// <summary>
		/// Загружает объект по указанному идентификатору.
		/// </summary>
		/// <param name="id">ID объекта.</param>
		/// <param name="isCopy">Признак копирования</param>
		/// <returns>Источник заказа.</returns>
		public BusinessObjects.InternetOrderSource Load(Guid id, bool isCopy)
		{
			List<BusinessObjects.InternetOrderSource> list = CustomDataService.ExecStoredProc(@"INTERNET_ORDER_SOURCE_LOAD",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, id),
				CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
				).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.InternetOrderSource>>().Collection;
			// Zero or several rows both give null, so callers cannot tell a missing row from a
			// duplicate one.
			if (list.Count != 1)
			{
				return null;
			}
			return list[0];
		}


		/// <summary>
		/// Сохраняет объект в БД.
		/// </summary>
		/// <param name="item">Источник заказа.</param>
		public void Save(BusinessObjects.InternetOrderSource item)
		{
			// The id goes in and out: the procedure may set a new id for a new row, and it is
			// written back to the item after the call.
			SqlParameter idPrm = new SqlParameter("@ID", SqlDbType.UniqueIdentifier);
			idPrm.Direction = ParameterDirection.InputOutput;
			idPrm.Value = item.ID_INTERNET_ORDER_SOURCE_GLOBAL;

			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_SOURCE_SAVE", 
				idPrm,
				CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
				).AsNonQuery();
			// After saving, the item holds the id the database chose, so a later save updates the
			// same row instead of adding another one.
			item.ID_INTERNET_ORDER_SOURCE_GLOBAL = (Guid)idPrm.Value;
		}

		/// <summary>
		/// Удаляет объект из БД.
		/// </summary>
		/// <param name="item">Объект.</param>
		public void Delete(DataRowItem item)
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_SOURCE_DELETE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}
		/// <summary>
		/// Восстанавливает объект в БД.
		/// </summary>
		/// <param name="item">Объект.</param>
		public void Restore(DataRowItem item)
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_SOURCE_RESTORE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}

		/// <summary>
		/// Таблица источников заказов пустая?
		/// </summary>
		public bool TableIsEmpty()
		{
			// The cast expects the procedure to return an int count; a null result or a different
			// numeric type would throw here.
			Int32 Qty = (Int32)CustomDataService.ExecStoredProc(@"INTERNET_ORDER_SOURCE_TableIsEmpty") .AsScalar();
			// Any positive count means the table has rows; zero or a negative count gives true.
			if (Qty > 0)
				return false ;
			return true ;
		}
	}
}
