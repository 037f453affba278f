using System.IO;

namespace ralraRex.EDM.Common.Infrastructure
{
    /// <summary>
    ///     Файлы документов обменных форматов ФНС
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        ///     Префикс формата в имени файла: первые две части имени до второго '_'
        ///     ("ON_SCHFDOPPR_2BM-..._20210101_....xml" -> "ON_SCHFDOPPR"); имя без '_' - целиком, без расширения
        /// </summary>
        public static string GetPrefix(this string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            var fileName = Path.GetFileNameWithoutExtension(filePath.Replace('\\', Path.DirectorySeparatorChar));
            var parts = fileName.Split('_');

            return parts.Length < 2 ? fileName : parts[0] + "_" + parts[1];
        }

        /// <summary>
        ///     Содержимое файла
        /// </summary>
        public static byte[] ReadFileContent(this string filePath)
        {
            return File.ReadAllBytes(filePath);
        }
    }
}
