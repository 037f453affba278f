/*
 * Collects the programs registered under the Windows App Paths registry key, machine-wide entries
 * first and then per-user ones.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace ralraRex.MetaData.Client.Settings
{
    public static class RegistryUtils
    {
        private const string AppPathsKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths";

        /// <summary>
        /// Добавляет в list пути программ, зарегистрированные для машины и для пользователя.
        /// </summary>
        public static void GetAppPath(List<AppPath> list)
        {
            // Entries present in both hives are added twice, once from each.
            GetAppPath(Registry.LocalMachine, list);
            GetAppPath(Registry.CurrentUser, list);
        }

        /// <summary>
        /// A missing key adds nothing. Each subkey name becomes the program name, and its default
        /// value becomes the path, or null when that value is not a string.
        /// </summary>
        private static void GetAppPath(RegistryKey root, List<AppPath> list)
        {
            using (RegistryKey key = root.OpenSubKey(AppPathsKey))
            {
                if (key == null)
                    return;
                foreach (string name in key.GetSubKeyNames())
                {
                    using (RegistryKey app = key.OpenSubKey(name))
                    {
                        if (app != null)
                            list.Add(new AppPath(name, app.GetValue(null) as string));
                    }
                }
            }
        }
    }
}
