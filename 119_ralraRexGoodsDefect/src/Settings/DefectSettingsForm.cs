/*
 * Reads the current user's XML_DATA from META_USER, makes sure it holds a DEFECT_SETTINGS/SETTINGS
 * branch with default values, and fills the store picker, the two length boxes and the remains
 * combo from that branch. On save, the lengths are checked, the control values are written back
 * into the same XmlDocument nodes, and the whole document is put on the context user and passed to
 * PL_GOODS_DEFECT_SET_SETTINGS. The constructor leaves m_XMLdocNode pointing at SETTINGS, and
 * btnOk_Click depends on that. The single connection is opened and closed around each database
 * step.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.GoodsDefect.Settings
{
    public partial class DefectSettingsForm : Form
    {
        /// <summary>
        /// Raw text read from the database, replaced by a built-in default document when it does
        /// not parse.
        /// </summary>
        private string m_XMLstr;
        private XmlDocument m_XMLdoc = new XmlDocument();
        /// <summary>
        /// Points at DEFECT_SETTINGS during setup and at its SETTINGS child once the constructor
        /// finishes; the save handler walks this node's children.
        /// </summary>
        private XmlNode m_XMLdocNode ;
        private DataService_BL m_dataService = new DataService_BL();
        /// <summary>
        /// Created once in the constructor and reused by the save handler, which opens it again.
        /// </summary>
        SqlConnection m_cn;

        public DefectSettingsForm()
        {
            InitializeComponent();
            
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // stored text.
            m_XMLdoc.XmlResolver = null;
            m_cn = new SqlConnection(m_dataService.ConnectionString);
            SqlCommand sql = new SqlCommand
     ("Select XML_DATA From META_USER where ID_USER = @ID", m_cn);
            sql.Parameters.AddWithValue("@ID", SecurityContextEx.USER_GUID);

           
            m_cn.Open();
            Text += " Пользователь " + SecurityContextEx.USER_NAME;
            // Text that is not well-formed XML makes LoadXml below throw, and the default document
            // is used instead.
            m_XMLstr = sql.ExecuteScalar().ToString();

            //--------------- чтение и проверка в XML
           
            try
            {
                //----------- попытка загрузить XML
                m_XMLdoc.LoadXml(m_XMLstr);
            }
            catch (Exception)
            {
                //----------- иначе создать XML с параметрами по умолчанию
                m_XMLstr = "<XML>"+
                                    "<DEFECT_SETTINGS>"+
                                        "<IS_ACTIVE>1</IS_ACTIVE>"+
                                        "<SETTINGS>" +
                                    "<ID_STORE></ID_STORE>" +
                                    "<LENGTH_DRUGTXT>4</LENGTH_DRUGTXT>"+
                                    "<LENGTH_SERIES>4</LENGTH_SERIES>"+
                                    "<DATA_SERVICEABLE>Нет</DATA_SERVICEABLE>" +
                                    "<CHECKREMAINS>Нет</CHECKREMAINS>" +
                                    "</SETTINGS>" +
                                 "</DEFECT_SETTINGS>"+
                              "</XML>";
                // The default has an empty ID_STORE, so no store is preselected, and both lengths
                // are 4.
                m_XMLdoc.LoadXml(m_XMLstr);
            }
            // The path starts from the actual root element name, so stored XML with any root name
            // is accepted; a missing DEFECT_SETTINGS branch is added under that root.
            if (m_XMLdoc.SelectSingleNode(m_XMLdoc.DocumentElement.Name + "/DEFECT_SETTINGS") == null)
            {
                m_XMLdocNode = m_XMLdoc.CreateElement("DEFECT_SETTINGS");
                m_XMLdocNode.InnerXml = "<IS_ACTIVE>1</IS_ACTIVE>" +
                                        "<TEMP></TEMP>";
                m_XMLdoc.DocumentElement.AppendChild(m_XMLdocNode);
            }
            // Selecting again makes the field refer to the branch whether it was found or just
            // appended.
            m_XMLdocNode = m_XMLdoc.SelectSingleNode(m_XMLdoc.DocumentElement.Name + "/DEFECT_SETTINGS");

            // A SETTINGS element that is missing gets the same defaults as the fallback document.
            if (m_XMLdoc.SelectSingleNode(m_XMLdoc.DocumentElement.Name + "/DEFECT_SETTINGS/SETTINGS") == null)
            {
                XmlNode child = m_XMLdoc.CreateElement("SETTINGS");
                child.InnerXml = "<ID_STORE></ID_STORE>" +
                                    "<LENGTH_DRUGTXT>4</LENGTH_DRUGTXT>"+
                                    "<LENGTH_SERIES>4</LENGTH_SERIES>" +
                                    "<DATA_SERVICEABLE>Нет</DATA_SERVICEABLE>"+
                                    "<CHECKREMAINS>Нет</CHECKREMAINS>"; 
                m_XMLdocNode.AppendChild(child);
            }
            m_XMLdocNode = m_XMLdoc.SelectSingleNode(m_XMLdoc.DocumentElement.Name + "/DEFECT_SETTINGS/SETTINGS");

           

            // Only element names the form knows are read; any other children are left as they are
            // and saved back unchanged.
            if (m_XMLdocNode.HasChildNodes)
            {
                XmlNodeList childNodes = m_XMLdocNode.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    // An empty ID_STORE has no text child and is skipped; the text is parsed as
                    // int, so a non-numeric value throws here.
                    if (childNode.Name == "ID_STORE" && childNode.FirstChild !=null)
                    {                       
                        storeContractor.LoadByStoreId((long)int.Parse(childNode.FirstChild.Value.ToString()));
                    }
                    if (childNode.Name == "LENGTH_DRUGTXT" && childNode.FirstChild != null)
                    {   
                        m_txtBoxLengthDrugTxt.Text = childNode.FirstChild.Value == null ? "" : childNode.FirstChild.Value.ToString();
                    }

                    if (childNode.Name == "LENGTH_SERIES" && childNode.FirstChild != null)
                    {
                        m_txtBoxLengthSeries.Text = childNode.FirstChild.Value == null ? "" : childNode.FirstChild.Value.ToString();
                    }
                    if (childNode.Name == "CHECKREMAINS" && childNode.FirstChild != null)
                    {
                        m_cmboBoxCheckRemains.Text = childNode.FirstChild.Value == null ? "" : childNode.FirstChild.Value.ToString();
                    }
                } 
            }
            
            m_cn.Close();

            }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Zero passes both checks, while text such as "-1" or "abc" fails; after the warning
            // the form stays open so the value can be corrected.
            int lengthDrugTxt = 0;
            int lengthSeries = 0;
            if (!int.TryParse(m_txtBoxLengthDrugTxt.Text, out lengthDrugTxt) || lengthDrugTxt<0)
            {
                MessageBox.Show("Количество символов наименования должно быть целым неотрицательным числом", "Фальсификаты", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!int.TryParse(m_txtBoxLengthSeries.Text, out lengthSeries) || lengthSeries < 0)
            {
                MessageBox.Show("Количество символов серии должно быть целым неотрицательным числом", "Фальсификаты", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            XmlNodeList childNodes = m_XMLdocNode.ChildNodes;
            foreach (XmlNode childNode in childNodes)
            {
                // An empty ID_STORE gets a new text node. The next check then sees that node and
                // writes the same id again. When no store is chosen, the stored id is kept.
                if (childNode.Name == "ID_STORE")
                {
                    if (childNode.FirstChild == null)
                    {
                        if (storeContractor.Store.Id != null)
                        {
                            childNode.AppendChild(m_XMLdoc.CreateTextNode(storeContractor.Store.Id.ToString()));
                        }
                    }
                    if (childNode.FirstChild != null)
                    {
                        if (storeContractor.Store.Id != null)
                        {
                            childNode.FirstChild.Value = storeContractor.Store.Id.ToString();
                        }
                    }
                    
                }
                if (childNode.Name == "LENGTH_DRUGTXT")
                {
                    // InnerText replaces any content or creates it when the element is empty. The
                    // box text is saved as typed, not the parsed number.
                    childNode.InnerText = m_txtBoxLengthDrugTxt.Text;
                }
                if (childNode.Name == "LENGTH_SERIES")
                {
                    childNode.InnerText = m_txtBoxLengthSeries.Text;
                }
                if (childNode.Name == "DATA_SERVICEABLE")
                {
                    // DATA_SERVICEABLE is always reset to "Нет" on save, whatever it was loaded
                    // with.
                    childNode.FirstChild.Value = "Нет";
                }
                if (childNode.Name == "CHECKREMAINS")
                {
                    childNode.InnerText = m_cmboBoxCheckRemains.Text;
                }
            }
            
            
            
            
            
            // The serialized document is put on the context user before the database call, so it
            // is already set even if the call below throws.
            SecurityContextEx.Context.User.Xml_data = m_XMLdoc.InnerXml;
            m_cn.Open();
            SqlCommand cmd = new SqlCommand
                ("PL_GOODS_DEFECT_SET_SETTINGS", m_cn);
            SqlParameter param;
            param = new SqlParameter
               ("@ID", System.Data.SqlDbType.UniqueIdentifier);
            param.ParameterName = "@ID";
            param.SqlDbType = System.Data.SqlDbType.UniqueIdentifier;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = SecurityContextEx.USER_GUID;
            cmd.Parameters.Add(param);
            param = new SqlParameter
            ("@XMLDATA", System.Data.SqlDbType.NText);
            param.ParameterName = "@XMLDATA";
            param.SqlDbType = System.Data.SqlDbType.NText;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = m_XMLdoc.InnerXml;
            cmd.Parameters.Add(param);

            // The procedure receives the user GUID and the full XML document as NText, so branches
            // outside DEFECT_SETTINGS are sent back as they were loaded.
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.ExecuteNonQuery();
            m_cn.Close();
            this.Close();
        }

        private void btnCansel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything. The loaded document is held only by this form, so
            // edits made so far are not stored.
            this.Close();
        }

    }
}
