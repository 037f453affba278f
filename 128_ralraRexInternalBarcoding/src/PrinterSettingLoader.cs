/*
 * Stores printer settings for label and price-tag printing in two ways: as an XML-serialized array
 * of PrinterSetting objects, and as one printer name per print entity type in a small text file
 * inside a given directory. Each entity type has its own fixed file name: labelPrinter.cfg,
 * pricePrinter.cfg or bothPrinter.cfg. GetPrinterForEntity reads back the file that
 * SetPrinterForEntity wrote for the same type. Every method swallows its exceptions: the writers
 * fail silently, Load returns null and GetPrinterForEntity returns an empty string.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Загрузчик настроек принтера
    /// </summary>
    public class PrinterSettingLoader
    {
        /// <summary>
        /// Сохранить настройки принтера в файл
        /// </summary>
        /// <param name="fileName">имя файла</param>
        /// <param name="printerSettings">настройки принтера</param>
        public static void Save(string fileName, PrinterSetting[] printerSettings)
        {
            // Any failure, such as an unwritable path or a serialization error, ends in the empty
            // catch, so the caller gets no sign that nothing was saved.
            try
            {
                // The serializer is built for the array type; Load uses the same type, so the root
                // element written here is the one it expects.
                XmlSerializer serializer = new XmlSerializer(typeof(PrinterSetting[]));
                // The writer is opened without an explicit encoding, so the file is written in
                // UTF-8, the encoding Load reads it back with.
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    serializer.Serialize(sw, printerSettings);
                }
            }
            catch { }
        }

        /// <summary>
        /// Загрузить настройки для печати ценников, этикеток из файла
        /// </summary>
        /// <param name="fileName">имя файла</param>
        /// <returns>настройки принтера</returns>
        public static PrinterSetting[] Load(string fileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PrinterSetting[]));
                // A missing file makes this constructor throw before the File.Exists check runs,
                // and the catch below turns that into the null return.
                using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
                {
                    if (!File.Exists(fileName)) return null;
                    // The as cast gives null if the result is not a PrinterSetting array;
                    // malformed XML throws instead, which also ends in null.
                    return serializer.Deserialize(sr) as PrinterSetting[];
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Сохранение принтера, установленного для определённой сущности
        /// </summary>
        /// <param name="printEntityType">сущность</param>
        /// <param name="directoryPath">директория</param>
        /// <param name="printerName">имя принтера</param>
        public static void SetPrinterForEntity(PrintEntityType printEntityType, string directoryPath, string printerName)
        {
            try
            {
                // An enum value that matches none of the three cases writes nothing.
                switch (printEntityType)
                {
                    case PrintEntityType.Label:
                        // Passing false overwrites the file instead of appending, so it holds only
                        // the latest printer name.
                        using (StreamWriter sw = new StreamWriter(Path.Combine(directoryPath, "labelPrinter.cfg"), false))
                        {
                            // WriteLine adds a line terminator; ReadLine in GetPrinterForEntity
                            // strips it off again.
                            sw.WriteLine(printerName);
                        }
                        break;
                    case PrintEntityType.Price:
                        using (StreamWriter sw = new StreamWriter(Path.Combine(directoryPath, "pricePrinter.cfg"), false))
                        {
                            sw.WriteLine(printerName);
                        }
                        break;
                    case PrintEntityType.Both:
                        using (StreamWriter sw = new StreamWriter(Path.Combine(directoryPath, "bothPrinter.cfg"), false))
                        {
                            sw.WriteLine(printerName);
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Получение принтера, установленного для определённой сущности
        /// </summary>
        /// <param name="printEntityType">сущность</param>
        /// <param name="directoryPath">директория</param>
        /// <returns>принтер</returns>
        public static string GetPrinterForEntity(PrintEntityType printEntityType, string directoryPath)
        {
            // This stays the result when the file is missing or unreadable, or when the type
            // matches no case.
            string printer = string.Empty;
            try
            {
                switch (printEntityType)
                {
                    case PrintEntityType.Label:
                        using (StreamReader sr = new StreamReader(Path.Combine(directoryPath, "labelPrinter.cfg")))
                        {
                            // Only the first line is read. For an empty file ReadLine returns
                            // null, so the method can return null rather than an empty string.
                            printer = sr.ReadLine();
                        }
                        break;
                    case PrintEntityType.Price:
                        using (StreamReader sr = new StreamReader(Path.Combine(directoryPath, "pricePrinter.cfg")))
                        {
                            printer = sr.ReadLine();
                        }
                        break;
                    case PrintEntityType.Both:
                        using (StreamReader sr = new StreamReader(Path.Combine(directoryPath, "bothPrinter.cfg")))
                        {
                            printer = sr.ReadLine();
                        }
                        break;
                }
            }
            catch { }
            return printer;
        }
    }
}
