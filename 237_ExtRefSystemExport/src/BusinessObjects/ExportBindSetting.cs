/*
 * Describes one dictionary type chosen for export, with a Guid id plus a bind code and a Russian
 * label taken from the type, and converts it to and from XML. FromXml rebuilds the object from the
 * stored dictionary type and id alone, so the bind code and label are derived again from the type.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;


namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Description of ExportBindSetting.
	/// </summary>
	public class ExportBindSetting
	{
		private Guid id;
		public Guid Id
		{
			get { return id; }
            set { id = value; }
		}
		
		private string bindCode;
		public string BindCode
		{
			get { return bindCode;}
		}
		
		private DictType dictType;
		public DictType DictType
		{
			get { return dictType; }
		}
		
		private string description;
		public string Description
		{
			get { return description; }
		}
		
		public ExportBindSetting(DictType dictType)
		{
			this.dictType = dictType;
            // Both strings start empty, so a DictType not listed below gives empty values rather
            // than null.
            description = string.Empty;
            bindCode = string.Empty;
			switch(dictType)
			{
                case DictType.GOODS:
                    description = "Коды товаров:";
                    bindCode = "GOODS";
                    break;
                case DictType.CONTRACTOR:
                    description = "Коды контрагентов:";
                    bindCode = "CONTRACTOR";
                    break;
                case DictType.STORE:
                    description = "Коды складов:";
                    bindCode = "STORE";
                    break;
			}
		}
        /// <summary>
        /// The supplied label replaces the one chosen from the type; the bind code is still derived
        /// from the type.
        /// </summary>
        public ExportBindSetting(DictType dictType, string description)
            :this(dictType)
        {
            this.description = description;
        }

        /// <summary>
        /// Returns null when DICT_TYPE is not an exact, case-sensitive DictType name, so callers
        /// must check the result.
        /// </summary>
        public static ExportBindSetting FromXml(XmlNode root)
        {
            Utils.GetString(root, "BIND_CODE");
            string dictType = Utils.GetString(root, "DICT_TYPE");
            Guid idBind = Utils.GetGuid(root, "ID_BIND");
            // ToXml writes no description, so a restored object always carries the label derived
            // from its type, even if it was built with a custom one.
            if(Enum.IsDefined(typeof(DictType), dictType))
            {
                DictType type = (DictType) Enum.Parse(typeof(DictType), dictType);
                return new ExportBindSetting(type)
                {
                    Id = idBind
                };
            }
            return null;
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "BIND_CODE", bindCode);
            Utils.AddNode(root, "DICT_TYPE", dictType.ToString());
            Utils.AddNode(root, "ID_BIND", this.id);
        }
	}
}
