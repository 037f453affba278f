/*
 * Holds all dependency entries sorted by patch, with no patch appearing twice, and answers lookups
 * by version.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Common
{
	[Serializable]
	public class DependencyFile
	{
		private readonly DependencyEntry[] _dependencies;

		public DependencyEntry[] Dependencies
		{
			get { return _dependencies; }
		}

		/// <summary>
		/// Binary search with a probe entry that has no dependencies; this works because the
		/// constructor sorted the entries. An unknown version yields an empty array rather than
		/// null.
		/// </summary>
		public VersionNumber2[] this[VersionNumber2 version]
		{
			get
			{
				int idx = Array.BinarySearch(_dependencies, new DependencyEntry(version));
				if (idx < 0)
					return new VersionNumber2[0];
				return _dependencies[idx].Dependencies;
			}
		}

		/// <summary>
		/// A null argument becomes empty. The array is sorted in place, and any patch that appears
		/// twice throws.
		/// </summary>
		public DependencyFile(DependencyEntry[] dependencies)
		{
			dependencies = dependencies ?? new DependencyEntry[0];
			Array.Sort(dependencies);
			VersionNumber2 prev = null;
			foreach (DependencyEntry dep in dependencies)
			{
				if (prev != null && prev == dep.Patch)
					throw new Exception("Версии патчей не должны повторяться");
				prev = dep.Patch;
			}
			_dependencies = dependencies;
		}
	}
}
