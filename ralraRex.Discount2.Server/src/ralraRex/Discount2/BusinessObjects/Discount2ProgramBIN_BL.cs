/*
 * Asks the stored procedure DISCOUNT2_PROGRAM_BIN_FROM_LIST to pick one program from a list of
 * program Guids, passing the list as XML text. The connection string comes from the provider
 * passed with each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Программы скидок по БИН банковской карты.
    /// </summary>
    public class Discount2ProgramBIN_BL
    {
        /// <summary>
        /// Программа по БИН среди idDiscount2Programs (процедура DISCOUNT2_PROGRAM_BIN_FROM_LIST);
        /// Guid.Empty - такой нет.
        /// </summary>
        public Guid GetProgramBINFromList(Guid[] idDiscount2Programs, IConnectionStringProvider connectionStringProvider)
        {
            // Null or empty input returns Guid.Empty before any connection is opened.
            if (idDiscount2Programs == null || idDiscount2Programs.Length == 0)
            {
                return Guid.Empty;
            }
            var document = new XmlDocument();
            XmlNode root = document.AddNode("XML");
            // Adds one ID_DISCOUNT2_PROGRAM_GLOBAL node under the XML root for each id, in input
            // order, including duplicates.
            foreach (var id in idDiscount2Programs)
            {
                root.AddNode("ID_DISCOUNT2_PROGRAM_GLOBAL", id);
            }
            using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
            using (var command = new SqlCommand("DISCOUNT2_PROGRAM_BIN_FROM_LIST", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add("@XML", SqlDbType.NText).Value = document.InnerXml;
                connection.Open();
                object result = command.ExecuteScalar();
                // ExecuteScalar gives null when the procedure returns no row and DBNull when the
                // first value is NULL. Both become Guid.Empty, so callers see a single "not found"
                // value.
                return result == null || result == DBNull.Value ? Guid.Empty : (Guid)result;
            }
        }
    }
}
