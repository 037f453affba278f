/*
 * Holds fixed identifiers of the tables that store document data, one long constant per document
 * kind. Being const, each value is compiled into the code that reads it, so changing a number
 * requires rebuilding that code as well.
 */
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Идентификаторы таблиц, содержащих данные документов
	/// </summary>
	public class TABLE_DATA
	{
		public const long PRESCRIPTION = 1;
		public const long INVOICE = 2;
		public const long ACT_RETURN_TO_CONTRACTOR = 3;
		public const long PRICE_LIST = 4;
		public const long ACT_DISASSEMBLING = 6;
        /// <summary>
        /// Unlike the small values around it, this identifier is 290.
        /// </summary>
        public const long ACT_DISASSEMBLING_KIZ_BOX = 290;  // Акт разукомплектации КИЗ коробок
		public const long CHEQUE = 7;
		public const long MOVEMENT = 8;
		public const long INVENTORY_MISSING = 10;
		public const long INVENTORY_SURPLUS = 11;
		public const long ACT_RETURN_TO_BUYER = 12;
		public const long ACT_REVALUATION = 13;
		public const long EXPENCE = 15;
		public const long INVENTORY_COMMERCE = 16;
		public const long INVENTORY_MISSING_COMMERCE = 17;
		public const long INVENTORY_SURPLUS_COMMERCE = 18;
		public const long ACT_DEDUCTION = 20;
		public const long INVOICE_OUT = 21;
		/// <summary>
		/// The class has only constants, but this public constructor still lets instances be
		/// created.
		/// </summary>
		public TABLE_DATA()
		{
		}
	}
}
