/*
 * Imports an ATS classifier from the fixed sheet 'ФармГруппы' of an Excel workbook. ReadClassifier
 * turns each row into a group element holding name, code and parentcode under an xml root.
 * SaveClassifier passes that document to ATS_CLASSIFIER_BL.ImportClassifier. Import runs the two
 * in order and turns any failure into a warning box and a false result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Common;
using ralraRex.MetaData;


namespace ralraRex.ImportExport
{
    public class ImportClassifier
    {
        /// <summary>
        /// Obtained from BLProvider when the object is built; the cast throws if the provider
        /// returns another type.
        /// </summary>
        private ralraRex.Dictionary.Server.ATS_CLASSIFIER_BL _classifier_bl =
            (ralraRex.Dictionary.Server.ATS_CLASSIFIER_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(ralraRex.Dictionary.Server.ATS_CLASSIFIER_BL));

        private ProgressForm _progress;

        /// <summary>
        /// Returns true only when both reading and saving finish without an exception; errors are
        /// shown, not rethrown.
        /// </summary>
        public bool Import(string AFile, ProgressForm AProgressForm)
        {
            try
            {
                _progress = AProgressForm;
                
                XmlDocument doc = ReadClassifier(AFile, "ФармГруппы");

                SaveClassifier(doc);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при импортировании АТС классификатора.\n\n" + ex.Message, 
                    "Импортирование", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public XmlDocument ReadClassifier(string importFile, string sheetName)
		{
            // Jet 4.0 with Excel 8.0 reads the .xls format. The string is then passed through
            // FormatConnectionString before use.
            string strConn = string.Format(
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=Excel 8.0;",
                importFile); // 8.0 is Excel 97 and Excel 2000

            strConn = ralraRex.CommonEx.DataAccess.DBFUtils.FormatConnectionString(strConn);

            using (OleDbConnection conn = new OleDbConnection(strConn))
            {
                conn.Open();
                
                string sql = "Select * From [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "$]";

                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    IDataReader reader = cmd.ExecuteReader();

                    try
                    {
                        XmlDocument doc = new XmlDocument();

                        XmlNode root = doc.AddNode(doc, "xml", null);

                        while (reader.Read())
                        {
                            // Columns are read by position, not by header: column 0 is the name, 1
                            // the parent code and 2 the code. A DBNull cell gives an empty string.
                            string name = reader.GetValue(0).ToString();
                            string parentCode = reader.GetValue(1).ToString();
                            string code = reader.GetValue(2).ToString();

                            // The first row with an empty name ends the read, so any rows below a
                            // blank line are ignored.
                            if (name == null || name == string.Empty)
                                break;

                            XmlNode classifier_group = doc.AddNode(root, "group");
                            doc.AddNode(classifier_group, "name", name);
                            doc.AddNode(classifier_group, "code", code);
                            doc.AddNode(classifier_group, "parentcode", parentCode);
                        }

                        return doc;
                    }
                    finally
                    {
                        // Closes the reader even if building the XML throws; on success this runs
                        // before the document is handed back.
                        reader.Close();
                    }
                }

            }            
		}

        /// <summary>
        /// Delegates to CheckImportingGroupsExist and returns its answer unchanged.
        /// </summary>
        private bool IsGroupsExist(XmlDocument classifier)
        {
            return _classifier_bl.CheckImportingGroupsExist(classifier);
        }
        
        public void SaveClassifier(XmlDocument classifier)
        {
            _classifier_bl.ImportClassifier(classifier); 
        }
    }
}
