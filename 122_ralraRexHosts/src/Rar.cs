using System;
using System.Diagnostics;
using System.IO;
using ralraRex.Common.ConfigSystem;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The RAR archives of the updates, handled by the archiver program: WinRAR where it is
	/// installed (Configuration.WinRARPath), else unrar on the PATH.
	/// </summary>
	public static class Rar
	{
		/// <summary>
		/// Unpacks the whole archive into the folder, keeping its paths and overwriting files.
		/// </summary>
		public static void Extract(string archive, string directory)
		{
			string archiver = Configuration.Instance.WinRARPath ?? "unrar";
			string target = directory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? directory : directory + Path.DirectorySeparatorChar;
			ProcessStartInfo start = new ProcessStartInfo(archiver, string.Format("x -y -o+ \"{0}\" \"{1}\"", archive, target));
			start.UseShellExecute = false;
			start.CreateNoWindow = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new Exception(string.Format("Не удалось распаковать архив {0} (код {1}): {2}", archive, process.ExitCode, output.Trim()));
			}
		}

		/// <summary>
		/// Packs the file of the folder (given by its name in the folder) into a new archive without
		/// a password; the archive holds the name alone.
		/// </summary>
		public static void ArchiveWithoutPassword(string directory, string fileName, string archive)
		{
			string archiver = Configuration.Instance.WinRARPath ?? "rar";
			ProcessStartInfo start = new ProcessStartInfo(archiver, string.Format("a -y -ep \"{0}\" \"{1}\"", archive, fileName));
			start.WorkingDirectory = directory;
			start.UseShellExecute = false;
			start.CreateNoWindow = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new Exception(string.Format("Не удалось упаковать файл {0} в архив {1} (код {2}): {3}", fileName, archive, process.ExitCode, output.Trim()));
			}
		}

		/// <summary>
		/// Packs the whole content of the folder (with its subfolders, paths relative to the folder)
		/// into a new archive without a password.
		/// </summary>
		public static void Archive(string directory, string archive)
		{
			string archiver = Configuration.Instance.WinRARPath ?? "rar";
			ProcessStartInfo start = new ProcessStartInfo(archiver, string.Format("a -y -r -ep1 \"{0}\" *", archive));
			start.WorkingDirectory = directory;
			start.UseShellExecute = false;
			start.CreateNoWindow = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
					throw new Exception(string.Format("Не удалось упаковать папку {0} в архив {1} (код {2}): {3}", directory, archive, process.ExitCode, output.Trim()));
			}
		}
	}
}
