/*
 * Holds static settings for reading Excel workbooks through the Jet OLE DB provider: a read-only
 * packet size of 300, and a connection-string template built once when the type is first used.
 */
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using ralraRex.CommonEx.DataAccess;
#pragma warning disable CS0169
#pragma warning disable CS0414

namespace ralraRex.ImportTaltalia
{
    internal class UtilsLoc
    {
        private static int packetSize = 300;
        private static string connectionString = DBFUtils.FormatConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}';Extended Properties=Excel 8.0;");

        public static int PacketSize
        {
            get { return packetSize; }
        }

        public static string ConnectionString(string fileName)
        {
            // The given file name fills the {0} slot inside the quoted Data Source value of the
            // template.
            string conString = string.Format(connectionString, fileName);
            return conString;
        }
    }
}
