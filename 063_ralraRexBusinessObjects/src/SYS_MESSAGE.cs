/*
 * Serializable record of one system message: key, code, name, category, current and default value,
 * description, and read-only and replication flags. ToXml writes these fields as child elements of
 * root through DalcUtils.AddNode, in declaration order.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
    /// <summary>
    ///  системные сообщения
    /// </summary>
    [Serializable]
    public class SYS_MESSAGE
    {
        #region Fields
        #endregion

        #region Properties
        [TableKeyField]
        public long ID_SYS_MESSAGE { get; set; }

        [TableField]
        public string CODE { get; set; }
        
        [TableField]
        public string NAME { get; set; }

        [TableField] 
        public string CATEGORY { get; set; }

        [TableField]
        public string VALUE { get; set; }
        
        [TableField]
        public string DEF_VALUE { get; set; }
        
        [TableField]
        public string DESCRIPTION { get; set; }
       
        [TableField]
        public bool IS_READONLY { get; set; }

        [TableField]
        public bool FOR_REPLICATION { get; set; }

        #endregion

        #region Methods
        public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
        {
            // The key goes out under the element name ID_OPTION, the same name SYS_OPTION.ToXml
            // uses, not ID_SYS_MESSAGE.
            ralraRex.Common.DalcUtils.AddNode(doc, root, "ID_OPTION", ID_SYS_MESSAGE);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "CODE", CODE);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "NAME", NAME);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "CATEGORY", CATEGORY);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "VALUE", VALUE);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "DEF_VALUE", DEF_VALUE);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "DESCRIPTION", DESCRIPTION);
            // Both flags are written as 1 or 0 rather than true or false.
            ralraRex.Common.DalcUtils.AddNode(doc, root, "IS_READONLY", IS_READONLY ? 1 : 0);
            ralraRex.Common.DalcUtils.AddNode(doc, root, "FOR_REPLICATION", FOR_REPLICATION ? 1 : 0);
        }

        #endregion Methods
    }
}
