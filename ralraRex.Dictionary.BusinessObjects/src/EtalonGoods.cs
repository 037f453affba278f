using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Эталонный товар с найденными для него дублями.
	/// </summary>
	[Serializable]
	public class EtalonGoods : DuplicateGoods
	{
		private List<DuplicateGoods> duplicates = new List<DuplicateGoods>();

		/// <summary>
		/// Товар выбран эталоном (у него отмечены дубли).
		/// </summary>
		public bool IsEtalon { get; set; }

		public List<DuplicateGoods> Duplicates
		{
			get { return duplicates; }
			set { duplicates = value; }
		}
	}
}
