/*
 * Saves a defect journal template by serializing it into XML under an "XML" root. The XML text
 * goes as @XMLDATA to USP_DEFECT_JOURNAL_TEMPL_SAVE on a connection opened per call.
 */
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using ralraRex.GoodsDefect.BusinessObjects;

namespace ralraRex.GoodsDefect.Server
{
    public class DEFECT_JOURNAL_TEMPLATE_BL
    {
        private DataService_BL ds;
        public DEFECT_JOURNAL_TEMPLATE_BL()
        {
            ds = new DataService_BL();
        }

        #region Сохранение шаблона (USP_DEFECT_JOURNAL_TEMPL_SAVE)
        public void Save(DEFECT_JOURNAL_TEMPLATE templ)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xNode = xmlDoc.AddNode("XML");

            templ.ToXml(xNode);

            using (SqlConnection conn = new SqlConnection(ds.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_DEFECT_JOURNAL_TEMPL_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@XMLDATA", SqlDbType.NText, xmlDoc.InnerXml);
                    
                    conn.Open();
                    // Any rows the procedure returns are discarded here.
                    // GoodsDefect_BL.ActivateGoodsDefect calls the same procedure and reads
                    // journal ids from its result.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
