/*
 * Fetches the server's update archives through an IUpdateFilesSource and stages them under an
 * Update folder in the local directory, reporting each stage through the Progress event. Prepare
 * clears that folder, records the source paths in source.txt, then copies and unpacks every
 * archive into its own subfolder. Finally it moves the updater executable found there up into the
 * local directory, where it can be launched separately.
 */
using System;
using System.IO;
using System.Text;

namespace ralraRex.Hosts
{
	public class ClientUpdater2
	{
		private readonly IUpdateFilesSource _source;
		private readonly String _updaterExecutable;

		private Action<string> _onProgress;

		/// <summary>
		/// Each loop builds a new combined delegate from the snapshot and retries if another thread
		/// changed the field in between, so concurrent subscriptions are never lost.
		/// </summary>
		public event Action<string> Progress
		{
			add
			{
				Action<string> initialHandler = _onProgress;
				Action<string> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<string> newHandler = (Action<string>)Delegate.Combine(assumedHandler, value);
					initialHandler = System.Threading.Interlocked.CompareExchange(ref _onProgress, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
			remove
			{
				Action<string> initialHandler = _onProgress;
				Action<string> assumedHandler;
				do
				{
					assumedHandler = initialHandler;
					Action<string> newHandler = (Action<string>)Delegate.Remove(assumedHandler, value);
					initialHandler = System.Threading.Interlocked.CompareExchange(ref _onProgress, newHandler, assumedHandler);
				} while (initialHandler != assumedHandler);
			}
		}

		public String UpdaterExecutable { get { return _updaterExecutable; } }

		public ClientUpdater2(IUpdateFilesSource source, String updaterExecutable)
		{
			_source = source;
			_updaterExecutable = updaterExecutable;
		}

		void OnProgress(String message, params Object[] args)
		{
			Action<String> progress = _onProgress;
			if (progress != null) progress(String.Format(message, args));
		}

		public void Prepare()
		{
			OnProgress("Получаем список файлов обновления");
			String[] updateFiles = _source.GetUpdateFiles();
			// Null and empty lists both stop here, before the local folder is touched.
			if (updateFiles == null || updateFiles.Length == 0) throw new Exception("Не найдено ни одного обновления");

			OnProgress("Очищаем локальную папку для обновлений");
			String localDir = Path.Combine(DirUtils.LocalDir, "Update");
			DirUtils.ClearDir(localDir);

			GenerateSourceTxt(localDir, updateFiles);

			OnProgress("Копируем файлы обновлений");
			String[] cpFiles = new String[updateFiles.Length];
			for (int i = 0; i < updateFiles.Length; i++)
			{
				String updateFile = updateFiles[i];
				// Copies are named by file name alone and File.Copy here does not overwrite, so
				// two sources with the same name make the second copy throw.
				String cpFile = Path.Combine(localDir, Path.GetFileName(updateFile));
				File.Copy(updateFile, cpFile);
				cpFiles[i] = cpFile;
			}

			OnProgress("Распаковываем файлы обновлений");
			String[] unpackDirs = new String[cpFiles.Length];
			for (int i = 0; i < cpFiles.Length; i++)
			{
				String cpFile = cpFiles[i];
				// Example: Update\pack.rar unpacks into Update\pack, and the archive copy is
				// deleted right after.
				String unpackDir = DirUtils.GetDir(Path.Combine(localDir, Path.GetFileNameWithoutExtension(cpFile)));
				Rar.Extract(cpFile, unpackDir);
				unpackDirs[i] = unpackDir;
				File.Delete(cpFile);
			}

			OnProgress("Копируем файлы обновления");
			// When several archives contain the updater, each later one replaces the earlier, so
			// the last archive in the list wins.
			foreach (String unpackDir in unpackDirs)
			{
				String source = Path.Combine(unpackDir, _updaterExecutable);
				if (!File.Exists(source)) continue;
				String destination = Path.Combine(DirUtils.LocalDir, Path.GetFileName(_updaterExecutable));
				if (File.Exists(destination))
				{
					File.Delete(destination);
				}
				File.Move(source, destination);
			}
		}

		void GenerateSourceTxt(String localDir, String[] files)
		{
			// Written in code page 1251 with one source path per line, replacing any earlier file.
			using (StreamWriter writer = new StreamWriter(Path.Combine(localDir, "source.txt"), false, Encoding.GetEncoding(1251)))
			{
				foreach (String f in files)
				{
					writer.WriteLine(f);
				}
			}
		}
	}
}
