/*
 * Locates, installs if needed, and starts the GarroNex executable. The executable path comes from
 * an environment variable, or else from a folder next to the host executable; installing means
 * extracting embedded resources into that folder. Start first looks for a ".remove" marker file. A
 * found marker is deleted, the RUN_GARRONEX_ON_START option is saved as "0", and that launch is
 * skipped. Command-line arguments depend on whether the launcher was built for server or client
 * mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.GarroNex.Properties;

namespace ralraRex.GarroNex.Business
{
    public class GarroNexLauncher
    {
        /// <summary>
        /// Marker file name looked for by AppRemoved in the embedded folder and then the executable
        /// folder.
        /// </summary>
        protected string FileRemovedName = ".remove";
        /// <summary>
        /// Name of the environment variable that may hold a full path to an already installed
        /// executable.
        /// </summary>
        protected static string EnvironementPath = "FARMADATA_CLIENT_EXE_PATH";
        protected static string AppName = "GarroNex.exe";
        protected static string EmbeddedInstallFolder = "GarroNex";

        public GarroNexLauncher(bool isServer, string code)
        {
            IsServer = isServer;
            Code = code;
        }

        /// <summary>
        /// Subfolder next to the running executable; both the fallback lookup and Install use it.
        /// </summary>
        protected string EmbeddedInstallPath
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), EmbeddedInstallFolder);
            }
        }

        /// <summary>
        /// The environment variable wins only if it names an existing file; the embedded copy is
        /// the fallback, and null means neither exists. Both are re-checked on every read.
        /// </summary>
        public string AppFullName
        {
            get
            {
                var environementPath = Environment.GetEnvironmentVariable(EnvironementPath);
                var alternativePath = Path.Combine(EmbeddedInstallPath, AppName);

                if (File.Exists(environementPath))
                {
                    return environementPath;
                }
                else
                {
                    if (File.Exists(alternativePath))
                    {
                        return alternativePath;
                    }
                }

                return null;
            }
        }

        public bool IsServer { get; private set; }

        public string Code { get; private set; }

        /// <summary>
        /// Each argument starts with a space so it can be appended to a path for logging. Server
        /// with Code = a"b gives ` -code "ab" -server`; client gives ` -client -autorun`. Quotes
        /// are stripped from Code so it cannot break the quoted argument.
        /// </summary>
        protected string Params
        {
            get
            {
                string params1 = string.Empty;

                if (IsServer)
                {
                    params1 += string.Format(" -code \"{0}\"", (Code ?? string.Empty).Replace("\"", string.Empty));
                }

                if (IsServer)
                {
                    params1 += " -server";
                }

                if (!IsServer)
                {
                    params1 += " -client";
                }

                if (!IsServer)
                {
                    params1 += " -autorun";
                }

                return params1;
            }
        }

        /// <summary>
        /// File.Exists returns false for a null path, so a missing executable yields false rather
        /// than an exception.
        /// </summary>
        protected bool AppExists()
        {
            return File.Exists(AppFullName);
        }

        /// <summary>
        /// Existing files are never overwritten, so a partial install is completed file by file.
        /// EmbeddedInstallPath is created whatever folder fileName points into.
        /// </summary>
        protected void WriteResourceToFile(string resourceName, string fileName)
        {
            if (File.Exists(fileName))
            {
                Logger.Info(string.Format("Файл {0} уже существует.", fileName));
                return;
            }

            if (!Directory.Exists(EmbeddedInstallPath))
            {
                Logger.Info(string.Format("Каталог {0} для быстрой установки не существует. Создаем...", EmbeddedInstallPath));
                Directory.CreateDirectory(EmbeddedInstallPath);
            }

            var data = (byte[])Properties.Resources.ResourceManager.GetObject(resourceName);

            Logger.Info(string.Format("Извлечение файла {0} из ресурса {1}...", fileName, resourceName));
            File.WriteAllBytes(fileName, data);
        }

        /// <summary>
        /// Install always passes EmbeddedInstallPath, so these files land next to the executable
        /// that AppFullName looks for.
        /// </summary>
        protected void ExtractEmbeddedResources(string outputDir)
        {
            WriteResourceToFile("BugTrapU", Path.Combine(outputDir, "BugTrapU.dll"));
            WriteResourceToFile("dbghelp", Path.Combine(outputDir, "dbghelp.dll"));
            WriteResourceToFile("PdfLib", Path.Combine(outputDir, "PdfLib.dll"));
            WriteResourceToFile("GarroNex", Path.Combine(outputDir, "GarroNex.chm"));
            WriteResourceToFile("GarroNex1", Path.Combine(outputDir, "GarroNex.exe"));
            WriteResourceToFile("Resources", Path.Combine(outputDir, "Resources.dat"));
            WriteResourceToFile("UpdateService32", Path.Combine(outputDir, "UpdateService32.exe"));
        }

        protected void Install()
        {
            Logger.Info(string.Format("Установка ПО GarroNex в каталог {0} ...", EmbeddedInstallPath));
            ExtractEmbeddedResources(EmbeddedInstallPath);
            Logger.Info("Установка ПО GarroNex завершена");
        }

        /// <summary>
        /// Start() запускает приложение ФД
        /// </summary>
        /// <returns>true, если старт успешен</returns>
        public bool Start(bool installIfNeeded = true)
        {
            bool started = false;

            if (AppRemoved())
            {
                return started;
            }

            try
            {
                if (!AppExists())
                {
                    if (installIfNeeded)
                    {
                        Install();
                    }
                }
                // Checked again because Install may have just created the executable.
                if (AppExists())
                {
                    Logger.Info(string.Format("Запускаем приложение GarroNex: {0} ...", AppFullName + Params));
                    // The process is not awaited; started only means Process.Start did not throw.
                    Process.Start(AppFullName, Params);
                    started = true;
                    Logger.Info("Приложение GarroNex запущено");
                }
                else
                {
                    Logger.Info("Не удалось обнаружить установленное ПО GarroNex");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return started;
        }

        private bool AppRemoved()
        {
            bool result = false;

            try
            {
                // The embedded folder is checked first, and the executable folder only if no
                // marker was found there.
                result = FileRemove(EmbeddedInstallPath, FileRemovedName);
                if (!result)
                {
                    result = FileRemove(Path.GetDirectoryName(Application.ExecutablePath), FileRemovedName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

            return result;
        }

        private bool FileRemove(string path, string fileName)
        {
            bool result = false;
            string fullFileName = Path.Combine(path, fileName);

            if (File.Exists(fullFileName))
            {
                // The option is saved before the marker is deleted. If the delete throws, the
                // option stays "0", but the exception skips setting result, so this launch is not
                // skipped.
                SysOption.Save("RUN_GARRONEX_ON_START", "0");
                Logger.Info("Константа RUN_GARRONEX_ON_START установлена в 0");
                File.Delete(fullFileName);
                Logger.Info(string.Format("Файл .remove удален из каталога {0}", path));
                result = true;
            }

            return result;
        }
    }
}
