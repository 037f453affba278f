using System;

namespace ralraRex.SupplierDataCheck.Models
{
	/// <summary> Лот. </summary>
	public class LotProjection
	{
		/// <summary> Глобальный идентификатор лота. </summary>
		public Guid IdGlobal { get; set; }

		/// <summary> Глобальный идентификатор поставщика. </summary>
		public Guid IdSupplierGlobal { get; set; }
	}
}
