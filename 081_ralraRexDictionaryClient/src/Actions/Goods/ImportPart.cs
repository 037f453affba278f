/*
 * A plain data holder with public fields and no behaviour of its own.
 */
namespace ralraRex.Dictionary.Client.Actions.Goods
{
	/// <summary>
	/// Часть
	/// </summary>
	public class ImportPart
	{
		public int Max;
		public int Stock;
		public string Addresses;
		public int Qp;
		public string Dose;
	}
}
