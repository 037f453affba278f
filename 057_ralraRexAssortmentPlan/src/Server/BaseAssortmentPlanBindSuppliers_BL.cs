/*
 * Loads and saves the supplier bound to each base assortment plan item, and fills missing
 * suppliers from a stored procedure. Load maps the first result table into the AssortmentPlan list
 * of a new BaseAssortmentPlanBindSuppliers. Save and BindLastSuppliers both serialize items with
 * GetDocument into <XML><BASE_ASSORTMENT_PLAN> nodes carrying ID_GOODS and, when non-zero,
 * ID_SUPPLIER. BindLastSuppliers writes its results back into the caller's own objects, matched by
 * ID_GOODS.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Server;

using ralraRex.AssortmentPlan.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.AssortmentPlan.Server
{
    public class BaseAssortmentPlanBindSuppliers_BL
    {
        DataService_BL bl;
        SqlLoader<BASE_ASSORTMENT_PLAN> baplanLoader;

        public BaseAssortmentPlanBindSuppliers_BL()
        {
            bl = new DataService_BL();
            baplanLoader = new SqlLoader<BASE_ASSORTMENT_PLAN>();
        }

        /// <summary>
        /// When the procedure returns no tables, the result keeps whatever AssortmentPlan list its
        /// constructor made.
        /// </summary>
        public BaseAssortmentPlanBindSuppliers Load()
        {
            DataSet resultDS = bl.Execute("EXEC USP_BASE_ASSORTMENT_PLAN_BIND_SUPPLIERS_LOAD");

            BaseAssortmentPlanBindSuppliers res = new BaseAssortmentPlanBindSuppliers();
            if (resultDS.Tables.Count > 0)
                res.AssortmentPlan.AddRange(baplanLoader.GetList(resultDS.Tables[0]));

            return res;
        }

        public void Save(BaseAssortmentPlanBindSuppliers item)
        {
            // The whole plan list is sent in one call, including items whose supplier is 0, which
            // appear with ID_GOODS only.
            XmlDocument xmlData = GetDocument(item.AssortmentPlan);

            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BASE_ASSORTMENT_PLAN_BIND_SUPPLIERS_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = xmlData.InnerXml;
                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private XmlDocument GetDocument(List<BASE_ASSORTMENT_PLAN> list)
        {
            XmlDocument doc = new XmlDocument();

            XmlNode xmlRoot = Utils.AddNode(doc, "XML");

            XmlNode xmlNode;

            foreach (BASE_ASSORTMENT_PLAN bap in list)
            {
                xmlNode = Utils.AddNode(xmlRoot, "BASE_ASSORTMENT_PLAN");

                Utils.AddNode(xmlNode, "ID_GOODS", bap.ID_GOODS);

                // An ID_SUPPLIER of 0 means no supplier, so the element is left out rather than
                // written as 0.
                if (bap.ID_SUPPLIER != 0)
                    Utils.AddNode(xmlNode, "ID_SUPPLIER", bap.ID_SUPPLIER);
            }

            return doc;
        }

        /// <summary>
        /// Sends only the items with ID_SUPPLIER 0 and copies the returned supplier id and name
        /// onto the matching items in the caller's list. For example, given goods 7 with supplier 0
        /// and goods 8 with supplier 3, only goods 7 is sent; a returned row for 7 with supplier 12
        /// sets item 7 to 12 and leaves item 8 unchanged.
        /// </summary>
        public void BindLastSuppliers(List<BASE_ASSORTMENT_PLAN> list)
        {
            XmlDocument doc = GetDocument(list.FindAll(bap => bap.ID_SUPPLIER == 0));

            DataSet resultDS = new DataSet();

            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BASE_ASSORTMENT_PLAN_BIND_SUPPLIERS_BIND_LAST", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = doc.InnerXml;

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        // Fill opens the unopened connection for the call and closes it
                        // afterwards.
                        da.Fill(resultDS);
                    }
                }
            }

            if (resultDS.Tables.Count > 0)
            {
                List<BASE_ASSORTMENT_PLAN> lst = baplanLoader.GetList(resultDS.Tables[0]);
                BASE_ASSORTMENT_PLAN bap;
                foreach (BASE_ASSORTMENT_PLAN bap2 in lst)
                {
                    // Find takes the first item with that ID_GOODS, so among duplicates only the
                    // first is updated; rows with no match are ignored.
                    bap = list.Find(i => i.ID_GOODS == bap2.ID_GOODS);
                    if (bap != null)
                    {
                        bap.ID_SUPPLIER = bap2.ID_SUPPLIER;
                        bap.SUPPLIER_NAME = bap2.SUPPLIER_NAME;
                    }

                }
            }
        }
    }
}
