namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A fixed-width field of a line of a text file: its name and width, and how its text is
	/// read.
	/// </summary>
	public abstract class SSTColumn
	{
		private readonly string _name;
		private readonly int _length;

		protected SSTColumn(string name, int length)
		{
			_name = name;
			_length = length;
		}

		public string Name
		{
			get { return _name; }
		}

		public int Length
		{
			get { return _length; }
		}

		/// <summary>
		/// The field's value of the text (null for an empty field).
		/// </summary>
		public abstract object Parse(string text);
	}
}
