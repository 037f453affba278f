/*
 * A Work that, when executed, serializes one object with GTINUtils.Write and Kz.Json and writes it
 * to a file. Op creates the work and Catch chains error handlers onto it.
 */
using System.IO;
using System.Text;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Запись объекта в файл (JSON, UTF-8).
    /// </summary>
    public class BinWork : Work
    {
        readonly string _fileName;
        readonly object _value;

        BinWork(string fileName, object value)
        {
            _fileName = fileName;
            _value = value;
        }

        public static BinWork Op(string fileName, object value)
        {
            return new BinWork(fileName, value);
        }

        /// <summary>
        /// Hides the base Catch so the chain keeps the BinWork type.
        /// </summary>
        public new BinWork Catch(System.Action<System.Exception> handler)
        {
            AddHandler(handler);
            return this;
        }

        protected override void OnExecute()
        {
            // GetFullPath resolves a relative name against the current directory. CreateDirectory
            // then makes every missing level and does nothing if the folder exists.
            var folder = Path.GetDirectoryName(Path.GetFullPath(_fileName));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            // Overwrites any existing file, and UTF8Encoding(false) writes no byte order mark.
            File.WriteAllText(_fileName, GTINUtils.Write(Kz.Json, _value), new UTF8Encoding(false));
        }
    }
}
