/*
 * Maps ATS_CLASSIFIER_2_GOODS link objects to storage for the link business logic. It is
 * configured through the DALCBase constructor with the object type, two names and a GoodMapper.
 * New links are stored through the inherited Insert. Import runs a stored procedure on raw XML and
 * returns every result set it produces.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;
using ralraRex.Common.Params;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

#endregion Using

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Связь классификатора АТС с номенклатурой (ассесс)
    /// </summary>
    internal class ATS_CLASSIFIER_2_GOODS_DALC : DALCBase
    {
        /// <summary>
        /// The base receives the domain type plus two different names. The mapper is assigned right
        /// after, so it is in place before any load or insert runs.
        /// </summary>
        public ATS_CLASSIFIER_2_GOODS_DALC() : base(typeof(ATS_CLASSIFIER_2_GOODS), "ATS_CLASSIFIER_2_GOODS", "MV_GOODS_ATS_CLASSIFIER")
        {
            mapper = new GoodMapper();
        }

        public Int64 Save(ATS_CLASSIFIER_2_GOODS item)
        {
            // The id assigned by the inherited Insert is what the business logic returns as the
            // new link id.
            return this.Insert(item).ObjectId;
        }

        public static DataSet Import(String xmlData)
        {
            // It uses the configured connection string instead of instance state, which lets it be
            // static. The connection is disposed when the method returns.
            using (SqlConnection connection = new SqlConnection(Configuration.ConnectionString))
            {
                connection.Open();
                SqlCommandEx sqlStoredProcedure = new SqlCommandEx(@"ATS_CODE_IMPORT", connection);
                sqlStoredProcedure.AddParameterIn("@xmlData", SqlDbType.NText, xmlData);
                sqlStoredProcedure.CommandType = CommandType.StoredProcedure;
                DataSet dataSet = new DataSet();
                SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlStoredProcedure.SqlCommand);
                sqlAdapter.Fill(dataSet);
                return dataSet;
            }
        }

        public IList<ATS_CLASSIFIER_2_GOODS> List(string pFilter)
        {
            return null;
        }
    }
}
