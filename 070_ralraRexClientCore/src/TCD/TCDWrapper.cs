/*
 * The base class for TCD sources. A subclass supplies a table through _GetData with the barcode in
 * column 0, the quantity in column 1 and an optional price in column 2. GetXmlData checks each row
 * through CheckImport, a database function. Accepted rows go into XML batch documents, and
 * rejected rows go into one error document. Both kinds of ITEM node get the same children,
 * including the check text and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Parsers;


using System.Data.Common;

namespace ralraRex.Client.Core.TCD
{
    public abstract class TCDWrapper
    {

        public virtual List<XmlDocument> GetXmlData(out XmlDocument errorPositionList)
        {
            // Created before reading so the out document always has an XML root, even for an empty
            // table.
            errorPositionList = new XmlDocument();
            XmlNode containerNode = Utils.AddNode(errorPositionList, "XML");
            DataTable dt = _GetData();
            List<XmlDocument> xmlDocuments = new List<XmlDocument>();
            int nLoop = 0;
            XmlNode containerNode2 = null;

            foreach (DataRow row in dt.Rows)
            {
                // nLoop counts every row, rejected ones too, so a new batch starts every 200 input
                // rows. Rows 0 to 199 open the first document and row 200 opens the second. A
                // batch can therefore hold fewer than 200 items, or none.
                if (nLoop == 200)
                    nLoop = 0;
                if (nLoop == 0)
                {
                    XmlDocument xml = new XmlDocument();
                    xmlDocuments.Add(xml);
                    containerNode2 = Utils.AddNode(xml, "XML");
                }
                string _barcode = row[0].ToString();
                string _quantity = row[1].ToString();
                string _price = "0";
                // The price stays "0" when there is no third column or its text is empty.
                if (row.Table.Columns.Count > 2 && row[2] != null && !string.IsNullOrEmpty(row[2].ToString()))
                    _price = row[2].ToString();
                XmlNode itemNode = null;

                bool _is_Kiz = KizParser.IsKiz(_barcode);
                // The store id is always 0 here.
                CHECK_IMPORT_DATA data_check_import = CheckImport(_barcode, 0, _is_Kiz);
                bool _is_error_check_task = data_check_import.IsError;
                decimal tmp_price = -1;
                int tmp_quantity = -1;
                
                // A row is accepted only when its quantity parses as an int, its price as a
                // decimal, and the check is not an error. A quantity of "2.5" fails and the row
                // goes to the error document.
                if (int.TryParse(_quantity, out tmp_quantity) && decimal.TryParse(_price, out tmp_price) && !_is_error_check_task)
                {
                    itemNode = Utils.AddNode(containerNode2, "ITEM");
                }
                else
                {
                    itemNode = Utils.AddNode(containerNode, "ITEM");
                }

                
                Utils.AddNode(itemNode, "BARCODE", _barcode);
                // KIZ rows always get quantity 1, whatever the source says.
                Utils.AddNode(itemNode, "QUANTITY", _is_Kiz ? "1" : _quantity);
                Utils.AddNode(itemNode, "PRICE", _price);

                // Any barcode starting with "20" is marked internal.
                bool _is_internal = _barcode.StartsWith("20");
                Utils.AddNode(itemNode, "IS_INTERNAL", _is_internal ? 1 : 0);
                Utils.AddNode(itemNode, "IS_KIZ", _is_Kiz ? 1 : 0);

                Utils.AddNode(itemNode, "TEXT_CHECK_IMPORT", data_check_import.TEXT);
                Utils.AddNode(itemNode, "ERROR_TYPE_CHECK_IMPORT", data_check_import.ERROR_TYPE);

                nLoop++;
            }

            return xmlDocuments;
        }

        protected virtual DataTable _GetData()
        {
            // Subclasses must override this, since GetXmlData calls it first.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Предварительная проверка импорта
        /// </summary>
        /// <param name="barCode">Штрих-код</param>
        /// <param name="idStore">Id магазина,в котором необходимо провести проверку</param>
        /// <returns></returns>
        protected virtual CHECK_IMPORT_DATA CheckImport(string barCode, long idStore, bool isKiz)
        {
            // Returned unchanged when the query gives no row. Its null TEXT makes IsError false,
            // so the barcode is accepted.
            CHECK_IMPORT_DATA data = new CHECK_IMPORT_DATA();
            DataSet dsData = CustomDataService.ExecText("select TEXT, ERROR_TYPE from [dbo].[FN_CHECK_IMPORT_TCD](@BARCODE,@ID_STORE,@IS_KIZ)",
                                                        new SqlParameter[]
                                                        {
                                                            CustomDataService.CreateSqlParameter("@BARCODE", SqlDbType.VarChar, 40, barCode),
                                                            CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore),
                                                            CustomDataService.CreateSqlParameter("@IS_KIZ", SqlDbType.Bit, isKiz ? 1 : 0)
                                                        }).AsDataSet();
            if (dsData != null
                && dsData.Tables.Count > 0
                && dsData.Tables[0].Rows.Count > 0)
            {
                // Only the first row of the first table is used.
                var dr = dsData.Tables[0].Rows[0];
                data.TEXT = dr["TEXT"].ToString();
                data.ERROR_TYPE = dr["ERROR_TYPE"].ToString();
            }

            return data;
        }

    }
}
