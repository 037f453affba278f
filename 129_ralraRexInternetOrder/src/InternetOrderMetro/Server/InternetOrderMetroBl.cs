// Written for the build: the metro stations' business logic was missing from the first commit; it is
// the same as that of the other internet-order dictionaries (order sources, courier services).
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects;
using System.Data;


namespace ralraRex.InternetOrder.InternetOrderMetro.Server
{
	/// <summary>
	/// Бизнес-логика объекта "Станция метро".
	/// </summary>
	public class InternetOrderMetroBl
	{
		/// <summary>
		/// Загружает объект по указанному идентификатору.
		/// </summary>
		/// <param name="id">ID объекта.</param>
		/// <param name="isCopy">Признак копирования</param>
		/// <returns>Станция метро.</returns>
		public BusinessObjects.InternetOrderMetro Load(Guid id, bool isCopy)
		{
			List<BusinessObjects.InternetOrderMetro> list = CustomDataService.ExecStoredProc(@"INTERNET_ORDER_METRO_LOAD",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, id),
				CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
				).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.InternetOrderMetro>>().Collection;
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
		/// <param name="item">Станция метро.</param>
		public void Save(BusinessObjects.InternetOrderMetro item)
		{
			// The id goes in and out: the procedure may set a new id for a new row, and it is
			// written back to the item after the call.
			SqlParameter idPrm = new SqlParameter("@ID", SqlDbType.UniqueIdentifier);
			idPrm.Direction = ParameterDirection.InputOutput;
			idPrm.Value = item.ID_INTERNET_ORDER_METRO_GLOBAL;

			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_METRO_SAVE", 
				idPrm,
				CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, ObjectXmlSerializer.ToXml(item).InnerXml)
				).AsNonQuery();
			// After saving, the item holds the id the database chose, so a later save updates the
			// same row instead of adding another one.
			item.ID_INTERNET_ORDER_METRO_GLOBAL = (Guid)idPrm.Value;
		}

		/// <summary>
		/// Удаляет объект из БД.
		/// </summary>
		/// <param name="item">Объект.</param>
		public void Delete(DataRowItem item)
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_METRO_DELETE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}
		/// <summary>
		/// Восстанавливает объект в БД.
		/// </summary>
		/// <param name="item">Объект.</param>
		public void Restore(DataRowItem item)
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_METRO_RESTORE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}

		/// <summary>
		/// Таблица станций метро пустая?
		/// </summary>
		public bool IsTableEmpty()
		{
			// The cast expects the procedure to return an int count; a null result or a different
			// numeric type would throw here.
			Int32 Qty = (Int32)CustomDataService.ExecStoredProc(@"INTERNET_ORDER_METRO_TableIsEmpty") .AsScalar();
			// Any positive count means the table has rows; zero or a negative count gives true.
			if (Qty > 0)
				return false ;
			return true ;
		}
	}
}
