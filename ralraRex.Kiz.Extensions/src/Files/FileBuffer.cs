using System;
using System.IO;

namespace ralraRex.Kiz.Extensions.Files
{
    /// <summary>
    /// Локальный буфер файлов маркировки пользователя: папка "ralraRex\Kiz" в локальных данных
    /// приложений (например сохраненные ответы ГИС "Маркировка").
    /// </summary>
    public static class FileBuffer
    {
        /// <summary>Корневая папка буфера.</summary>
        public static string RootFolder
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ralraRex", "Kiz");
            }
        }

        /// <summary>
        /// Полный путь файла буфера по относительному имени ("\KizPublicInfo\" - папка,
        /// "\KizPublicInfo\a.json" - файл). Разделители "\" и "/" равнозначны; имя не может
        /// выходить за пределы буфера.
        /// </summary>
        public static string ResolveFileName(string relativeName)
        {
            if (relativeName == null)
                throw new ArgumentNullException(nameof(relativeName));

            var root = Path.GetFullPath(RootFolder);
            var parts = relativeName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            var path = root;
            foreach (var part in parts)
                path = Path.Combine(path, part);

            path = Path.GetFullPath(path);
            var rootWithSeparator = root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!path.Equals(root, StringComparison.OrdinalIgnoreCase) &&
                !path.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("Имя файла \"{0}\" выходит за пределы буфера", relativeName), nameof(relativeName));
            }

            // Имя, оканчивающееся разделителем, - папка: путь тоже оканчивается разделителем.
            var isFolder = relativeName.EndsWith("\\", StringComparison.Ordinal) || relativeName.EndsWith("/", StringComparison.Ordinal);
            return isFolder ? path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar : path;
        }
    }
}
