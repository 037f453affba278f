/*
 * Pairs a DictType with a Russian display label and the importer kinds allowed for it, for use in
 * selection lists. The constructor sets both from the type. Goods allow manual entry plus three
 * file importers, while contractors and stores allow manual entry only.
 */
using System;

namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Класс-обертка для DictType
	/// Нужен для списков выбора и др.
	/// 07.04.2017
	/// </summary>
	[Serializable]
	public class DictTypeDescription
	{
		private DictType type;
        public DictType Type
		{
			get { return type; }
		}
		
		private string description;
		public string Description
		{
			get { return description; }
		}
		
		public DictTypeDescription(DictType type)
		{
			this.type = type;
			// A DictType not listed below leaves both description and supportedImporters null, so
			// ToString and SupportedImporters then return null.
			switch(type)
			{
                case DictType.GOODS:
                    description = "Товары";
                    supportedImporters = new []
                    {
                        ImporterType.Manual, 
                        ImporterType.DBF, 
                        ImporterType.DBFMDV, 
                        ImporterType.EKAT
                    };
                    break;
                case DictType.CONTRACTOR:
                    description = "Контрагенты";
                    supportedImporters = new []{ImporterType.Manual};
                    break;
                case DictType.STORE:
                    description = "Склады";
                    supportedImporters = new []{ImporterType.Manual};
                    break;
			}
		}
		
		/// <summary>
		/// Описание для отображения в списках
		/// </summary>
		/// <returns>Описание</returns>
		public override string ToString()
		{
			return description;
		}
		
		public override bool Equals(object obj)
		{
			DictTypeDescription dt = obj as DictTypeDescription;
			if(dt != null)
			{
				// Wrappers are equal when they wrap the same DictType, so a lookup with a freshly
				// built instance matches an existing list entry.
				return dt.type == this.type;
			}
			return base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		/// <summary>
		/// Set only in the constructor. The getter hands out this same array, so a caller who
		/// changes its elements changes this instance.
		/// </summary>
		private ImporterType[] supportedImporters;
		public ImporterType[] SupportedImporters
		{
			get { return supportedImporters; }
		}
	}
}
