using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.AssortmentPlan.Server
{
    /// <summary>
    /// Turns the rows read from the spreadsheet into plan rows: the database finds the goods and
    /// the contractor of each row and adds their names; a row it can't match comes back with id 0.
    /// </summary>
    public class AssortmentPlanImportFromExcel_BL
    {
        DataService_BL dataService = new DataService_BL();

        public List<ASSORTMENT_PLAN> LoadAdditionalInfo(List<AssortmentPlanImportFromExcel> items)
        {
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ASSORTMENT_PLAN_IMPORT_FROM_EXCEL_LOAD_INFO", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, GetXml(items));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                    }
                }
            }
            if (ds.Tables.Count == 0)
                return new List<ASSORTMENT_PLAN>();
            return new SqlLoader<ASSORTMENT_PLAN>().GetList(ds.Tables[0]);
        }

        /// <summary>
        /// XML/ITEMS/ITEM, one ITEM per row, each filled by the row's own ToXml.
        /// </summary>
        internal static string GetXml(IEnumerable<AssortmentPlanImportFromExcel> items)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(doc, "XML", "");
            XmlNode xmlItems = Utils.AddNode(xmlRoot, "ITEMS", "");
            foreach (AssortmentPlanImportFromExcel item in items)
                item.ToXml(Utils.AddNode(xmlItems, "ITEM", ""));
            return doc.InnerXml;
        }
    }
}
