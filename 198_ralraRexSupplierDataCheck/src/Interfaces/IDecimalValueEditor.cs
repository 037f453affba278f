/*
 * An internal contract for anything that holds one decimal Value that can be both read and set.
 */
namespace ralraRex.SupplierDataCheck.Interfaces
{
	internal interface IDecimalValueEditor
	{
		decimal Value { get; set; }
	}
}
