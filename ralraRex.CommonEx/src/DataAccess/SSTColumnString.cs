namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A text field; its value is the text without the padding spaces.
	/// </summary>
	public class SSTColumnString : SSTColumn
	{
		public SSTColumnString(string name, int length)
			: base(name, length)
		{
		}

		public override object Parse(string text)
		{
			return text == null ? null : text.Trim();
		}
	}
}
