/*
 * Keeps a settings string in a UTF-8 text file at the path given to the constructor. Read returns
 * null when the file is missing. Write creates any missing directories and then replaces the whole
 * file.
 */
using System.IO;
using System.Text;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Хранилище настроек - файл.
    /// </summary>
    public class FileXmlSettingsRepositoryProvider
    {
        private readonly string fileName;

        public FileXmlSettingsRepositoryProvider(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>Сохранённые настройки; null, если их нет.</summary>
        public string Read()
        {
            return File.Exists(fileName) ? File.ReadAllText(fileName, Encoding.UTF8) : null;
        }

        public void Write(string xml)
        {
            string dir = Path.GetDirectoryName(fileName);
            // A bare file name has no directory part, so nothing is created for it.
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(fileName, xml, Encoding.UTF8);
        }
    }
}
