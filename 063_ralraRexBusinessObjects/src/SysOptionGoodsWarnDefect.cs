using System;
using ralraRex.MetaData.Server;

namespace ralraRex.BusinessObjects
{
	[Serializable]
	public class SysOptionGoodsWarnDefect
	{
		public enum WarnGoodsDefectDemeanor
		{
			/// <summary>
			/// Уведомлять о товарах с браком
			/// </summary>
			Inform = 0,
			/// <summary>
			/// Блокировать товары с браком
			/// </summary>
			Block = 1,

			// Синонимы: предупредить, заблокировать (чек, документ).
			WarnCheque = Inform,
			Warning = Inform,
			BlockCheque = Block,
			Error = Block
		}

		[XmlProperty]
		public Boolean Enabled { get; set; }

		/// <summary>
		/// Тип поведения
		/// </summary>
		[XmlProperty]
		public Int16 SelectedIndex { get; set; }

		/// <summary>
		/// The cast is unchecked, so a saved value other than 0 or 1 gives an enum value with no
		/// named member.
		/// </summary>
		public WarnGoodsDefectDemeanor GetDemeanor()
		{
			return (WarnGoodsDefectDemeanor)SelectedIndex;
		}
	}
}
