using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UnifiedReferenceBook.BusinessLogics
{
    /// <summary>
    /// Business logic of the unified reference book (ЭС) as far as the download manager uses it:
    /// creating goods in the goods directory from reference-book records. The reference-book part
    /// (200) is not in the build; this is the member the contract import calls.
    /// </summary>
    public class ES_BL
    {
        private static readonly ES_BL _instance = new ES_BL();

        public static ES_BL Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Создание товаров в справочнике по ЭС. Empty ids are skipped; when every id is empty
        /// nothing is sent. The procedure's message is returned, and shown only when showMessage
        /// is set (the download manager runs without a user). close is the reference-book form's
        /// flag: the procedure takes no such value.
        /// </summary>
        public string CreateGoodsByEs(Guid[] esGuids, bool close, bool showMessage)
        {
            var doc = new XmlDocument();
            var root = doc.AddNode("XML");
            var isEmpty = true;
            foreach (var esGuid in esGuids ?? new Guid[0])
            {
                if (esGuid == Guid.Empty)
                    continue;
                isEmpty = false;
                root.AddNode("GUID_ES", esGuid.ToString());
            }
            if (isEmpty)
                return string.Empty;

            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            using (var cmd = new SqlCommand("USP_CREATE_GOODS_BY_ES", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = doc.InnerXml;
                var message = cmd.Parameters.Add("@MESSAGE", SqlDbType.NVarChar, 4000);
                message.Direction = ParameterDirection.InputOutput;
                message.Value = DBNull.Value;
                conn.Open();
                cmd.ExecuteNonQuery();

                var msg = message.Value == DBNull.Value ? string.Empty : Convert.ToString(message.Value);
                if (showMessage && msg.Trim() != string.Empty)
                    MessageBox.Show(msg, "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return msg;
            }
        }
    }
}
