/*
 * Server-side access to base assortment plans, classifiers and correction coefficients through SQL
 * Server stored procedures. Loads and deletes build EXEC text around an id and run it through
 * dataService, then map the first result table with a SqlLoader. Saves serialize the object into
 * an XML document and pass it as the NText parameter @XMLDATA over a new connection. A zero id is
 * sent as SQL NULL throughout, through Long2DbString for text commands and Long2DbValue for
 * parameters. The shared loader field maps BASE_ASSORTMENT_PLAN rows, while classifiers and
 * coefficients get their own loaders.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;
using ralraRex.AssortmentPlan.BusinessObjects;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Server
{
    public class BASE_ASSORTMENT_PLAN_BL : ServerComponent
    {
        /// <summary>
        /// Runs the text EXEC commands and supplies the connection string for every command that
        /// opens its own SqlConnection.
        /// </summary>
        DataService_BL dataService = new DataService_BL();
        /// <summary>
        /// Bound to the BASE_ASSORTMENT_PLAN table name, which the filter query in LoadFromGroup
        /// relies on; Load and LoadGroupById use it only to map rows they already fetched.
        /// </summary>
        SqlLoader<BASE_ASSORTMENT_PLAN> loader;

        public BASE_ASSORTMENT_PLAN_BL()
            : base()
        {
            loader = new SqlLoader<BASE_ASSORTMENT_PLAN>("BASE_ASSORTMENT_PLAN", dataService);
        }

        /// <summary>
        /// Returns a plan only when the procedure yields exactly one row; zero or several rows both
        /// give null, and an idGoods of 0 is sent as NULL.
        /// </summary>
        public BASE_ASSORTMENT_PLAN Load(long idGoods)
        {
            DataSet ds = dataService.Execute(string.Format("EXEC USP_BASE_ASSORTMENT_PLAN_LOAD {0}", Long2DbString(idGoods)));
            if (ds.Tables[0].Rows.Count == 1)
                return this.loader.GetList(ds.Tables[0])[0];
            else
                return null;
        }

        /// <summary>
        /// Same single-row rule as Load, but the id is passed to the group load procedure.
        /// </summary>
        public BASE_ASSORTMENT_PLAN LoadGroupById(long idGoodsGroup)
        {
            DataSet ds = dataService.Execute(string.Format("EXEC USP_BASE_ASSORTMENT_PLAN_LOAD_GROUP {0}", Long2DbString(idGoodsGroup)));
            if (ds.Tables[0].Rows.Count == 1)
                return this.loader.GetList(ds.Tables[0])[0];
            else
                return null;
        }

        /// <summary>
        /// A zero id produces "EXEC USP_BASE_ASSORTMENT_PLAN_DELETE NULL".
        /// </summary>
        public void Delete(long idGoods)
        {
            dataService.Execute(string.Format("EXEC USP_BASE_ASSORTMENT_PLAN_DELETE {0}", Long2DbString(idGoods)));
        }

        public void FromGoods()
        {
            dataService.Execute("EXEC USP_BASE_ASSORTMENT_PLAN_FROM_GOODS");
        }

        /// <summary>
        /// Each item goes through its own connection and call, and no transaction encloses the
        /// loop, so items saved before a failing one are not rolled back here.
        /// </summary>
        public void Save(List<BASE_ASSORTMENT_PLAN> list)
        {
            foreach (BASE_ASSORTMENT_PLAN bap in list)
            {
                this.Save(bap);
            }
        }

        public void Save(BASE_ASSORTMENT_PLAN item)
        {
            // Builds <XML><DATA>…</DATA></XML>; the item writes its own fields under DATA.
            XmlDocument xmlData = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlData, "XML", (string)null);
            XmlNode xmlData2 = Utils.AddNode(xmlRoot, "DATA", (string)null);
            item.ToXml(xmlData2);

            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BASE_ASSORTMENT_PLAN_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // ID_GOODS of 0 becomes DBNull, so the procedure receives NULL rather than 0.
                    cmd.AddParameterIn("@ID_GOODS", SqlDbType.BigInt, Long2DbValue(item.ID_GOODS));
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData.InnerXml);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same XML shape and parameters as Save, but sent to the group save procedure.
        /// </summary>
        public void SaveGroup(BASE_ASSORTMENT_PLAN item)
        {
            XmlDocument xmlData = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlData, "XML", (string)null);
            XmlNode xmlData2 = Utils.AddNode(xmlRoot, "DATA", (string)null);
            item.ToXml(xmlData2);

            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BASE_ASSORTMENT_PLAN_GROUP_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_GOODS", SqlDbType.BigInt, Long2DbValue(item.ID_GOODS));
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData.InnerXml);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Maps an id for use as a parameter value: 0 gives DBNull.Value, 5 gives a boxed 5.
        /// </summary>
        private object Long2DbValue(long value)
        {
            if (value == 0)
                return DBNull.Value;
            else
                return value;
        }

        /// <summary>
        /// Maps an id into EXEC text: 0 gives "NULL" and 42 gives "42". Because the input is a
        /// long, only digits and a minus sign can reach the SQL text.
        /// </summary>
        private string Long2DbString(long value)
        {
            if (value == 0)
                return "NULL";
            else
                return value.ToString();
        }

        /// <summary>
        /// Runs a parameterized EXEC as text and maps only the first table into Classifier objects.
        /// The connection is never opened here, since SqlDataAdapter.Fill opens and closes a closed
        /// connection itself.
        /// </summary>
        public List<Classifier> GetClassifiers(ClassifierType type)
        {
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("EXEC USP_GET_CLASSIFIERS_BY_TYPE @MNEMOCODE", cn))
                {
                    cmd.CommandType = CommandType.Text;
                    // A null Mnemocode is sent as DBNull.
                    cmd.AddParameterIn("@MNEMOCODE", SqlDbType.NVarChar, (object)type.Mnemocode ?? DBNull.Value);

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                    }
                }
            }
            SqlLoader<Classifier> loader = new SqlLoader<Classifier>();
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Unlike Save, the whole list goes to the procedure in one call as a single XML document.
        /// </summary>
        public void SaveCorrectionCoefficients(List<CORRECTION_COEFFICIENT> list)
        {
            XmlDocument xmlData = GetDocument(list);
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_CORRECTION_COEFFICIENTS_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlData.InnerXml);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Produces &lt;XML&gt;&lt;ITEMS&gt;&lt;ITEM&gt;…&lt;/ITEM&gt;…&lt;/ITEMS&gt;&lt;/XML&gt;,
        /// where each item fills its own ITEM node; an empty list leaves ITEMS with no children.
        /// </summary>
        private XmlDocument GetDocument(IEnumerable<CORRECTION_COEFFICIENT> list)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(doc, "XML",""); 
            XmlNode xmlItems = Utils.AddNode(xmlRoot, "ITEMS","");

            XmlNode xmlItem;
            foreach (CORRECTION_COEFFICIENT item in list)
            {
                xmlItem = Utils.AddNode(xmlItems, "ITEM","");
                item.ToXml(xmlItem);
            }
           
            return doc;
        }

        public List<CORRECTION_COEFFICIENT> LoadCorrectionCoefficients()
        {
            DataSet resultDS = dataService.Execute("EXEC USP_CORRECTION_COEFFICIENTS_LOAD");
            SqlLoader<CORRECTION_COEFFICIENT> loader = new SqlLoader<CORRECTION_COEFFICIENT>();
            return loader.GetList(resultDS.Tables[0]);
        }

        /// <summary>
        /// The group id is formatted straight into the filter. Unlike the EXEC paths, 0 becomes
        /// "ID_GOODS_GROUP=0", not NULL.
        /// </summary>
        public List<BASE_ASSORTMENT_PLAN> LoadFromGroup(long idGoodsGroup)
        {
            return this.loader.GetList(string.Format("ID_GOODS IN (SELECT ID_GOODS FROM GOODS_2_GROUP WHERE ID_GOODS_GROUP={0})", idGoodsGroup));
        }
    }
}
