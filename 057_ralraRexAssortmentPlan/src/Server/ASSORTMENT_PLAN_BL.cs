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
    /// Stores the per-store assortment plan (contractor and goods), for single goods and goods
    /// groups, and fills it from the base (chain-wide) plan.
    /// </summary>
    public class ASSORTMENT_PLAN_BL : ServerComponent
    {
        DataService_BL dataService = new DataService_BL();
        SqlLoader<ASSORTMENT_PLAN> loader = new SqlLoader<ASSORTMENT_PLAN>();

        /// <summary>
        /// Returns null unless exactly one row comes back, as the base plan's Load does.
        /// </summary>
        public ASSORTMENT_PLAN Load(long idGoods, long idContractor)
        {
            DataSet ds = Execute("USP_ASSORTMENT_PLAN_LOAD", "@ID_GOODS", idGoods, "@ID_CONTRACTOR", idContractor);
            return Single(ds);
        }

        public ASSORTMENT_PLAN LoadGroupById(long idGoodsGroup, long idContractor)
        {
            DataSet ds = Execute("USP_ASSORTMENT_PLAN_LOAD_GROUP", "@ID_GOODS_GROUP", idGoodsGroup, "@ID_CONTRACTOR", idContractor);
            return Single(ds);
        }

        public void Delete(long idGoods, long idContractor)
        {
            Execute("USP_ASSORTMENT_PLAN_DELETE", "@ID_GOODS", idGoods, "@ID_CONTRACTOR", idContractor);
        }

        /// <summary>
        /// Removes the whole stored plan; the import from Excel replaces it with its valid rows.
        /// </summary>
        public void Clear()
        {
            Execute("USP_ASSORTMENT_PLAN_CLEAR");
        }

        /// <summary>
        /// Copies the base plan into the plan of one contractor.
        /// </summary>
        public void FromBase(long idContractor)
        {
            Execute("USP_ASSORTMENT_PLAN_FROM_BASE", "@ID_CONTRACTOR", idContractor);
        }

        /// <summary>
        /// Copies the base plan into the plans of every contractor; the work is done on the
        /// database side.
        /// </summary>
        public void FillAssortmentPlanFromBaseAssortmentPlan()
        {
            Execute("USP_ASSORTMENT_PLAN_FILL_FROM_BASE_ASSORTMENT_PLAN");
        }

        /// <summary>
        /// Each item is saved in its own call, as the base plan's list save does.
        /// </summary>
        public void Save(List<ASSORTMENT_PLAN> list)
        {
            foreach (ASSORTMENT_PLAN item in list)
                Save(item);
        }

        public void Save(ASSORTMENT_PLAN item)
        {
            SaveItem("USP_ASSORTMENT_PLAN_SAVE", item);
        }

        /// <summary>
        /// Saves the plan of a goods group: ID_GOODS carries the group's id, as in the base plan.
        /// </summary>
        public void SaveGroup(ASSORTMENT_PLAN item)
        {
            SaveItem("USP_ASSORTMENT_PLAN_GROUP_SAVE", item);
        }

        /// <summary>
        /// Saves the plan of one goods item edited from the goods card.
        /// </summary>
        public void SaveAPGoods(ASSORTMENT_PLAN item)
        {
            SaveItem("USP_ASSORTMENT_PLAN_GOODS_SAVE", item);
        }

        /// <summary>
        /// The item is wrapped as XML/DATA before its own ToXml writes into it, the layout the base
        /// plan's save procedures read too.
        /// </summary>
        internal static string GetXml(ASSORTMENT_PLAN item)
        {
            XmlDocument xmlData = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlData, "XML", (string)null);
            XmlNode xmlData2 = Utils.AddNode(xmlRoot, "DATA", (string)null);
            item.ToXml(xmlData2);
            return xmlData.InnerXml;
        }

        private void SaveItem(string procedure, ASSORTMENT_PLAN item)
        {
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                cn.Open();
                using (SqlCommandEx cmd = new SqlCommandEx(procedure, cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_GOODS", SqlDbType.BigInt, Long2DbValue(item.ID_GOODS));
                    cmd.AddParameterIn("@ID_CONTRACTOR", SqlDbType.BigInt, Long2DbValue(item.ID_CONTRACTOR));
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, GetXml(item));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs a procedure with BigInt parameters given as name/value pairs; 0 goes as NULL.
        /// </summary>
        private DataSet Execute(string procedure, params object[] nameValues)
        {
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx(procedure, cn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    for (int i = 0; i < nameValues.Length; i += 2)
                        cmd.AddParameterIn((string)nameValues[i], SqlDbType.BigInt, Long2DbValue((long)nameValues[i + 1]));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                    }
                }
            }
            return ds;
        }

        private ASSORTMENT_PLAN Single(DataSet ds)
        {
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 1)
                return loader.GetList(ds.Tables[0])[0];
            return null;
        }

        private static object Long2DbValue(long value)
        {
            if (value == 0)
                return DBNull.Value;
            return value;
        }
    }
}
