/*
 * Keeps an update version together with the patches applied on top of it, and compares, merges and
 * prints such sets. The constructor checks every patch against the update and sorts them, so each
 * instance the other methods receive already holds its patches in sorted order. CreateFrom treats
 * the first version in an array as the update and the rest as patches; Merge and GetDiffVersions
 * put the patch sets of two instances together using the nested equality comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Hosts
{
	[Serializable]
	public class VersionFile
	{
		private readonly DatedVersionNumber2 _version;
		private readonly DatedVersionNumber2[] _patches;
		public DatedVersionNumber2 Version { get { return _version; } }
		public DatedVersionNumber2[] Patches { get { return _patches; } }

		/// <summary>
		/// Array.Sort works on the passed array itself, so a caller that passes an array (rather
		/// than separate arguments) gets that array reordered.
		/// </summary>
		public VersionFile(DatedVersionNumber2 version, params DatedVersionNumber2[] patches)
		{
			if (version == null) throw new ArgumentNullException("version");
			
			patches = patches ?? new DatedVersionNumber2[0];

			Array.Sort(patches);
			
			if (patches.Length > 0)
			{
				DatedVersionNumber2 prev = null;
				foreach (var patch in patches)
				{
					// Each patch must pass VersionEquals against the update's number and also be
					// strictly greater than it.
					if (!version.VersionNumber.VersionEquals(patch.VersionNumber)) throw new Exception("Версии патчей должны совпадать с версией обновления");
					if (version.VersionNumber >= patch.VersionNumber) throw new Exception("Версии патчей должны быть больше версии обновления");
					// A patch may be dated before its update only when IsGardeliaLic returns true.
					if (!LicenseManager.Instance.IsGardeliaLic())
					{
						if (version.Date > patch.Date) throw new Exception("Дата версии патча должна быть больше или равна дате версии обновления");
					}
					// Duplicates are found only by comparing neighbours, so this check depends on
					// the sort above placing equal version numbers next to each other.
					if (prev != null && prev.VersionNumber == patch.VersionNumber) throw new Exception("Версии патчей не должны повторяться");
					prev = patch;
				}
			}
			_version = version;
			_patches = patches;
		}

		/// <summary>
		/// Returns what the given file has beyond this one: its update and all its patches if its
		/// update is newer, only the patches missing here if the updates are equal, and an empty
		/// list if its update is older.
		/// </summary>
		public List<DatedVersionNumber2> GetDiffVersions(VersionFile file)
		{
			List<DatedVersionNumber2> res = new List<DatedVersionNumber2>();
			if (file.Version.CompareTo(Version) > 0)
			{
				res.Add(file.Version);
				res.AddRange(file.Patches);
			}
			else
				if (file.Version.CompareTo(Version) == 0)
				{
					VersionComparer comparer = new VersionComparer();
					res.AddRange(file.Patches.Except(Patches, comparer));
				}
			return res;
		}

		/// <summary>
		/// True when the update is at or above ver, or when some patch compares exactly equal to
		/// it; a version above the update counts only if it appears among the patches.
		/// </summary>
		public bool ContainsVersion(DatedVersionNumber2 ver)
		{
			bool res = false;
			if (Version.CompareTo(ver) >= 0)
			{
				res = true;
			}
			else
			{
				if (Patches.Count(v => v.CompareTo(ver) == 0) > 0)
					res = true;
			}
			return res;
		}

		/// <summary>
		/// With equal update numbers, every patch of ver must be present here, so a ver with no
		/// patches counts as contained.
		/// </summary>
		public bool ContainsVersion(VersionFile ver)
		{
			if (Version.VersionNumber > ver.Version.VersionNumber)
			{
				return true;
			}
			else if (Version.VersionNumber == ver.Version.VersionNumber)
			{
				foreach (var patch in ver.Patches)
				{
					if (Patches.Count(e => e.CompareTo(patch) == 0) == 0)
						return false;
				}
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// For three versions, versions[0] becomes the update and a two-element patch array
		/// receives versions[1] and versions[2]; for one version the patch array is empty and the
		/// copy is skipped.
		/// </summary>
		public static VersionFile CreateFrom(DatedVersionNumber2[] versions)
		{
			if (versions.Length == 0) throw new ArgumentException("versions");

			DatedVersionNumber2[] patch = new DatedVersionNumber2[versions.Length - 1];
			if (versions.Length > 1)
				ArrayCopyUtils.CopyTo(versions, patch, 1, 0);

			return new VersionFile(versions[0], patch);
		}

		/// <summary>
		/// The instance with the higher update number wins along with its patches; with equal
		/// numbers, vf1's patches are kept and vf2 adds only those absent from vf1, and the
		/// constructor then checks and sorts the result again.
		/// </summary>
		public static VersionFile Merge(VersionFile vf1, VersionFile vf2)
		{
			VersionFile vf = null;
			if (vf1.Version.VersionNumber > vf2.Version.VersionNumber)
				vf = new VersionFile(vf1.Version, vf1.Patches);
			else
				if (vf1.Version.VersionNumber < vf2.Version.VersionNumber)
					vf = new VersionFile(vf2.Version, vf2.Patches);
				else
					if (vf1.Version.VersionNumber == vf2.Version.VersionNumber)
					{
						List<DatedVersionNumber2> arl = new List<DatedVersionNumber2>();
						arl.AddRange(vf1.Patches);
						VersionComparer comparer = new VersionComparer();
						arl.AddRange(vf2.Patches.Except(vf1.Patches, comparer));
						vf = new VersionFile(vf1.Version, arl.ToArray());
					}
			return vf;
		}

		public override string ToString()
		{
			string res = string.Empty;
			if (Version != null)
				res += Version.VersionNumber.ToString();
			if (Patches != null)
				if (Patches.Length > 0)
				{
					// Once patches exist, the update number is replaced by the number of the last
					// patch, which after sorting is the highest, followed by each patch's Patch
					// component; patches with Patch 1 and 3 give "<last patch number> (1,3)".
					res = string.Format("{0} ({1})", Patches[Patches.Length - 1].VersionNumber.ToString(),
															string.Join(",", Patches.Select(p => p.VersionNumber.Patch.ToString()).ToArray()));
				}

			return res;
		}

		public string VersionNumber 
		{
			get
			{
				string res = string.Empty;
				if (Version != null)
					res += Version.VersionNumber.ToString();
				if (Patches != null)
					if (Patches.Length > 0)
					{
						// Picks the greatest patch by its own ordering instead of trusting array
						// position.
						res = Patches.OrderByDescending(x => x).First().VersionNumber.ToString();
					}
				return res;
			}
		}


		#region Nested

		/// <summary>
		/// Equality means CompareTo returns 0; the hash uses only the version number, so Except
		/// buckets entries by that number.
		/// </summary>
		private class VersionComparer : IEqualityComparer<DatedVersionNumber2>
		{
			public bool Equals(DatedVersionNumber2 x, DatedVersionNumber2 y)
			{
				return x.CompareTo(y) == 0;
			}

			public int GetHashCode(DatedVersionNumber2 obj)
			{
				return obj.VersionNumber.GetHashCode();
			}
		}
		#endregion
	}

	public class ArrayCopyUtils
	{
		/// <summary>
		/// Copies from sourceStartIndex to the end of source; dest needs room for source.Length -
		/// sourceStartIndex elements past destStartIndex, or SetValue throws.
		/// </summary>
		public static void CopyTo(Array source, Array dest, int sourceStartIndex, int destStartIndex)
		{
			int destI = destStartIndex;
			for (int i = sourceStartIndex; i < source.Length; i++)
			{
				dest.SetValue(source.GetValue(i), destI);
				destI++;
			}
		}
	}
}
