using System;
using System.Globalization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The number of an update or of a patch, such as "2.1.0.514" (an update) or "2.1.0.514.13"
	/// (patch 13 of it): the first four parts are the version, the fifth, when there is one, the
	/// patch. Versions compare part by part; a missing patch counts as 0.
	/// </summary>
	[Serializable]
	public class VersionNumber2 : IComparable<VersionNumber2>, IComparable
	{
		private const int VersionParts = 4;

		private readonly int[] _parts = new int[VersionParts + 1];

		/// <summary>
		/// A text that is not two to five numbers separated by dots throws ArgumentException.
		/// </summary>
		public VersionNumber2(string version)
		{
			if (string.IsNullOrEmpty(version))
				throw new ArgumentException("version");
			string[] parts = version.Trim().Split('.');
			if (parts.Length < 2 || parts.Length > VersionParts + 1)
				throw new ArgumentException("version");
			for (int i = 0; i < parts.Length; i++)
			{
				if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out _parts[i]))
					throw new ArgumentException("version");
			}
		}

		public int Patch
		{
			get { return _parts[VersionParts]; }
		}

		/// <summary>
		/// The same version, whatever the patch: a patch belongs to the update it equals so.
		/// </summary>
		public bool VersionEquals(VersionNumber2 other)
		{
			if (ReferenceEquals(other, null))
				return false;
			for (int i = 0; i < VersionParts; i++)
			{
				if (_parts[i] != other._parts[i])
					return false;
			}
			return true;
		}

		public int CompareTo(VersionNumber2 other)
		{
			if (ReferenceEquals(other, null))
				return 1;
			for (int i = 0; i <= VersionParts; i++)
			{
				int result = _parts[i].CompareTo(other._parts[i]);
				if (result != 0)
					return result;
			}
			return 0;
		}

		int IComparable.CompareTo(object obj)
		{
			return CompareTo(obj as VersionNumber2);
		}

		public override bool Equals(object obj)
		{
			VersionNumber2 other = obj as VersionNumber2;
			return !ReferenceEquals(other, null) && CompareTo(other) == 0;
		}

		public override int GetHashCode()
		{
			int hash = 0;
			foreach (int part in _parts)
				hash = unchecked(hash * 397 ^ part);
			return hash;
		}

		/// <summary>
		/// The four parts of the version, and the patch when it is not 0: "2.1.0.514.13".
		/// </summary>
		public override string ToString()
		{
			int count = Patch != 0 ? VersionParts + 1 : VersionParts;
			string[] parts = new string[count];
			for (int i = 0; i < count; i++)
				parts[i] = _parts[i].ToString(CultureInfo.InvariantCulture);
			return string.Join(".", parts);
		}

		public static bool operator ==(VersionNumber2 a, VersionNumber2 b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(VersionNumber2 a, VersionNumber2 b)
		{
			return !(a == b);
		}

		public static bool operator <(VersionNumber2 a, VersionNumber2 b)
		{
			return Compare(a, b) < 0;
		}

		public static bool operator >(VersionNumber2 a, VersionNumber2 b)
		{
			return Compare(a, b) > 0;
		}

		public static bool operator <=(VersionNumber2 a, VersionNumber2 b)
		{
			return Compare(a, b) <= 0;
		}

		public static bool operator >=(VersionNumber2 a, VersionNumber2 b)
		{
			return Compare(a, b) >= 0;
		}

		private static int Compare(VersionNumber2 a, VersionNumber2 b)
		{
			if (ReferenceEquals(a, null))
				return ReferenceEquals(b, null) ? 0 : -1;
			return a.CompareTo(b);
		}
	}
}
