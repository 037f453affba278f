/*
 * Reads one LPU row by key with a parameterised query, maps it through SqlLoaderEx and returns the
 * first match, or null if there is none.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasher_CALROREX.BusinessLogic
{
    /// <summary>
    /// Лечебно-профилактические учреждения (справочник LPU), выписывающие рецепты.
    /// </summary>
    public class LPU_BL
    {
        /// <summary>Учреждение по ключу; null - его нет. Копия загружается без ключа.</summary>
        public LPU Load(long idLpu, bool isCopy)
        {
            DataTable table = new DataTable();
            // Opens a new connection on each call from AppConfig.ConnectionString, so a value set
            // by the cash program at start takes precedence over the settings file.
            using (SqlConnection connection = new SqlConnection(AppConfig.ConnectionString))
            using (SqlCommand command = new SqlCommand("SELECT * FROM LPU WHERE ID_LPU = @ID_LPU", connection))
            {
                command.Parameters.Add("@ID_LPU", SqlDbType.BigInt).Value = idLpu;
                new SqlDataAdapter(command).Fill(table);
            }
            // If several rows come back, only the first mapped one is used.
            List<LPU> list = new SqlLoaderEx<LPU>().GetList(table);
            if (list.Count == 0)
                return null;
            if (isCopy)
                list[0].ID_LPU = 0;
            return list[0];
        }
    }
}
