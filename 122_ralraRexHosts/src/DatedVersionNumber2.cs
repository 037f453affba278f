using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// An update or patch number with the date it was issued (DateTime.MinValue when unknown).
	/// Ordering and equality of versions go by the number alone, so a patch is found by its number
	/// whatever its date.
	/// </summary>
	[Serializable]
	public class DatedVersionNumber2 : IComparable<DatedVersionNumber2>, IComparable
	{
		private readonly VersionNumber2 _versionNumber;
		private readonly DateTime _date;

		public DatedVersionNumber2(VersionNumber2 versionNumber)
			: this(versionNumber, DateTime.MinValue)
		{
		}

		public DatedVersionNumber2(VersionNumber2 versionNumber, DateTime date)
		{
			if (versionNumber == null)
				throw new ArgumentNullException("versionNumber");
			_versionNumber = versionNumber;
			_date = date;
		}

		public VersionNumber2 VersionNumber
		{
			get { return _versionNumber; }
		}

		public DateTime Date
		{
			get { return _date; }
		}

		public int CompareTo(DatedVersionNumber2 other)
		{
			return other == null ? 1 : _versionNumber.CompareTo(other._versionNumber);
		}

		int IComparable.CompareTo(object obj)
		{
			return CompareTo(obj as DatedVersionNumber2);
		}

		public override string ToString()
		{
			return _versionNumber.ToString();
		}
	}
}
