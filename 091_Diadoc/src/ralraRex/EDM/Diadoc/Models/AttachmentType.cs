namespace ralraRex.EDM.Diadoc.Models
{
	/// <summary>
	/// Вид вложения сообщения Диадока.
	/// </summary>
	public enum AttachmentType
	{
		/// <summary>
		/// Неформализованный документ (файл как есть).
		/// </summary>
		Nonformalized,

		/// <summary>
		/// Формализованный XML-документ.
		/// </summary>
		XmlDocument
	}
}
