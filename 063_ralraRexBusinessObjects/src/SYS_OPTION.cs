/*
 * Represents one stored option row: identity, category, name, code, value and its display form,
 * description, three flags, and XML_DATA. XML_DATA carries the serialized SYS_OPTION_PROPERTY
 * metadata. ToXml writes every field as a child element. Property parses XML_DATA into a
 * SYS_OPTION_PROPERTY the first time it is read and keeps that object.
 */
using System;
using System.Xml;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
	/// <summary>
	/// Summary description for SYS_OPTION.
	/// </summary>
	[Serializable]
    public class SYS_OPTION
	{
		#region Fields

        private long id_option;
        private string category;
        private string name;
        private string code;
        private string _value;
        private string display_value; 
        private string description;
        /// <summary>
        /// Serialized SYS_OPTION_PROPERTY document; Property parses it on first access.
        /// </summary>
        private string xml_data;

        private bool is_readonly;
        /// <summary>
        /// Kept apart from SYS_OPTION_PROPERTY.IsEncrypted inside xml_data, and the code does not
        /// keep the two in step.
        /// </summary>
        private bool is_encripted;
        private bool for_replication;
		#endregion

		#region Constructor


		#endregion

        #region Methods
        /// <summary>
        /// Writes the fields as child elements in a fixed order. The three flags go out as 1 or 0
        /// and are read from the fields rather than the properties, which give the same values.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
           DalcUtils.AddNode(doc, root, "ID_OPTION", ID_OPTION); 
           DalcUtils.AddNode(doc, root, "CATEGORY", CATEGORY);
           DalcUtils.AddNode(doc, root, "NAME", NAME);
           DalcUtils.AddNode(doc, root, "CODE", CODE);
           DalcUtils.AddNode(doc, root, "VALUE", VALUE);
           DalcUtils.AddNode(doc, root, "DISPLAY_VALUE", DISPLAY_VALUE);
           DalcUtils.AddNode(doc, root, "DESCRIPTION", DESCRIPTION);
           DalcUtils.AddNode(doc, root, "XML_DATA", XML_DATA);
           DalcUtils.AddNode(doc, root, "IS_READONLY", is_readonly ? 1 : 0);
           DalcUtils.AddNode(doc, root, "IS_ENCRIPTED", is_encripted ? 1 : 0);
           DalcUtils.AddNode(doc, root, "FOR_REPLICATION", for_replication ? 1 : 0);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cached parse of xml_data; stays null until Property is first read.
        /// </summary>
        private SYS_OPTION_PROPERTY property;

        /// <summary>
        /// Parses xml_data once and reuses the result, so assigning XML_DATA afterwards does not
        /// refresh it. Edits made through Property reach XML_DATA only when its XmlData() output is
        /// assigned back. A null or unparsable xml_data still yields an object holding the
        /// defaults.
        /// </summary>
        public SYS_OPTION_PROPERTY Property
        {
            get
            {
                if (property == null)
                {
                    property = new SYS_OPTION_PROPERTY(xml_data);
                }
                return property;
            }
        }

        [TableKeyField]
        public long ID_OPTION
        {
            get { return id_option; }
            set { id_option = value; }
        }

        
        [TableField]
        public bool IS_READONLY
        {
            get { return is_readonly; }
            set { is_readonly = value; }
        }

        [TableField]
        public bool IS_ENCRIPTED
        {
            get { return is_encripted; }
            set { is_encripted = value; }
        }

        [TableField]
        public string CATEGORY
        {
            get { return category; }
            set { category = value; }
        }
        
        [TableField]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        [TableField]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        
        [TableField]
        public string VALUE
        {
            get { return _value; }
            set { _value = value; }
        }

        [TableField]
        public string DISPLAY_VALUE
        {
            get { return display_value; }
            set { display_value = value; }
        }
        
        [TableField]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        
        [TableField]
        public string XML_DATA
        {
            get { return xml_data; }
            set { xml_data = value; }
        }

        [TableField]
        public bool FOR_REPLICATION
        {
            get { return for_replication; }
            set { for_replication = value; }
        }
	

		#endregion Properties
	}
}
