using System;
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
    /// Loads and saves a contractor's minimum quantities over the base plan lines, and calculates
    /// them from the sales of a period.
    /// </summary>
    public class AssortmentPlanQuantityMin_BL
    {
        DataService_BL dataService = new DataService_BL();
        SqlLoader<BASE_ASSORTMENT_PLAN> loader = new SqlLoader<BASE_ASSORTMENT_PLAN>();

        public AssortmentPlanQuantityMin Load(long idContractor)
        {
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ASSORTMENT_PLAN_QUANTITY_MIN_LOAD", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor);
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                    }
                }
            }
            AssortmentPlanQuantityMin result = new AssortmentPlanQuantityMin();
            result.Id_contractor = idContractor;
            if (ds.Tables.Count > 0)
                result.AssortmentPlan.AddRange(loader.GetList(ds.Tables[0]));
            return result;
        }

        public void Save(AssortmentPlanQuantityMin item)
        {
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ASSORTMENT_PLAN_QUANTITY_MIN_SAVE", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_CONTRACTOR", SqlDbType.BigInt, item.Id_contractor);
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, GetXml(item.AssortmentPlan));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads how much of each goods item of the plan the contractor sold in the period by the
        /// chosen operations, then sets the lines' minimum quantities from it.
        /// </summary>
        public void AutoCalcQuantityMin(long idContractor, List<BASE_ASSORTMENT_PLAN> plan, AssortmentPlanQuantityMinCalculateParam param)
        {
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_ASSORTMENT_PLAN_QUANTITY_MIN_SALES", cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_CONTRACTOR", SqlDbType.BigInt, idContractor);
                    cmd.AddParameterIn("@DATE_FROM", SqlDbType.DateTime, param.DateFrom);
                    cmd.AddParameterIn("@DATE_TO", SqlDbType.DateTime, param.DateTo);
                    cmd.AddParameterIn("@CODE_OPERS", SqlDbType.NVarChar, string.Join(",", param.CodeOperations));
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, GetXml(plan));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                    }
                }
            }
            Dictionary<long, decimal> sold = new Dictionary<long, decimal>();
            if (ds.Tables.Count > 0)
                foreach (DataRow row in ds.Tables[0].Rows)
                    sold[Convert.ToInt64(row["ID_GOODS"])] = Convert.ToDecimal(row["QUANTITY"]);
            ApplySales(plan, sold, param);
        }

        /// <summary>
        /// The minimum covers param.Days days at the period's average daily sales, rounded up to a
        /// whole unit; a line with no sales gets 0. Every calculated line is marked filled.
        /// </summary>
        public static void ApplySales(List<BASE_ASSORTMENT_PLAN> plan, IDictionary<long, decimal> sold, AssortmentPlanQuantityMinCalculateParam param)
        {
            int periodDays = (param.DateTo.Date - param.DateFrom.Date).Days + 1;
            if (periodDays < 1)
                periodDays = 1;
            foreach (BASE_ASSORTMENT_PLAN bap in plan)
            {
                decimal quantity;
                if (!sold.TryGetValue(bap.ID_GOODS, out quantity) || quantity < 0)
                    quantity = 0;
                bap.QUANTITY_MIN = Math.Ceiling(quantity / periodDays * param.Days);
                bap.QUANTITY_MIN_FILLED = true;
            }
        }

        /// <summary>
        /// XML/ITEM per line: ID_GOODS always, QUANTITY_MIN only for lines marked filled, so a
        /// cleared line reaches the procedure without a minimum.
        /// </summary>
        internal static string GetXml(List<BASE_ASSORTMENT_PLAN> list)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(doc, "XML", "");
            foreach (BASE_ASSORTMENT_PLAN bap in list)
            {
                XmlNode xmlItem = Utils.AddNode(xmlRoot, "ITEM", "");
                Utils.AddNode(xmlItem, "ID_GOODS", bap.ID_GOODS);
                if (bap.QUANTITY_MIN_FILLED)
                    Utils.AddNode(xmlItem, "QUANTITY_MIN", bap.QUANTITY_MIN);
            }
            return doc.InnerXml;
        }
    }
}
