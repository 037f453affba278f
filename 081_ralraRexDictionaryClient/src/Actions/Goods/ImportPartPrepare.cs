using System;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
	/// <summary>
	/// Подготовка к заданию
	/// </summary>
	public class ImportPartPrepare
	{
		public string Barcode;
		public Guid Guid;
		public string Addresses;
	}
}
