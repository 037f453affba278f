namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Строка документа, которой проставляются места хранения её товара на складе.
	/// </summary>
	public interface IStorePlaceItem
	{
		long IdGoods { get; }

		/// <summary>
		/// Места хранения товара, перечисленные строкой.
		/// </summary>
		string StorePlaces { get; set; }
	}
}
