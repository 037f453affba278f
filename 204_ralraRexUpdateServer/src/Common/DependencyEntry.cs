/*
 * One patch version with the earlier versions it depends on; entries order by patch version alone,
 * so arrays of them can be sorted and binary-searched.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Common
{
	[Serializable]
	public class DependencyEntry : IComparable<DependencyEntry>
	{
		private readonly VersionNumber2 _patch;
		private readonly VersionNumber2[] _dependencies;

		public VersionNumber2 Patch
		{
			get { return _patch; }
		}

		public VersionNumber2[] Dependencies
		{
			get { return _dependencies; }
		}

		/// <summary>
		/// Sorts the dependency array in place, so an array the caller passes comes back reordered.
		/// Each dependency must pass VersionEquals against the patch and be strictly less than it.
		/// After sorting, duplicates sit next to each other, so comparing each one to its
		/// predecessor finds them.
		/// </summary>
		public DependencyEntry(VersionNumber2 patch, params VersionNumber2[] dependencies)
		{
			_patch = patch;
			dependencies = dependencies ?? new VersionNumber2[0];
			Array.Sort(dependencies);
			VersionNumber2 prev = null;
			foreach (VersionNumber2 dep in dependencies)
			{
				if (!dep.VersionEquals(patch))
					throw new ArgumentException("Версии зависимостей должны совпадать с версией патча");
				if (prev != null && prev == dep)
					throw new ArgumentException("Версии зависимостей не должны повторяться");
				if (dep >= patch)
					throw new ArgumentException("Версии зависимостей должны быть меньше, чем версия патча");
				prev = dep;
			}
			_dependencies = dependencies;
		}

		/// <summary>
		/// Ignores Dependencies, so two entries for the same patch compare equal.
		/// </summary>
		public int CompareTo(DependencyEntry other)
		{
			return Patch.CompareTo(other.Patch);
		}
	}
}
