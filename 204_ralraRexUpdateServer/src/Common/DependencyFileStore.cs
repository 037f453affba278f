/*
 * Keeps the dependency table in a Windows-1251 text file in the local directory. Each patch
 * version is written on its own line, followed by one "+version" line per dependency. Load parses
 * the file into a validated DependencyFile. Get treats a missing file as empty. ReplaceEntry reads
 * the file, swaps one entry and rewrites the whole file through Save. ReadEntryFromPatch builds an
 * entry from a patch folder's own list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Common
{
	public class DependencyFileStore
	{
		/// <summary>
		/// Computed once when the type initializes, from DirUtils.LocalDir.
		/// </summary>
		public static string DependenciesFilePath = Path.Combine(DirUtils.LocalDir, DependenciesFileName);

		const string DependenciesFileName = "dependencies.txt";

		public DependencyFile Load()
		{
			List<DependencyEntry> entryList = new List<DependencyEntry>();
			VersionNumber2 currPatch = null;
			List<VersionNumber2> currDeps = new List<VersionNumber2>();
			using (StreamReader sr = new StreamReader(DependenciesFilePath, Encoding.GetEncoding(1251)))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					line = line.Trim();
					if (string.IsNullOrEmpty(line))
						continue;
					// A "+" line before any patch line cannot belong to an entry, so the file is
					// rejected.
					if (line.StartsWith("+"))
					{
						if (currPatch == null)
							throw new FormatException("Файл зависимостей поврежден");
						VersionNumber2 vn = new VersionNumber2(line.Remove(0, 1));
						currDeps.Add(vn);
					}
					// A new patch line closes the previous patch, but only if it collected
					// dependencies. For the lines "A", "+B", "C", entry A gets [B], while C has
					// none and is dropped.
					if (!line.StartsWith("+"))
					{
						if (currPatch != null && currDeps.Count > 0)
							entryList.Add(new DependencyEntry(currPatch, currDeps.ToArray()));
						currPatch = new VersionNumber2(line);
						currDeps.Clear();
					}
				}
			}
			// The last patch has no following line to close it, so it is flushed here.
			if (currPatch != null && currDeps.Count > 0)
				entryList.Add(new DependencyEntry(currPatch, currDeps.ToArray()));
			return new DependencyFile(entryList.ToArray());
		}

		/// <summary>
		/// Only FileNotFoundException is absorbed; format and validation errors still propagate.
		/// </summary>
		public DependencyFile Get()
		{
			try
			{
				return Load();
			}
			catch (FileNotFoundException)
			{
				return new DependencyFile(new DependencyEntry[] {});
			}
		}

		/// <summary>
		/// Overwrites the file with entries in the sorted order DependencyFile keeps, so a later
		/// Load reads back the same structure.
		/// </summary>
		void Save(DependencyFile file)
		{
			using (StreamWriter sw = new StreamWriter(DependenciesFilePath, false, Encoding.GetEncoding(1251)))
			{
				foreach (DependencyEntry entry in file.Dependencies)
				{
					sw.WriteLine(entry.Patch);
					foreach (VersionNumber2 dep in entry.Dependencies)
					{
						sw.WriteLine("+{0}", dep);
					}
				}
			}
		}

		/// <summary>
		/// The binary search relies on the entries being sorted by patch. An existing entry for the
		/// same patch is removed. The new one is added only if it has dependencies, so passing an
		/// empty entry deletes the patch. The new DependencyFile re-sorts before saving.
		/// </summary>
		public void ReplaceEntry(DependencyEntry dependency)
		{
			DependencyFile file = Get();
			List<DependencyEntry> entryList = new List<DependencyEntry>(file.Dependencies);
			int idx = entryList.BinarySearch(dependency);
			if (idx >= 0)
				entryList.RemoveAt(idx);
			if (dependency.Dependencies.Length > 0)
				entryList.Add(dependency);
			file = new DependencyFile(entryList.ToArray());
			Save(file);
		}

		/// <summary>
		/// Each non-blank line of the patch folder's Dependencies.txt is parsed as a directory path
		/// and contributes its version. A missing file throws, and DependencyEntry then checks the
		/// collected versions.
		/// </summary>
		public static DependencyEntry ReadEntryFromPatch(VersionedPath patchDir)
		{
			string path = Path.Combine(patchDir.Path, "Dependencies.txt");
			List<VersionNumber2> deps = new List<VersionNumber2>();
			using (StreamReader sr = new StreamReader(path, Encoding.GetEncoding(1251)))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					line = line.Trim();
					if (string.IsNullOrEmpty(line))
						continue;
					VersionedPath vp = VersionedPath.CreateFrom(line, VersionedPathEntry.Dir);
					deps.Add(vp.Version);
				}
			}
			return new DependencyEntry(patchDir.Version, deps.ToArray());
		}
	}
}
