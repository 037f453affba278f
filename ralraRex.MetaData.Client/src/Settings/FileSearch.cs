using System;
using System.IO;

namespace ralraRex.MetaData.Client.Settings
{
    /// <summary>
    /// Поиск файла по имени в папке и всех вложенных; недоступные папки пропускаются.
    /// </summary>
    public static class FileSearch
    {
        /// <summary>
        /// Полный путь первого найденного файла fileName в directory или null; folderChanged
        /// (может быть null) получает каждую просматриваемую папку и может прервать поиск,
        /// вернув false.
        /// </summary>
        public static string Search(string directory, string fileName, Func<string, bool> folderChanged)
        {
            if (folderChanged != null && !folderChanged(directory))
                return null;
            try
            {
                string file = Path.Combine(directory, fileName);
                if (File.Exists(file))
                    return file;
                foreach (string child in Directory.GetDirectories(directory))
                {
                    string found = Search(child, fileName, folderChanged);
                    if (found != null)
                        return found;
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
            return null;
        }

        /// <summary>
        /// Поиск с окном ожидания, показывающим просматриваемую папку.
        /// </summary>
        public static string SearchWithProgress(string directory, string fileName)
        {
            string result = null;
            using (ProgressForm form = new ProgressForm())
            {
                form.Text = "Поиск " + fileName;
                form.NotifyComplete = false;
                form.DoWork += (s, e) =>
                {
                    result = Search(directory, fileName, folder =>
                    {
                        form.SetText(folder);
                        return true;
                    });
                };
                form.ShowDialog();
            }
            return result;
        }
    }
}
