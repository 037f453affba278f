/*
 * Loads, saves and deletes goods classifiers and their links to goods. Some methods build EXEC
 * text that writes a Guid as a quoted literal or as NULL for Guid.Empty, run it through bl.Execute
 * and map the first result table with a SqlLoader. Others build a SqlCommandEx with typed
 * parameters and either fill a DataSet through a SqlDataAdapter or call ExecuteNonQuery. Batch
 * operations (GetClassifiers, ReplaceGoods, RemoveGoods) pack their items into one XML document
 * sent as @XMLDATA. Save copies the id returned by the database back onto the caller's object.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects;
using System;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Бизнес-логика таблицы: "Группы номенклатурных позиций"
    /// </summary>
    public class GOODS_CLASSIFIER_BL
    {    
        #region Fields
        /// <summary>
        /// Runs the text batches through Execute and supplies the connection string for the typed
        /// commands.
        /// </summary>
        DataService_BL bl;
        /// <summary>
        /// Maps result rows to GOODS_CLASSIFIER objects.
        /// </summary>
        SqlLoader<GOODS_CLASSIFIER> classifierLoader;
        /// <summary>
        /// Maps result rows to GOODS_CLASSIFIER_2_GOODS link objects.
        /// </summary>
        SqlLoader<GOODS_CLASSIFIER_2_GOODS> classifier2GoodsLoader;
        #endregion
        #region Public constructors

        public GOODS_CLASSIFIER_BL()
        {
            bl = new DataService_BL();
            classifierLoader = new SqlLoader<GOODS_CLASSIFIER>();
            classifier2GoodsLoader = new SqlLoader<GOODS_CLASSIFIER_2_GOODS>();
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Guid.Empty becomes the literal NULL, so the batch reads "EXEC USP_GOODS_CLASSIFIER_LOAD
        /// NULL". Any other id is wrapped in single quotes.
        /// </summary>
        public GOODS_CLASSIFIER Load(Guid idGlobal)
        {
            DataSet ds = bl.Execute(String.Format(
                @"EXEC USP_GOODS_CLASSIFIER_LOAD {0}",
                idGlobal == Guid.Empty
                    ? "NULL" : String.Format("'{0}'", idGlobal)));
            List<GOODS_CLASSIFIER> list = classifierLoader.GetList(ds.Tables[0]);
            // Only the first mapped row is returned. If the table has no rows, the result is null.
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }

        /// <summary>
        /// Sends the classifier id, goods id and rating from one link object. The connection opens
        /// only after all parameters are set.
        /// </summary>
        public void SaveRaiting(GOODS_CLASSIFIER_2_GOODS goods)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_UPDATE_GOODS_CLASSIFIER_RAITING", conn);
                cmd.Parameters.Add(
                    new SqlParameter("@ID_GOODS_CLASSIFIER", SqlDbType.UniqueIdentifier)).Value = goods.ID_GOODS_CLASSIFIER;
                cmd.Parameters.Add(
                    new SqlParameter("@ID_GOODS", SqlDbType.UniqueIdentifier)).Value = goods.ID_GOODS;
                cmd.Parameters.Add(
                    new SqlParameter("@RAITING", SqlDbType.Int)).Value = goods.RAITING;
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void Save(GOODS_CLASSIFIER classifier)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xml = xmlDoc.AddNode("XML");
            XmlNode node = xml.AddNode("GOODS_CLASSIFIER");
            classifier.ToXml(node);
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_CLASSIFIER_SAVE", conn);
                cmd.Parameters.Add(
                    new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                cmd.Parameters.Add(
                    new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Direction = ParameterDirection.Output;
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();

                // Output parameters are filled only after ExecuteNonQuery, so this read must stay
                // after the call.
                Object returnID = (Guid)cmd.Parameters["@ID_GLOBAL"].Value;

                Guid ID = Guid.Empty;
                if (returnID != null && returnID is Guid)
                {
                    ID = (Guid)returnID;
                }
                // Writes the returned id back so the caller's object matches the stored row.
                classifier.ID_GOODS_CLASSIFIER = ID;
            }
        }

        public void Delete(GOODS_CLASSIFIER classifier)
        {
            // A null classifier and an empty id both send NULL to the remove procedure.
            Guid id_global = classifier == null ? Guid.Empty : classifier.ID_GOODS_CLASSIFIER;
            bl.Execute(
                String.Format(
                    @"EXEC USP_GOODS_CLASSIFIER_REMOVE {0}",
                    id_global == Guid.Empty ?
                    "NULL" :
                    String.Format("'{0}'", id_global)));
        }


        /// <summary>
        /// Guid.Empty entries are skipped when the XML is built. An empty or all-empty list still
        /// sends the bare root node.
        /// </summary>
        public List<GOODS_CLASSIFIER_2_GOODS> GetClassifiers(List<Guid> goodsGlobals)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xml = xmlDoc.AddNode("XML");
            foreach (Guid ID in goodsGlobals)
            {
                if (ID != Guid.Empty)
                    xml.AddNode("ID_GOODS", ID);
            }
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_GET_GOODS_CLASSIFIERS", conn);

                cmd.Parameters.Add(
                    new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                // Fill opens and closes the connection itself when it is closed. Returning inside
                // the using block still disposes the connection.
                adapter.Fill(ds);
                return classifier2GoodsLoader.GetList(ds.Tables[0]);
            }

        }

        /// <summary>
        /// Adds one GOODS_CLASSIFIER_2_GOODS element per item, filled by the item's ToXml, so the
        /// whole list is replaced in a single procedure call.
        /// </summary>
        public void ReplaceGoods(List<GOODS_CLASSIFIER_2_GOODS> items)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xml = xmlDoc.AddNode("XML");
            XmlNode node;
            foreach (GOODS_CLASSIFIER_2_GOODS item in items)
            {
                node = xml.AddNode("GOODS_CLASSIFIER_2_GOODS"); 
                item.ToXml(node);
            }
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_CLASSIFIER_REPLACE_GOODS", conn);

                cmd.Parameters.Add(
                    new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses the same XML shape as ReplaceGoods but sends it to the remove procedure.
        /// </summary>
        public void RemoveGoods(List<GOODS_CLASSIFIER_2_GOODS> items)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xml = xmlDoc.AddNode("XML");
            XmlNode node;
            foreach (GOODS_CLASSIFIER_2_GOODS item in items)
            {
                node = xml.AddNode("GOODS_CLASSIFIER_2_GOODS");
                item.ToXml(node);
            }
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_CLASSIFIER_REMOVE_GOODS", conn);
                cmd.Parameters.Add(
                    new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Список групп номенклатурных позиций
        /// </summary>
        public List<GOODS_CLASSIFIER> GoodsClassifierList()
        {

            // String.Format has no arguments here, so the text is run exactly as written.
            DataSet ds = bl.Execute(String.Format(
                @"EXEC PL_GOODS_CLASSIFIER"));
            return classifierLoader.GetList(ds.Tables[0]);
        }




        /// <summary>
        /// Список групп номенклатурных позиций
        /// </summary>
        public List<GOODS_CLASSIFIER> GoodsClassifierList(string aFilter)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                SqlCommandEx cmd = new SqlCommandEx("PL_GOODS_CLASSIFIER", conn);
                
                cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = DBNull.Value;
                cmd.Parameters.Add(new SqlParameter("@FILTER", SqlDbType.VarChar)).Value = aFilter.Trim();

                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                adapter.Fill(ds);
                return classifierLoader.GetList(ds.Tables[0]);
            }
        }


        /// <summary>
        /// A null classifier returns an empty list without calling the database. An empty id is
        /// sent as NULL.
        /// </summary>
        public List<GOODS_CLASSIFIER_2_GOODS> Goods2GoodsClassifierList(GOODS_CLASSIFIER gc)
        {
            List<GOODS_CLASSIFIER_2_GOODS> res = new List<GOODS_CLASSIFIER_2_GOODS>();
            if (gc == null)
                return res;
            DataSet ds = bl.Execute(String.Format(
                @"PL_GOODS_CLASSIFIER_2_GOODS {0}", 
                gc.ID_GOODS_CLASSIFIER == Guid.Empty ? "NULL" : String.Format( "'{0}'" , gc.ID_GOODS_CLASSIFIER )));
            return classifier2GoodsLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Sends NULL for the classifier and 1 as the second argument.
        /// </summary>
        public List<GOODS_CLASSIFIER_2_GOODS> GoodsList()
        {
            DataSet ds = bl.Execute(String.Format(@"PL_GOODS_CLASSIFIER_2_GOODS NULL, 1"));
            return classifier2GoodsLoader.GetList(ds.Tables[0]);
        }

        public List<GOODS_CLASSIFIER_2_GOODS> GoodsList(string aFilter)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                SqlCommandEx cmd = new SqlCommandEx("PL_GOODS_CLASSIFIER_2_GOODS", conn);

                cmd.Parameters.Add(new SqlParameter("@ID_GOODS_CLASSIFIER", SqlDbType.UniqueIdentifier)).Value = DBNull.Value;
                cmd.Parameters.Add(new SqlParameter("@EXT", SqlDbType.Bit)).Value = true;
                cmd.Parameters.Add(new SqlParameter("@FILTER", SqlDbType.VarChar)).Value = aFilter.Trim();

                cmd.CommandType = CommandType.StoredProcedure;
                DataSet ds = new DataSet();
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                adapter.Fill(ds);
                return classifier2GoodsLoader.GetList(ds.Tables[0]);
            }
        }
        #endregion
    }
}
