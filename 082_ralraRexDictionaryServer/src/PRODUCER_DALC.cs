/*
 * Reads and writes producer rows in SQL Server through stored procedures, with the base class
 * given the PRODUCER type and the table and view names. List, Delete and Import open their own
 * connection from the configured connection string. Both Save overloads instead take a command
 * from DbProvider, open its connection and close it in a finally block. The object Save serialises
 * the item into an xml/row document and sends its current id as an input-output parameter, reading
 * the stored id back afterwards. FindProducerOrCreateNew chains a lookup, a save and a reload, so
 * the caller receives the row as stored.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx;
using System.Data;
using Dapper;

namespace ralraRex.Dictionary.Server
{
	/// <summary>
	/// Производители
	/// </summary>
    public class PRODUCER_DALC : DALCBase
	{
		public PRODUCER_DALC() : base(typeof(PRODUCER),"PRODUCER", "MV_PRODUCER")
		{
			// Installs a LowerMapper in the inherited mapper field when the object is built,
			// before any load runs.
			mapper = new LowerMapper();
		}

		[Obsolete("In new developments use LoadUniversal technology")]
		public IList List(string filter)
		{
			using (SqlConnection c = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				c.Open();
                SqlCommand cmd = new SqlCommand("USP_PRODUCER_LIST", c);
                // The filter is sent to the procedure as a parameter value, not concatenated into
                // SQL text here.
                DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, Utils.GetString(filter));
				cmd.CommandType = CommandType.StoredProcedure;
				// LoadUniversal must consume this reader before returning, because the using block
				// disposes the connection as soon as the method leaves.
				SqlDataReader reader = cmd.ExecuteReader();

				// далее создается коллекция и возвращается
				return LoadUniversal(reader);	
			}
		}

		public PRODUCER Load(long itemId)
		{
			return (PRODUCER)GetObject(new ParamSet("ID_PRODUCER", itemId), false);
		}

		public void Delete(long itemId, bool deleting)
		{
			using (SqlConnection c = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				c.Open();
                SqlCommand cmd = new SqlCommand("USP_PRODUCER_DEL", c);
				cmd.CommandType = CommandType.StoredProcedure;
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                DalcUtils.AddParameterIn(cmd, "@deleting", SqlDbType.Bit, deleting);
				cmd.ExecuteNonQuery();
			}
		}

        public long Save(long userId, PRODUCER item)
		{
			XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlContent = DalcUtils.AddNode(xmlDoc, xmlDoc, "xml");
            XmlNode nodeRow = DalcUtils.AddNode(xmlDoc, xmlContent, "row");
			item.ToXml(xmlDoc, nodeRow);
			SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_PRODUCER_SAVE");
			DbProvider.OpenConnection(cmd.Connection);
			try
			{
                // @itemId is input-output: the item's current id goes in, and the procedure writes
                // the stored id back into the same parameter.
                DalcUtils.AddParameterIO(cmd, "@itemId", SqlDbType.BigInt, 8, item.ID_PRODUCER);
				DalcUtils.AddParameterIn(cmd, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(cmd, "@xmlData", SqlDbType.NText, xmlDoc.InnerXml);
				cmd.CommandType = CommandType.StoredProcedure;		
				cmd.ExecuteNonQuery();					
				// Unboxes straight to long, so this relies on the procedure having set @itemId to
				// a non-null value.
				long newId = (long)cmd.Parameters["@itemId"].Value;
				return newId;

			}
			finally
			{
				// Runs on success and on exception alike, so the provider's connection is closed
				// even when the procedure fails.
				DbProvider.CloseConnection(cmd.Connection);
			}

		}


        public static DataSet Import(string xmlData)
        {
            using (SqlConnection l = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                l.Open();


                ralraRex.MetaData.Server.SqlCommandEx sqlCmd = new ralraRex.MetaData.Server.SqlCommandEx(
                    "PRODUCER_IMPORT", l);

                sqlCmd.AddParameterIn("@xmlData", SqlDbType.NText, xmlData);

                sqlCmd.CommandType = CommandType.StoredProcedure;

                DataSet ds = new DataSet();

                SqlDataAdapter da = new SqlDataAdapter(sqlCmd.SqlCommand);

                // Fill creates one DataTable per result set the import procedure returns, so the
                // caller receives every set it produces.
                da.Fill(ds);

                return ds;
            }
        }


		public long Save (long userId, string xmlData)
		{
			SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_PRODUCER_SAVE");
			DbProvider.OpenConnection(cmd.Connection);
			try
			{
                // Starts @itemId at 0 because the row data arrive only as XML here; the resulting
                // id comes back through the same parameter.
                DalcUtils.AddParameterIO(cmd, "@itemId", SqlDbType.BigInt, 8, 0);
                DalcUtils.AddParameterIn(cmd, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(cmd, "@xmlData", SqlDbType.NText, xmlData);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();					
				// Utils.GetLong converts the returned value rather than unboxing it directly as
				// the object overload does.
				long newId = Utils.GetLong(cmd.Parameters["@itemId"].Value);
				return newId;
			}
			finally
			{
				DbProvider.CloseConnection(cmd.Connection);
			}

		}

          

	    public PRODUCER FindProducerOrCreateNew(string producerName, long idCountry)
	    {
	        // Both NAME and ID_COUNTRY must match; when several rows match, the first one in the
	        // returned list is used.
	        var producer = LoadUniversal(new ParamSet("NAME", producerName).And(new ParamSet("ID_COUNTRY", idCountry)));
	        if (producer != null && producer.Count > 0)
	        {
	            return (PRODUCER) producer[0];
	        }
	        
            PRODUCER item = new PRODUCER();
	        item.NAME = producerName;
            item.ID_COUNTRY = idCountry;
	        // Records the current user from SecurityContextEx as the saver, whereas
	        // PRODUCER_BL.Save passes 0.
	        long producerId = Save(SecurityContextEx.ID_USER, item);
            // Reloads by the new id so the result carries what the database holds for the row, not
            // just the two fields set above.
            return Load(producerId);
	    }
        
	}
}
