/*
 * Sends a batch of goods rows to the database in a single stored-procedure call. It builds one XML
 * document with an XML root and one ITEM element per row, then passes that XML with the contractor
 * id.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.ImportGoodsExcel
{
    public class ImportGoodsExcel_BL
    {
        DataService_BL dataService = new DataService_BL();

        public void Import(List<ImportGoodsExcelData> dataList, long idContractor)
        {
            // A null or empty list returns here, so no connection is opened and the procedure is
            // not called.
            if (dataList == null || dataList.Count == 0)
                return;

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDoc, "XML", null);
            foreach (ImportGoodsExcelData row in dataList)
            {
                XmlNode xmlItem = Utils.AddNode(xmlRoot, "ITEM", null);
                row.ToXml(xmlItem);
            }

            using (SqlConnection cnn = new SqlConnection(dataService.ConnectionString))
            {
                cnn.Open();
                using (var cmd = new SqlCommandEx("USP_IMPORT_GOODS_EXCEL", cnn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // The whole batch goes as the XML document's text in a single NText parameter.
                    cmd.AddParameterIn("@XMLDATA", System.Data.SqlDbType.NText, xmlDoc.InnerXml);
                    cmd.AddParameterIn("@ID_CONTRACTOR", System.Data.SqlDbType.BigInt, idContractor);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
