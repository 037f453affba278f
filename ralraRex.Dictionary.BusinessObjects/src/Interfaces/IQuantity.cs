namespace ralraRex.Dictionary.BusinessObjects.Interfaces
{
	/// <summary>
	/// Строка документа с фактическим (принятым) количеством товара.
	/// </summary>
	public interface IQuantity
	{
		decimal FACT_QTY { get; }
	}
}
