/*
 * Wraps a code page number with a display label for selection lists. Only 866 and 1251 are
 * recognised; every other value is folded into one default entry.
 */
using System;


namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Класс-обертка для EncodingDescription
	/// Нужен для списков выбора и др.
	/// 07.04.2017
	/// </summary>
	[Serializable]
	public class EncodingDescription
	{
		private int codePage;
        public int CodePage
		{
			get { return codePage; }
		}
		
		private string description;
		public string Description
		{
			get { return description; }
		}
		
		/// <summary>
		/// Инициализация
		/// </summary>
		/// <param name="codePage">Кодировка</param>
		public EncodingDescription(int codePage)
		{
			this.codePage = codePage;
			switch(codePage)
			{
				case 866:
					this.description = "DOS 866";
				    break;
                case 1251:
                    this.description = "Windows 1251";
                    break;
                // Any other number is reset to 0 with the default label, so 65001 and 0 both
                // produce wrappers with code page 0 that compare equal.
                default:
                    this.codePage = 0;
					this.description = "По умолчанию";
					break;
			}
		}
		
		public override bool Equals(object obj)
		{
			EncodingDescription ed = obj as EncodingDescription;
			if(ed != null)
			{
				// Compares the reset code page, so any two unrecognised code pages count as equal.
				return ed.codePage == this.codePage;
			}
			return base.Equals(obj);
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public override string ToString()
		{
			return this.description;
		}
	}
}
