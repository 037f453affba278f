using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects;
namespace ralraRex.InternetOrder.InternetOrderStateComment.Server
{
	/// <summary>
	/// Работа с комментариями к состояниям заказа в базе данных.
	/// </summary>
	public class InternetOrderStateCommentBl : LockableObjectBl
	{
		/// <summary>
		/// Загрузка объекта.
		/// </summary>
		/// <param name="diagnosisId">Идентификатор комментария.</param>
		/// <param name="isCopy">Признак копирования.</param>
		/// <returns>Комментарий к состоянию заказа.</returns>
		public BusinessObjects.InternetOrderStateComment Load(Guid diagnosisId, bool isCopy)
		{
			// The procedure names use the spelling COMMEN; they must match the database exactly.
			List<BusinessObjects.InternetOrderStateComment> list = CustomDataService.ExecStoredProc(@"INTERNET_ORDER_STATE_COMMEN_LOAD",
				CustomDataService.CreateNullableSqlParameter(@"@ID", System.Data.SqlDbType.UniqueIdentifier, diagnosisId),
				CustomDataService.CreateNullableSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy)
				).AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.InternetOrderStateComment>>().Collection;
			// Zero or several rows both give null, so the controller cannot tell a missing row
			// from a duplicate one.
			if (list.Count != 1)
			{
				return null;
			}
			return list[0];
		}
		/// <summary>
		/// Сохранение комментария в БД.
		/// </summary>
		/// <param name="diagnosis">Объект.</param>
		public void Save(BusinessObjects.InternetOrderStateComment diagnosis)
		{
			// Unlike the order source save, the id is input only, so an id created by the
			// procedure is not written back to the object.
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_STATE_COMMEN_SAVE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", System.Data.SqlDbType.UniqueIdentifier, diagnosis.ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL),
				CustomDataService.CreateNullableSqlParameter(@"@XMLDATA", System.Data.SqlDbType.NText, Utils.ToXml(diagnosis).InnerXml)
				).AsNonQuery();
		}
		/// <summary>
		/// Удаление комментария из БД.
		/// </summary>
		/// <param name="item">Комментарий.</param>
		public void Delete(DataRowItem item) 
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_STATE_COMMEN_DELETE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}
		/// <summary>
		/// Восстановление комментария в БД.
		/// </summary>
		/// <param name="item">Комментарий.</param>
		public void Restore(DataRowItem item)
		{
			CustomDataService.ExecStoredProc(@"INTERNET_ORDER_STATE_COMMEN_RESTORE",
				CustomDataService.CreateNullableSqlParameter(@"@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid)
				).AsNonQuery();
		}
	}
}
