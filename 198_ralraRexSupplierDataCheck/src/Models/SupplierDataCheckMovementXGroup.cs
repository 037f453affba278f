using System;

namespace ralraRex.SupplierDataCheck.Models
{
	/// <summary>
	/// Информация об операциях движения товаров/материала
	/// для проверки ограничительного срока по дате движения
	/// </summary>
	public class SupplierDataCheckMovementXGroup
	{
		/// <summary> Операция закупки </summary>
		public bool IsMovementProhibit { get; set; }

		/// <summary> Операция реализации </summary>
		public bool IsRealizationProhibit { get; set; }

		/// <summary> Дату движения </summary>
		public DateTime MovementProhibitDate { get; set; }

		/// <summary> Дату заказа </summary>
		public DateTime OrderDate { get; set; }

		/// <summary> Дату счет-фактуры </summary>
		public DateTime InvoiceDate { get; set; }
	}
}
