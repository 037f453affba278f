using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Server
{
    /// <summary>
    /// The rows of a label job: loads them for the chosen lots, tells whether a lot's goods are
    /// in given groups, marks a lot's label printed and keeps a changed packing factor.
    /// </summary>
    public class LABEL_PRINT_ITEM_BL
    {
        private readonly DataService_BL dataService;

        public LABEL_PRINT_ITEM_BL()
            : this(null)
        {
        }

        public LABEL_PRINT_ITEM_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
        }

        /// <summary>
        /// One row per lot (USP_LABEL_PRINT_ITEM_LOAD with the lots as XML); printKiz asks for the
        /// marked goods' codes too.
        /// </summary>
        public List<LABEL_PRINT_ITEM> Load(List<LABEL_PRINT_LOT> lots, bool printKiz)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            foreach (LABEL_PRINT_LOT lot in lots)
            {
                XmlNode node = Utils.AddNode(root, "LOT");
                Utils.AddNode(node, "ID_LOT_GLOBAL", lot.ID_LOT_GLOBAL);
                Utils.AddNode(node, "QUANTITY", lot.QUANTITY);
            }
            var table = new DataTable();
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var adapter = new SqlDataAdapter("USP_LABEL_PRINT_ITEM_LOAD", con))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                adapter.SelectCommand.Parameters.AddWithValue("@PRINT_KIZ", printKiz);
                adapter.Fill(table);
            }
            return new SqlLoader<LABEL_PRINT_ITEM>(dataService).GetList(table);
        }

        /// <summary>
        /// Whether the goods of the lot belong to one of the goods groups of the parameters; false
        /// when no group is given.
        /// </summary>
        public bool EvaluateGroups(Guid idLotGlobal, List<LABEL_PRINT_COND_EXPR_PARAM> values)
        {
            Guid[] groups;
            if (!LABEL_PRINT_COND_EXPR_PARAM.GetValues(ExpressionProperty.GoodsGroup, values, out groups))
            {
                return false;
            }
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand())
            {
                var names = new StringBuilder();
                for (int i = 0; i < groups.Length; i++)
                {
                    names.Append(i == 0 ? "@G0" : ", @G" + i);
                    cmd.Parameters.AddWithValue("@G" + i, groups[i]);
                }
                cmd.Parameters.AddWithValue("@ID_LOT_GLOBAL", idLotGlobal);
                cmd.CommandText =
                    "SELECT COUNT(*) FROM LOT L " +
                    "JOIN GOODS_2_GROUP G2G ON G2G.ID_GOODS = L.ID_GOODS " +
                    "JOIN GOODS_GROUP GG ON GG.ID_GOODS_GROUP = G2G.ID_GOODS_GROUP " +
                    "WHERE L.ID_LOT_GLOBAL = @ID_LOT_GLOBAL AND GG.ID_GOODS_GROUP_GLOBAL IN (" + names + ")";
                cmd.Connection = con;
                con.Open();
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Marks the item's lot printed (USP_LABEL_PRINT_ITEM_SET_PRINTED) and the item itself.
        /// </summary>
        public void SetPrinted(LABEL_PRINT_ITEM item)
        {
            if (item == null)
            {
                return;
            }
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_LABEL_PRINT_ITEM_SET_PRINTED", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@ID_LOT_GLOBAL", item.ID_LOT_GLOBAL);
                con.Open();
                cmd.ExecuteNonQuery();
            }
            item.IS_PRINTED = true;
        }

        /// <summary>
        /// Keeps the packing's new conversion factor (how many units one label stands for).
        /// </summary>
        public void UpdateScalingConversionFactor(long idScalingRatio, int conversionFactor)
        {
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("UPDATE SCALING_RATIO SET CONVERSIONFACTOR = @CONVERSIONFACTOR WHERE ID_SCALING_RATIO = @ID_SCALING_RATIO", con))
            {
                cmd.Parameters.AddWithValue("@CONVERSIONFACTOR", conversionFactor);
                cmd.Parameters.AddWithValue("@ID_SCALING_RATIO", idScalingRatio);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
