using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// A named value that goes with the data sent (FileName, Subj).
	/// </summary>
	[Serializable]
	public class SendDataHeader
	{
		private readonly string _name;
		private readonly string _value;

		public SendDataHeader(string name, string value)
		{
			_name = name;
			_value = value;
		}

		public string Name { get { return _name; } }

		public string Value { get { return _value; } }
	}
}
