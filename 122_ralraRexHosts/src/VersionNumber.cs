using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The program version that a first-generation update client reports ("2.1.0.514.13"), with
	/// the same parts and ordering as VersionNumber2.
	/// </summary>
	[Serializable]
	public class VersionNumber
	{
		private readonly VersionNumber2 _number;

		private VersionNumber(VersionNumber2 number)
		{
			_number = number;
		}

		public static VersionNumber Create(string version)
		{
			return new VersionNumber(new VersionNumber2(version));
		}

		/// <summary>
		/// True when version is above baseVersion; any version is newer than none.
		/// </summary>
		public static bool IsNewerVersion(VersionNumber version, VersionNumber baseVersion)
		{
			if (version == null)
				return false;
			return baseVersion == null || version._number > baseVersion._number;
		}

		public override string ToString()
		{
			return _number.ToString();
		}
	}
}
