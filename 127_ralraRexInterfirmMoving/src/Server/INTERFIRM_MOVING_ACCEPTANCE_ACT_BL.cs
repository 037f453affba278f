using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;

using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Client;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.InterfirmMoving.Server
{
	/// <summary>
	/// Класс, реализующий бизнес-логику для акта приема-передачи товаров между юр. лицами
	/// </summary>
	public class INTERFIRM_MOVING_ACCEPTANCE_ACT_BL
	{
		DataService_BL dataService;

		/// <summary>
		/// Конструктор объекта бизнес-логики для акта приема-передачи товаров между юр. лицами
		/// </summary>
		public INTERFIRM_MOVING_ACCEPTANCE_ACT_BL()
		{
			dataService  = new DataService_BL();
		}

		/// <summary>
		///  Метод, получающий список актов приема-передачи товаров между юр. лицами 
		/// </summary>
		/// <returns>Список актов приема-передачи товаров между юр. лицами</returns>
		public List<INTERFIRM_MOVING_ACCEPTANCE_ACT> List()
		{
			string query = string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_LIST");
			DataSet dataSet = dataService.Execute(query);
			SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT> loader = new SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT>();
			// Only the first result set is read; it holds one row per act.
			List<INTERFIRM_MOVING_ACCEPTANCE_ACT> item = loader.GetList(dataSet.Tables[0]);
			return item;
		}
		
		/// <summary>
		/// Метод, получающий акт приема-передачи товаров между юр. лицами
		/// </summary>
		/// <param name="itemId">Идентификатор акта приема-передачи, если передается пустой Guid, то  метод вернет информацию о новом акте приема-передачи</param>
		/// <param name="interfirmMovingId">Идентификатор перемещения между юр. лицами, по которому необходимо создать акт приема-передачи</param>
		/// <returns>Акт приема-передачи товаров между юр. лицами</returns>
		public INTERFIRM_MOVING_ACCEPTANCE_ACT Load(Guid itemId, Guid interfirmMovingId)
		{
			// An empty itemId is sent as NULL so the procedure builds a new act from
			// interfirmMovingId; any other id is quoted, e.g. Guid.Empty gives "EXEC ... NULL,
			// '<moving id>'".
			string query = string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_LOAD {0}, '{1}'", itemId == Guid.Empty ? "NULL" : "'" + itemId + "'", interfirmMovingId);
			DataSet dataSet = dataService.Execute(query);
			SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT> loader = new SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT>();
			SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> loaderItem = new SqlLoaderEx<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>();
			// The procedure's result sets are read by position: table 0 is the act header, table 1
			// its lines, and an optional table 2 holds the marking codes.
			INTERFIRM_MOVING_ACCEPTANCE_ACT item = loader.LoadItem(dataSet.Tables[0]);
			List<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> list = loaderItem.GetList(dataSet.Tables[1]);
			// The same line instances are added to the act and then given their marks, so the
			// marks allocated next are visible through item.Items.
			item.Items.AddRange(list);
            // привязка марок к строкам
            ralraRex.Kiz.Extensions.Bases.Kz.Ext.AllocKiz(list, dataSet.Tables.Count > 2 ? dataSet.Tables[2] : null);
            // Only when the system option is off is each line's mark list replaced by an
            // OnlyConfirmList built from its Kiz; otherwise the lines keep the marks exactly as
            // allocated.
            if (!INTERFIRM_MOVING_BL.KizInterfirmMovingWithoutScanSysOption)
            {
                foreach (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM actItem in list)
                {
                    ((IKizItems)actItem).KizItems = new OnlyConfirmList(actItem.Kiz);
                }
            }
			return item;
		}
		
		/// <summary>
		/// Метод, помечающий акт приема-передачи товаров между юр. лицами на удаление
		/// </summary>
		/// <param name="item">Удаляемый акт приема-передачи</param>
		public void Delete(DataRowItem item)
		{
			// Only marks the act for deletion; Restore clears the mark.
			string query = string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_DELETE '{0}'", item.Guid);
			dataService.Execute(query);
		}
		
		/// <summary>
		/// Метод, снимающий пометку на удаление у акта приема-передачи товаров между юр. лицами
		/// </summary>
		/// <param name="item">Восстанавливаемый акт приема-передачи товаров между юр. лицами</param>
		public void Restore(DataRowItem item)
		{
			string query = string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_RESTORE '{0}'", item.Guid);
			dataService.Execute(query);
		}

		/// <summary>
		/// Метод, сохраняющий акт приема-передачи товаров между юр. лицами
		/// </summary>
		/// <param name="item">Сохраняемый акт приема-передачи товаров между юр. лицами</param>
		public void Save(INTERFIRM_MOVING_ACCEPTANCE_ACT item)
		{
			// объект формата Xml
			XmlDocument xmlDocument = new XmlDocument();
			// контейнер для всех данных
			XmlNode node = Utils.AddNode(xmlDocument, "XML", null);
			// данные об акте приема-передачи товаров между юр. лицами
			XmlNode subNode = Utils.AddNode(node, "INTERFIRM_MOVING_ACCEPTANCE_ACT", null);
			// The whole act, header and lines, is written under the
			// INTERFIRM_MOVING_ACCEPTANCE_ACT node inside the XML root, and the procedure receives
			// it as one document.
			item.ToXml(subNode);

			using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
			{
				connection.Open();
				SqlCommand command = new SqlCommand("USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_SAVE", connection);
				command.CommandType = CommandType.StoredProcedure;
				// The XML is passed as a single NText value, so a save is one call however many
				// lines the act has.
				command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDocument.InnerXml;
				command.ExecuteNonQuery();
			}	
		}
		
		/// <summary>
		/// Метод, проводящий акт приема-передачи товаров между юр. лицами
		/// </summary>
		/// <param name="item">Проводимый акт приема-передачи товаров между юр. лицами</param>
		public void Proc(DataRowItem item)
		{
			// The current user's id is passed with the act so posting is recorded against that
			// user.
			dataService.Execute(string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_PROC {0}, {1}", item.Guid.GuidToString(), SecurityContextEx.USER_GUID.GuidToString()));
		}
		
		/// <summary>
		/// Метод, снимающий проведение с акта приема-передачи товаров между юр. лицами
		/// </summary>
		/// <param name="item">Восстанавливаемый акт приема-передачи товаров между юр. лицами</param>
		public void UnProc(DataRowItem item)
		{
			// Unposting passes the current user in the same way as posting.
			dataService.Execute(string.Format("EXEC USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_UNPROC {0}, {1}", item.Guid.GuidToString(), SecurityContextEx.USER_GUID.GuidToString()));
		}

        /// <summary>
        /// Кизовая отмена акта
        /// </summary>
        /// <param name="acceptanceActId">Акт приемки-передачи</param>
        /// <param name="reason">Причина</param>
        /// <returns>Идентификатор документа списания, которым отменили позиции акта</returns>
        public Guid KizCancel(Guid acceptanceActId, string reason)
        {
            using (SqlConnection sqlConnection = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand("USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_KIZ_CANCEL", sqlConnection))
                {
                    // Declared apart from the inputs so its Value can be read back after
                    // execution; it receives the id of the write-off document that cancelled the
                    // act's marked items.
                    SqlParameter SQLID_KIZ_CANCEL_GLOBAL = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };

                    // The current user is recorded as the modifier of the cancellation.
                    sqlCommand.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = ralraRex.MetaData.Client.SecurityContextEx.USER_GUID;
                    sqlCommand.Parameters.Add("@ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL", SqlDbType.UniqueIdentifier).Value = acceptanceActId;
                    sqlCommand.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                    sqlCommand.Parameters.Add(SQLID_KIZ_CANCEL_GLOBAL);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                    // A DBNull output means the procedure created no write-off document, and the
                    // caller gets Guid.Empty.
                    return SQLID_KIZ_CANCEL_GLOBAL.Value != DBNull.Value ? Utils.GetGuid(SQLID_KIZ_CANCEL_GLOBAL.Value) : Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Same cancellation as KizCancel, but through the _EX procedure, which also returns a text
        /// message in message alongside the write-off document id.
        /// </summary>
        public Guid KizCancelEx(Guid acceptanceActId, string reason, out string message)
        {
            using (SqlConnection sqlConnection = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommand sqlCommand = new SqlCommand("USP_INTERFIRM_MOVING_ACCEPTANCE_ACT_KIZ_CANCEL_EX", sqlConnection))
                {
                    SqlParameter SQLID_KIZ_CANCEL_GLOBAL = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                    // The output size is fixed at 4000 characters, so a longer message from the
                    // procedure arrives cut to that length.
                    SqlParameter SQLMESSAGE = new SqlParameter("@MESSAGE", SqlDbType.NVarChar, 4000) { Direction = ParameterDirection.Output };

                    sqlCommand.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = ralraRex.MetaData.Client.SecurityContextEx.USER_GUID;
                    sqlCommand.Parameters.Add("@ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL", SqlDbType.UniqueIdentifier).Value = acceptanceActId;
                    sqlCommand.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                    sqlCommand.Parameters.Add(SQLID_KIZ_CANCEL_GLOBAL);
                    sqlCommand.Parameters.Add(SQLMESSAGE);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                    // message is null when the procedure leaves @MESSAGE unset, so callers must
                    // check for null before showing it.
                    message = SQLMESSAGE.Value != null && SQLMESSAGE.Value != DBNull.Value ? SQLMESSAGE.Value.ToString() : null;
                    // Output parameters hold their values only after ExecuteNonQuery has returned,
                    // so both are read last.
                    return SQLID_KIZ_CANCEL_GLOBAL.Value != DBNull.Value ? Utils.GetGuid(SQLID_KIZ_CANCEL_GLOBAL.Value) : Guid.Empty;
                }
            }
        }

	}
}
