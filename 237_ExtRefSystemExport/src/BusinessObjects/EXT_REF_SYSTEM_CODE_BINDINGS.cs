/*
 * Holds one stored link between a dictionary entry id and an external code within a binding set,
 * plus optional custom data and a name, all exposed as data properties.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml;
using ralraRex.MetaData.Core.MetaGe;

namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class EXT_REF_SYSTEM_CODE_BINDINGS
	{
		private Guid id_ext_ref_system_binds;
		private long id_dict;
		private string code;
		private string custom_data;
		private string name;
        
		[DataProperty]
        public System.String CUSTOM_DATA
        {
			get { return this.custom_data; }
			set { this.custom_data = value; }
        }
        [DataProperty]
        public System.Guid ID_EXT_REF_SYSTEM_BINDS
        {
			get { return this.id_ext_ref_system_binds; }
			set { this.id_ext_ref_system_binds = value; }
        }
        [DataProperty]
        public long ID_DICT
        {
			get { return this.id_dict; }
			set { this.id_dict = value; }
        }
        [DataProperty]
        public System.String CODE
        {
			get { return this.code; }
			set { this.code = value; }
        }
		[DataProperty]
		public string NAME
		{
			get{return name;}
			set{name = value;}
		}
		public void ToXml(XmlNode node)
        {
            // Only the binding set key, the dictionary id and the code are written; CUSTOM_DATA
            // and NAME are left out of the XML.
            Utils.AddNode(node, "ID_EXT_REF_SYSTEM_BINDS", this.id_ext_ref_system_binds);
            Utils.AddNode(node, "ID_DICT", this.id_dict);
            Utils.AddNode(node, "CODE", this.code);
        }
	}
}
