/*
 * Country data access. List, Load and Delete open their own SqlConnection from ConfigSystem and
 * dispose it through using. Save instead takes a DbProvider command and closes its connection in
 * finally. FindCountryOrCreateNew combines List, Save and Load to return a country with an exact
 * name, adding it first when no match exists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using System.Data;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class COUNTRY_DALC : DALCBase
    {
        public COUNTRY_DALC()
            : base(typeof(COUNTRY), "COUNTRY", "MV_COUNTRY")
        {
            mapper = new LowerMapper();
        }

        public System.Collections.IList List(string filter)
        {
            using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("USP_COUNTRY_LIST", cn);
                DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, ralraRex.Interfaces.Utils.GetString(filter));
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader reader = cmd.ExecuteReader();
                // LoadUniversal runs while the connection is open. The list it builds is returned
                // after the using block has closed the connection.
                return base.LoadUniversal(reader);
            }
        }

        public Dictionary.BusinessObjects.COUNTRY Load(long itemId)
        {
            using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("USP_COUNTRY_LOAD", cn);
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataReader reader = cmd.ExecuteReader();
                IList arr = base.LoadUniversal(reader);
                // Only the first loaded row is returned. No rows gives null.
                if (arr.Count > 0)
                {
                    return arr[0] as Dictionary.BusinessObjects.COUNTRY;
                }
                else
                {
                    return null;
                }
            }
        }

        public void Delete(long itemId, bool deleting)
        {
            using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("USP_COUNTRY_DEL", cn);
                DalcUtils.AddParameterIn(cmd, "@itemId", SqlDbType.BigInt, itemId);
                DalcUtils.AddParameterIn(cmd, "@deleting", SqlDbType.Bit, deleting);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        public long Save(long userId, Dictionary.BusinessObjects.COUNTRY item)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode nd = DalcUtils.AddNode(xmlDoc, xmlDoc, "xml");
            System.Xml.XmlNode nd1 = DalcUtils.AddNode(xmlDoc, nd, "row");
            item.ToXml(xmlDoc, nd1);

            SqlCommand cmd = ((SqlCommand)DbProvider.GetCommand("USP_COUNTRY_SAVE"));
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // Input/output parameter. The ID the procedure writes back is returned, not
                // item.ID_COUNTRY.
                DalcUtils.AddParameterIO(cmd, "@itemId", SqlDbType.BigInt, 8, item.ID_COUNTRY);
                DalcUtils.AddParameterIn(cmd, "@userId", SqlDbType.BigInt, userId);
                DalcUtils.AddParameterIn(cmd, "@xmlData", SqlDbType.NText, xmlDoc.InnerXml);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                long id = (long)cmd.Parameters["@itemId"].Value;
                return id;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public BusinessObjects.COUNTRY FindCountryOrCreateNew(string countryName)
        {
            // The name is embedded in the filter literal with quotes doubled, so Cote d'Ivoire
            // becomes NAME = 'Cote d''Ivoire'. A null name is searched as an empty string.
            IList c = this.List(String.Format("NAME = '{0}'", (countryName ?? string.Empty).Replace("'", "''")));
            if (c != null && c.Count > 0)
            {
                // When several countries share the name, the first one returned is used.
                return (COUNTRY)c[0];
            }
            else
            {
                COUNTRY country = new COUNTRY();
                country.NAME = countryName;
                // Saved under the current user's ID from SecurityContextEx. The country is then
                // reloaded by the returned ID, so the caller gets the stored row with its new key.
                var countryId = this.Save(MetaData.Client.SecurityContextEx.ID_USER, country);
                return this.Load(countryId);
            }
            
        }
    }
}
