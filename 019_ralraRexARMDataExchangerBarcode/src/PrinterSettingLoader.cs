/*
 * Persists printer configuration in two ways: Save and Load write and read a whole PrinterSetting
 * array as one XML file, while SetPrinterForEntity and GetPrinterForEntity keep one printer name
 * per PrintEntityType in a small .cfg file inside a given directory. Each setter and getter use
 * the same file names, so a stored value is read back by its match. Every method swallows all
 * exceptions.
 */
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace ralraRex.ARMDataExchanger.Barcode
{
    public class PrinterSettingLoader
    {
        #region Save
        /// <summary>
        /// Сохранение конфигурации
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        /// <param name="printerSettings">Настройки принтеров</param>
        public static void Save(string fileName, PrinterSetting[] printerSettings)
        {
            try
            {
                // StreamWriter overwrites any existing file, and any failure such as a bad path,
                // denied access or a serialization error is swallowed, so the caller gets no sign
                // of it.
                XmlSerializer xmlser = new XmlSerializer(typeof(PrinterSetting[]));
                using (StreamWriter strmw = new StreamWriter(fileName))
                {
                    xmlser.Serialize(strmw, printerSettings);
                }
            }
            catch { }
        }
        #endregion

        #region Load
        /// <summary>
        /// Загрузка конфигурации из файла
        /// </summary>
        /// <param name="fileName">Путь к файлу</param>
        public static PrinterSetting[] Load(string fileName)
        {
            try
            {
                XmlSerializer xmlser = new XmlSerializer(typeof(PrinterSetting[]));
                // If the file is missing, this constructor already throws FileNotFoundException,
                // which the empty catch turns into a null return; the File.Exists check below only
                // runs once the file is open.
                using (StreamReader strmr = new StreamReader(fileName, Encoding.UTF8))
                {
                    if (!File.Exists(fileName))
                        return null;
                    // Malformed XML makes Deserialize throw, also ending in null; the as cast
                    // yields null instead of throwing if the result is not a PrinterSetting array.
                    PrinterSetting[] printerSettings =
                        xmlser.Deserialize(strmr) as PrinterSetting[];
                    return printerSettings;
                }
            }
            catch { }
            return null;
        }
        #endregion

        #region SetPrinterForEntity
        /// <summary>
        /// Сохраняет в указанной ссылке принтер для печати этикеток или цен
        /// </summary>
        /// <param name="printEntityType">Тип этикеток, для котрого производится печать</param>
        /// <param name="directoryPath">Каталог, где хранится информация о выбранных принтерах</param>
        /// <param name="printerName">Наименование принтера</param>
        public static void SetPrinterForEntity(PrintEntityType printEntityType, string directoryPath,
                                               string printerName)
        {
            try
            {
                // Label maps to labelPrinter.cfg, Price to pricePrinter.cfg and Both to
                // bothPrinter.cfg in directoryPath; append is false, so the previous name is
                // replaced, and other enum values write nothing.
                switch (printEntityType)
                {
                    case PrintEntityType.Label:
                        using (StreamWriter streamWriter
                              = new StreamWriter(Path.Combine(directoryPath, @"labelPrinter.cfg"), false))
                        {
                            streamWriter.WriteLine(printerName);
                        }
                        break;
                    case PrintEntityType.Price:
                        using (StreamWriter streamWriter
                              = new StreamWriter(Path.Combine(directoryPath, @"pricePrinter.cfg"), false))
                        {
                            streamWriter.WriteLine(printerName);
                        }
                        break;
                    case PrintEntityType.Both:
                        using (StreamWriter streamWriter
                              = new StreamWriter(Path.Combine(directoryPath, @"bothPrinter.cfg"), false))
                        {
                            streamWriter.WriteLine(printerName);
                            // This break sits inside the using block; leaving the block still
                            // disposes the writer, so the name is flushed to disk.
                            break;
                        }
                }
            }
            catch { }
        }
        #endregion
        #region GetPrinterForEntity
        /// <summary>
        /// Возвращает вывыбранный принтер для печати этикеток или цен
        /// </summary>
        public static string GetPrinterForEntity(PrintEntityType printEntityType, string directoryPath)
        {
            string printerName = string.Empty;
            try
            {
                // Reads only the first line of the file that SetPrinterForEntity wrote for the
                // same type; a missing file or directory throws inside the try and the initial
                // empty string is returned.
                switch (printEntityType)
                {
                    case PrintEntityType.Label:
                        using (StreamReader streamReader
                              = new StreamReader(Path.Combine(directoryPath, @"labelPrinter.cfg")))
                        {
                            // ReadLine returns null for an empty file, so callers can get null as
                            // well as an empty string.
                            printerName = streamReader.ReadLine();
                        }
                        break;
                    case PrintEntityType.Price:
                        using (StreamReader streamReader
                              = new StreamReader(Path.Combine(directoryPath, @"pricePrinter.cfg")))
                        {
                            printerName = streamReader.ReadLine();
                        }
                        break;
                    case PrintEntityType.Both:
                        using (StreamReader streamReader
                              = new StreamReader(Path.Combine(directoryPath, @"bothPrinter.cfg")))
                        {
                            printerName = streamReader.ReadLine();
                        }
                        break;
                }
            }
            catch { }
            return printerName;
        }
        #endregion
    }
}
