/*
 * Holds one defect journal record (code, date, store, user, note and an XML settings string) as a
 * serializable business object and writes its values as child nodes of a given XML node. Row
 * identity comes from ID_DEFECT_JOURNAL, and the display text from MNEMOCODE. The DEFECT_SETTINGS
 * setter keeps only settings that load as XML and replaces anything that fails with a fixed
 * default document.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base;

namespace ralraRex.GoodsDefect.BusinessObjects
{
    [Serializable]
    public class DEFECT_JOURNAL : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
    {
        #region конструктор
        public DEFECT_JOURNAL()
        {

        }
        #endregion конструктор

        // Поля бизнес-объекта
        private long id_defect_journal;
        private string mnemocode;
        private DateTime doc_date;
        private long id_store;
        private string id_user;
        private string user_name;
        private string note;
        /// <summary>
        /// Raw settings XML, written only by the DEFECT_SETTINGS setter.
        /// </summary>
        private string defect_settings;

        /// <summary>
        /// Writes each value through Utils.AddNode under the given root; USER_NAME is not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            // Добавление атрибутов в формируемый xml
            Utils.AddNode(root, "ID_DEFECT_JOURNAL", ID_DEFECT_JOURNAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "DOC_DATE", DOC_DATE);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "ID_USER", ID_USER);
            Utils.AddNode(root, "NOTE", NOTE);
            Utils.AddNode(root, "DEFECT_SETTINGS", DEFECT_SETTINGS);
            Utils.AddNode(root, "CHECKREMAINS", CHECKREMAINS);
        }

        /// <summary>
        /// No GUID identity is kept, so callers always get Guid.Empty.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return id_defect_journal; }
        }

        public string RowText
        {
            get { return mnemocode; }
        }

        /// <summary>
        /// ID_DEFECT_JOURNAL
        /// </summary>
        [TableKeyField]
        public long ID_DEFECT_JOURNAL
        {
            get { return id_defect_journal; }
            set { id_defect_journal = value; }
        }

        /// <summary>
        /// CHECKREMAINS
        /// </summary>
        [TableField]
        public string CHECKREMAINS { get; set; }

        /// <summary>
        /// MNEMOCODE
        /// </summary>
        [TableField]
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        /// <summary>
        /// DOC_DATE
        /// </summary>
        [TableField]
        public DateTime DOC_DATE
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        /// <summary>
        /// ID_STORE
        /// </summary>
        [TableField]
        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        /// <summary>
        /// ID_USER
        /// </summary>
        [TableField]
        public string ID_USER
        {
            get { return id_user; }
            set { id_user = value; }
        }

        [TableField]
        public string USER_NAME
        {
            get { return user_name; }
            set { user_name = value; }
        }

        /// <summary>
        /// NOTE
        /// </summary>
        [TableField]
        public string NOTE
        {
            get { return note; }
            set { note = value; }
        }

        /// <summary>
        /// DEFECT_SETTINGS
        /// </summary>
        [TableField]
        public string DEFECT_SETTINGS
        {
            get { return defect_settings; }
            set
            {
                // The value is stored first and then parsed. Null, empty or malformed text makes
                // LoadXml throw, and the catch then replaces the stored value with the default.
                // For example, assigning an empty string leaves DEFECT_SETTINGS returning the
                // default document.
                var xDoc = new XmlDocument();
                try
                {
                    defect_settings = value;
                    xDoc.LoadXml(defect_settings);
                    xDoc.SelectNodes(xDoc.DocumentElement.Name + "/" + "DEFECT_SETTINGS");
                }
                catch (Exception)
                {
                    // The default has IS_ACTIVE 1, an empty ID_STORE, LENGTH_DRUGTXT and
                    // LENGTH_SERIES set to 4 and DROP_SN_SYMBOLS False. It uses the same
                    // XML/DEFECT_SETTINGS path that the try block looks up.
                    string xml = "<XML><DEFECT_SETTINGS>"
                                 + "<IS_ACTIVE>1</IS_ACTIVE>"
                                 + "<SETTINGS>"
                                 + "<ID_STORE></ID_STORE>"
                                 + "<LENGTH_DRUGTXT>4</LENGTH_DRUGTXT>"
                                 + "<LENGTH_SERIES>4</LENGTH_SERIES>"
                                 + "<DATA_SERVICEABLE>Нет</DATA_SERVICEABLE>"
                                 + "<CHECKREMAINS>Нет</CHECKREMAINS>"
                                 + "<DROP_SN_SYMBOLS>False</DROP_SN_SYMBOLS>"
                                 + "</SETTINGS>"
                                 + "</DEFECT_SETTINGS>"
                                 + "</XML>";
                    defect_settings = xml;
                }
            }

        }
    }
}
