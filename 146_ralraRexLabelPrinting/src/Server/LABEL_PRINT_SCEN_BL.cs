/*
 * Loads every scenario in name order, then runs one query per scenario for its steps, builds a
 * step object from each row and keeps only steps whose action loads. Saving first ensures the
 * scenario has a layout manager, then serializes it with ToXml under an XML root. The whole
 * document goes to a stored procedure in a single call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Server
{
    /// <summary>
    /// Reads the print scenarios with their steps (tables LABEL_PRINT_SCEN, LABEL_PRINT_SCEN_ACT;
    /// each step loads its action and condition by id) and saves a scenario as the XML its ToXml
    /// writes.
    /// </summary>
    public class LABEL_PRINT_SCEN_BL
    {
        /// <summary>
        /// The raw string, which may be null, is kept so each step is built with the same
        /// connection string as this reader.
        /// </summary>
        private readonly string connectionString;
        private readonly DataService_BL dataService;

        public LABEL_PRINT_SCEN_BL()
            : this(null)
        {
        }

        public LABEL_PRINT_SCEN_BL(string connectionString)
        {
            this.connectionString = connectionString;
            dataService = new DataService_BL(connectionString);
        }

        /// <summary>
        /// Every scenario by name, its steps in priority order.
        /// </summary>
        public List<LABEL_PRINT_SCEN> List()
        {
            // This query takes no parameters, hence the empty argument array.
            var scens = new SqlLoader<LABEL_PRINT_SCEN>(dataService).GetList("SELECT * FROM LABEL_PRINT_SCEN ORDER BY NAME", new object[0]);
            foreach (var scen in scens)
            {
                // The helper opens a new connection for each scenario, and rows come in PRIORITY
                // order, which becomes the order of Actions.
                foreach (DataRow row in Select("SELECT * FROM LABEL_PRINT_SCEN_ACT WHERE ID_LABEL_PRINT_SCEN = @ID ORDER BY PRIORITY", scen.ID_LABEL_PRINT_SCEN).Rows)
                {
                    // With no connection string, the step is built with its default constructor.
                    var act = connectionString == null ? new LABEL_PRINT_SCEN_ACT() : new LABEL_PRINT_SCEN_ACT(connectionString);
                    act.ID_LABEL_PRINT_SCEN_ACT = (Guid)row["ID_LABEL_PRINT_SCEN_ACT"];
                    act.ID_LABEL_PRINT_SCEN = scen.ID_LABEL_PRINT_SCEN;
                    act.PRIORITY = Convert.ToInt32(row["PRIORITY"]);
                    act.ID_LABEL_PRINT_ACT = (Guid)row["ID_LABEL_PRINT_ACT"];
                    // A NULL condition column leaves the step's condition id unset.
                    if (row["ID_LABEL_PRINT_COND"] != DBNull.Value)
                    {
                        act.ID_LABEL_PRINT_COND = (Guid)row["ID_LABEL_PRINT_COND"];
                    }
                    // A step whose action is gone cannot print.
                    if (act.Action != null)
                    {
                        // Reading Action loads the step's action by id, so each step costs another
                        // query, and steps whose action row is missing are dropped.
                        scen.Actions.Add(act);
                    }
                }
            }
            return scens;
        }

        /// <summary>
        /// Writes the scenario, its steps and their conditions (USP_LABEL_PRINT_SCEN_SAVE).
        /// </summary>
        public void Save(LABEL_PRINT_SCEN scen)
        {
            // A scenario read by List and not yet given a layout manager gets one here, loaded
            // from its stored LAYOUT_SETTINGS, before ToXml serializes it.
            if (scen.LayoutManager == null)
            {
                scen.CreateLayoutManager();
                scen.LayoutManager.LoadSettings(scen.LAYOUT_SETTINGS);
            }
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            scen.ToXml(root);
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_LABEL_PRINT_SCEN_SAVE", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // The scenario, its steps and their conditions travel as one XML text, and the
                // procedure does all the writing.
                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private DataTable Select(string query, Guid id)
        {
            var table = new DataTable();
            using (var con = new SqlConnection(dataService.ConnectionString))
            using (var adapter = new SqlDataAdapter(query, con))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@ID", id);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
