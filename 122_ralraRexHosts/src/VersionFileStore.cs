/*
 * Reads and writes the version.txt file, encoded in code page 1251, that records the installed
 * update and its patches, one version per line as a number with an optional ";date" suffix. The
 * first line is the update and the lines after it are patches, which Save writes and Load reads in
 * that same order. An update or patch directory holds a single-line file of its own, where a
 * leading "+" marks a patch; MergeFromDir reads such a file, applies it to the current record and
 * saves the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

namespace ralraRex.Hosts
{
	public class VersionFileStore
	{
		public static string VersionFileName = "version.txt";
		public const char VersionDateSeparator = ';';
		public const string DateTimeFormat = "yyyy-MM-ddTHH:mm";

		public readonly string VersionFilePath;

		public VersionFileStore(string localDir)
		{
			VersionFilePath = Path.Combine(localDir, VersionFileName);
		}

		/// <summary>
		/// Blank lines are skipped; a file with no version lines makes CreateFrom throw
		/// ArgumentException.
		/// </summary>
		public VersionFile Load()
		{
			var versions = new List<DatedVersionNumber2>();

			using (var sr = new StreamReader(VersionFilePath, Encoding.GetEncoding(1251)))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					line = line.Trim();
					if (string.IsNullOrEmpty(line))
						continue;
					versions.Add(ParseLine(line));
				}
			}

			return VersionFile.CreateFrom(versions.ToArray());
		}

		public VersionFile Get()
		{
			try
			{
				return Load();
			}
			catch (FileNotFoundException)
			{
				var assembly = Assembly.GetEntryAssembly();
				return new VersionFile(new DatedVersionNumber2(new VersionNumber2(assembly.GetName().Version.ToString())), new DatedVersionNumber2[0]);
			}
		}

		/// <summary>
		/// Overwrites any existing file in the directory and returns its full path.
		/// </summary>
		public static string GenerateUpdateVersionFile(VersionedPath updateDir, DateTime date)
		{
			var file = Path.Combine(updateDir.Path, VersionFileName);
			using (var sw = new StreamWriter(file, false, Encoding.GetEncoding(1251)))
			{
				string prefix = string.Empty;
				if (updateDir.Type == VersionedPathType.Patch)
					prefix = "+";
				var str = GetString(new DatedVersionNumber2(updateDir.Version, date));

				sw.WriteLine("{0}{1}", prefix, str);
			}
			return file;
		}

		private static DatedVersionNumber2 ParseLine(string line)
		{
			var args = line.Split(VersionDateSeparator);

			// A line can hold at most one separator; a line without one gets DateTime.MinValue,
			// which GetString turns back into a line with no date.
			if (args.Length > 2) throw new ArgumentException("line");
			
			VersionNumber2 version = new VersionNumber2(args[0]);

			var date = args.Length > 1 ? DateTime.ParseExact(args[1], DateTimeFormat, null) : DateTime.MinValue;

			return new DatedVersionNumber2(version, date);
		}

		/// <summary>
		/// Читает файл version.txt из каталога, указанного в параметре path
		/// </summary>
		public static KeyValuePair<DatedVersionNumber2, VersionedPathType> ReadUpdateVersionFileFromDir(string path)
		{
			string versionFile = Path.Combine(path, VersionFileName);
			using (var sr = new StreamReader(versionFile, Encoding.GetEncoding(1251)))
			{
				// Only the first line is read, and any text after it is ignored.
				string line = sr.ReadLine();
				line = (line ?? string.Empty).Trim();

				if (line.StartsWith("+"))
				{
					line = line.Remove(0, 1);
					var version = ParseLine(line);
					return new KeyValuePair<DatedVersionNumber2, VersionedPathType>(version, VersionedPathType.Patch);
				}
				return new KeyValuePair<DatedVersionNumber2, VersionedPathType>(ParseLine(line), VersionedPathType.Update);
			}
		}

		/// <summary>
		/// Добавляет патч или обновление в файл version.txt
		/// </summary>
		public void MergeFromDir(string path)
		{
			var current = Get();
			var version = current.Version;
			var patches = new List<DatedVersionNumber2>(current.Patches);

			var data = ReadUpdateVersionFileFromDir(path);
			if (data.Value == VersionedPathType.Patch)
			{
				// BinarySearch depends on the patches already being sorted, which the VersionFile
				// constructor guarantees; a patch that compares equal is removed first, so the new
				// one takes its place instead of being added twice.
				var idx = patches.BinarySearch(data.Key);
				if (idx >= 0)
				{
					patches.RemoveAt(idx);
				}
				patches.Add(data.Key);
			}
			if (data.Value == VersionedPathType.Update)
			{
				// A new update starts a clean record, so the patches of the previous update are
				// dropped.
				version = data.Key;
				patches.Clear();
			}

			// The constructor checks the new patch against the update, so a patch that breaks
			// those checks throws here and the file is left unchanged.
			current = new VersionFile(version, patches.ToArray());

			Save(current);
		}

		private static string GetString(DatedVersionNumber2 datedVersion)
		{
			var dateStr = datedVersion.Date == DateTime.MinValue ? string.Empty : string.Format("{0}{1}", VersionDateSeparator, datedVersion.Date.ToString(DateTimeFormat));
			return string.Format("{0}{1}", datedVersion.VersionNumber, dateStr);
		}

		public void Save(VersionFile file)
		{
			using (var sw = new StreamWriter(this.VersionFilePath, false, Encoding.GetEncoding(1251)))
			{
				sw.WriteLine(GetString(file.Version));
				foreach (var patch in file.Patches)
				{
					sw.WriteLine(GetString(patch));
				}
			}
		}
	}
}
