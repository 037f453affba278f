/*
 * Data access for contractor-to-group links, built on DALCBase with the lower-case mapper and the
 * MV_CONTRACTOR_2_CONTRACTOR_GROUP view name. Each method takes a stored-procedure command from
 * DbProvider, opens its connection, binds parameters and runs it. The connection is closed in a
 * finally block, so it is released on success and on error. List returns untyped rows through
 * LoadUniversal, Save sends the object as XML and returns the procedure's output id, and Delete
 * removes a row by id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using ralraRex.Common;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
	/// <summary>
	/// Клас предоставляет доступ к объектам из таблицы основных характеристик контрагентов привязанных к группе
	/// </summary>
	public class CONTRACTOR_2_CONTRACTOR_GROUP_DALC : DALCBase
	{
		/// <summary>
		/// DALCBase receives the entity type, its table name and the view name.
		/// </summary>
		public CONTRACTOR_2_CONTRACTOR_GROUP_DALC() : base(typeof(CONTRACTOR_2_CONTRACTOR_GROUP), "CONTRACTOR_2_CONTRACTOR_GROUP", "MV_CONTRACTOR_2_CONTRACTOR_GROUP")
		{

			this.mapper = new ralraRex.Common.DALCBase.LowerMapper();
		}

		#region Интерфейс предоставления доступа к данным
		#region list
		/// <summary>
        /// Получить типизированную коллекцию CONTRACTOR_2_CONTRACTOR_GROUP
        /// </summary>
        /// <param name="filter">описывает условие выборки объектов</param>
        /// <returns>IList типа CONTRACTOR_2_CONTRACTOR_GROUP</returns>
        public IList List(string filter)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_2_CONTRACTOR_GROUP_LIST");
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, Interfaces.Utils.GetString(filter));
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader dr = cmd.ExecuteReader();

                // The rows are read into ret before the finally block closes the connection.
                IList ret = LoadUniversal(dr);

                return ret;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

		#endregion

        /// <summary>
        /// Wraps the item as &lt;xml&gt;&lt;row&gt;…&lt;/row&gt;&lt;/xml&gt; through ToXml and
        /// passes it, with the user id, to USP_CONTRACTOR_2_CONTRACTOR_GROUP_SAVE.
        /// </summary>
        public long Save(int userId, CONTRACTOR_2_CONTRACTOR_GROUP item)
        {
            XmlDocument doc = new XmlDocument();// новый документ XML
            XmlNode rootNode = DalcUtils.AddNode(doc, doc, "xml");
            XmlNode node = DalcUtils.AddNode(doc, rootNode, "row");
            item.ToXml(doc, node);

            SqlCommand command = (SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_2_CONTRACTOR_GROUP_SAVE");
            DbProvider.OpenConnection(command.Connection);
            try
            {
                // @itemId is always sent as 0, whatever id the item holds. The value the procedure
                // writes back into it is what Save returns.
                DalcUtils.AddParameterIO(command, "@itemId", SqlDbType.BigInt, 8, 0);
                DalcUtils.AddParameterIn(command, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(command, "@xmlData", SqlDbType.NText, doc.InnerXml);
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
                // The output is unboxed to long, so a NULL output throws InvalidCastException.
                long itemId = (long)command.Parameters["@itemId"].Value;
                return itemId;
            }
            finally
            {
                DbProvider.CloseConnection(command.Connection);
            }

        }

        public void Delete(long itemId, bool deleting)
        {
            SqlCommand command = (SqlCommand)DbProvider.GetCommand("USP_CONTRACTOR_2_CONTRACTOR_GROUP_DEL"); 
            DbProvider.OpenConnection(command.Connection);
            try
            {
                // Only the id is bound before USP_CONTRACTOR_2_CONTRACTOR_GROUP_DEL runs.
                DalcUtils.AddParameterIn(command, "@itemId", SqlDbType.BigInt, itemId);
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(command.Connection);
            }
        }
     
        #endregion
		
	}
}
