using System;
using System.Diagnostics;
using System.IO;

namespace ExtRefSystemExport.Client.Exporters
{
    /// <summary>
    /// Упаковка файлов выгрузки в RAR-архив программой rar (должна быть в PATH).
    /// </summary>
    public static class RarUtils
    {
        /// <summary>
        /// Упаковывает файлы в новый архив; в архиве хранятся только имена файлов.
        /// </summary>
        public static void Arhive(string[] files, string archive)
        {
            string args = string.Format("a -y -ep \"{0}\"", archive);
            foreach (string file in files)
                args += string.Format(" \"{0}\"", file);
            ProcessStartInfo start = new ProcessStartInfo("rar", args);
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception(string.Format("Не удалось упаковать файлы в архив {0} (код {1}): {2}", Path.GetFileName(archive), process.ExitCode, output.Trim()));
            }
        }
    }
}
