/*
 * Pairs an ImporterType with a Russian label and the file mask that importer reads, for use in
 * selection lists. The mask is empty for manual entry.
 */
using System;


namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Класс-обертка для ImporterType
	/// Нужен для списков выбора и др.
	/// 07.04.2017
	/// </summary>
	[Serializable]
	public class ImporterTypeDescription
	{
		private ImporterType type;
        public ImporterType Type
		{
			get { return type; }
		}
		
		private string description;
		public string Description
		{
			get { return description; }
		}
		
		private string fileMask;
		public string FileMask
		{
			get { return fileMask; }
		}
		
		public ImporterTypeDescription(ImporterType type)
		{
			this.type = type;
			// A type not listed below leaves both the label and the mask null.
			switch(type)
			{
				case ImporterType.DBF:
					description = "Импорт кодов ЕГК";
					fileMask = "*.dbf";
					break;
				case ImporterType.DBFMDV:
					description = "Импорт кодов МдВ";
					fileMask = "*.dbf";
					break;
                case ImporterType.EKAT:
                    description = "Импорт справочника для Екатеренбурга";
                    fileMask = "*.xml";
			        break;
                case ImporterType.Manual:
					description = "Завести коды вручную";
					fileMask = string.Empty;
					break;
			}
		}
		
		/// <summary>
		/// Описание для отображения в списках
		/// </summary>
		/// <returns>Описание</returns>
		public override string ToString()
		{
			// The mask is appended in parentheses only when present. For example, DBF shows its
			// label followed by " (*.dbf)", while Manual shows its label alone.
			return string.Format("{0}{1}", 
			                     description, 
			                     string.IsNullOrEmpty(fileMask)? 
			                     string.Empty : 
			                     string.Format(" ({0})", fileMask));
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			ImporterTypeDescription itd = obj as ImporterTypeDescription;
			if(itd != null)
			{
				// Equal when the wrapped type matches, regardless of label or mask.
				return itd.type == this.type;
			}
			return base.Equals(obj);
		}
	}
}
