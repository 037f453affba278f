/*
 * Represents one binding set of an external reference system for a single dictionary type. It is
 * keyed by its own Guid and points to its system through ID_EXT_REF_SYSTEM. The DICT_TYPE string
 * is the stored form, and its setter keeps the typed DictType in step. ToXml writes the typed
 * value back out as text.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class EXT_REF_SYSTEM_BINDS
	{
		private Guid id_ext_ref_system_binds;
		private string dict_type;
        private string name;
        private Guid id_ext_ref_system;

		private DictType dictType;
		public DictType DictType
		{
			get { return dictType; }
		}

		[TableKeyField]
        public System.Guid ID_EXT_REF_SYSTEM_BINDS
        {
			get { return id_ext_ref_system_binds; }
			set { id_ext_ref_system_binds = value; }
        }
        [TableField]
        public string DICT_TYPE
        {
			get { return dict_type; }
			set 
			{ 
				dict_type = value;
				// Parsing runs only when IsDefined finds an exact, case-sensitive name match.
				// Otherwise the previous DictType is kept: setting "GOODS" updates it, while
				// "goods" or an unknown string leaves it unchanged.
				if(!string.IsNullOrEmpty(dict_type) && Enum.IsDefined(typeof(DictType), dict_type))
				{
					dictType = (DictType) Enum.Parse(typeof(DictType), dict_type, true);
				}
			}
        }
        [TableField]
        public string NAME
        {
			get { return name; }
			set { name = value; }
        }
        [TableField]
        public System.Guid ID_EXT_REF_SYSTEM
        {
			get { return id_ext_ref_system; }
			set { id_ext_ref_system = value; }
        }
		public EXT_REF_SYSTEM_BINDS()
		{
			id_ext_ref_system_binds = Guid.NewGuid();
		}
		
		public void FromXml(XmlNode bind)
		{
            // Only the key and the dictionary type are read back; NAME and ID_EXT_REF_SYSTEM keep
            // their current values.
            this.ID_EXT_REF_SYSTEM_BINDS = Utils.GetGuid(bind, "ID_EXT_REF_SYSTEM_BINDS");
            this.DICT_TYPE = Utils.GetString(bind, "DICT_TYPE");
		}
		public override bool Equals(object obj)
		{
			EXT_REF_SYSTEM_BINDS binds = obj as EXT_REF_SYSTEM_BINDS;
			if(binds != null)
			{
				return binds.ID_EXT_REF_SYSTEM_BINDS == this.ID_EXT_REF_SYSTEM_BINDS;
			}
			return  base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public override string ToString()
		{
			// An empty key is shown as a new entry. The constructor always assigns a fresh Guid,
			// so this happens only after the key is set to Guid.Empty.
			return this.ID_EXT_REF_SYSTEM_BINDS == Guid.Empty? "Новый" : NAME;
		}
        public void CopyTo(EXT_REF_SYSTEM_BINDS item)
        {
            item.id_ext_ref_system_binds = id_ext_ref_system_binds;
            // Assigns through the DICT_TYPE setter, so the target derives its DictType again from
            // the copied string.
            item.DICT_TYPE = dict_type;
            item.name = name;
            item.id_ext_ref_system = id_ext_ref_system;
        }
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_EXT_REF_SYSTEM_BINDS", this.id_ext_ref_system_binds);
            // Writes the parsed DictType, not the raw string. An unrecognised DICT_TYPE therefore
            // comes out as the default or the last value that parsed.
            Utils.AddNode(root, "DICT_TYPE", this.DictType.ToString());
            Utils.AddNode(root, "NAME", this.name);
            Utils.AddNode(root, "ID_EXT_REF_SYSTEM", this.id_ext_ref_system);
        }
	}
}
