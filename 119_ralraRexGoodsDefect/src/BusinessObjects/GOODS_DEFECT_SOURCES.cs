/*
 * Describes a source of goods defect data, a name, loader type, file name and setting file keyed
 * by a guid, and converts it to and from XML. ToXml and the XmlNode constructor use the same five
 * tag names, so a node written by one can be read back by the other. Equality compares only the
 * guid.
 */
using System;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GoodsDefect.BusinessObjects
{
    public class GOODS_DEFECT_SOURCES
    {
        private Guid id_goods_defect_sources_global;
        public Guid ID_GOODS_DEFECT_SOURCES_GLOBAL
        {
            get { return id_goods_defect_sources_global; }
            set { this.id_goods_defect_sources_global = value; }
        }
        private string name;
        public string NAME
        {
            get { return name; }
            set { this.name = value; }
        }
        private string loader_type;
        public string LOADER_TYPE
        {
            get { return loader_type; }
            set { this.loader_type = value; }
        }
        private string file_name;
        public string FILE_NAME
        {
            get { return file_name; }
            set { this.file_name = value; }
        }
        private string setting_file;
        public string SETTING_FILE
        {
            get { return setting_file; }
            set { this.setting_file = value; }
        }
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_GOODS_DEFECT_SOURCES_GLOBAL", this.ID_GOODS_DEFECT_SOURCES_GLOBAL);
            Utils.AddNode(root, "NAME", this.NAME);
            Utils.AddNode(root, "FILE_NAME", this.FILE_NAME);
            Utils.AddNode(root, "LOADER_TYPE", this.LOADER_TYPE);
            Utils.AddNode(root, "SETTING_FILE", this.SETTING_FILE);
        }
        public GOODS_DEFECT_SOURCES()
        {

        }
        public GOODS_DEFECT_SOURCES(XmlNode root)
        {
            ID_GOODS_DEFECT_SOURCES_GLOBAL = Utils.GetGuid(root, "ID_GOODS_DEFECT_SOURCES_GLOBAL");
            NAME = Utils.GetString(root, "NAME");
            FILE_NAME = Utils.GetString(root, "FILE_NAME");
            LOADER_TYPE = Utils.GetString(root, "LOADER_TYPE");
            SETTING_FILE = Utils.GetString(root, "SETTING_FILE");
        }
        /// <summary>
        /// Two sources with the same guid are equal even when their other fields differ, and two
        /// sources whose guid was never assigned both hold Guid.Empty and compare equal. Any other
        /// type falls back to reference equality, and null gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GOODS_DEFECT_SOURCES)
            {
                GOODS_DEFECT_SOURCES gds = (GOODS_DEFECT_SOURCES)obj;
                return gds.ID_GOODS_DEFECT_SOURCES_GLOBAL == this.ID_GOODS_DEFECT_SOURCES_GLOBAL;
            }
            return base.Equals(obj);
        }
    }
}
