/*
 * Writes each item of a list as one text line in Windows code page 1251, with every public
 * property value of T followed by the delimiter. Properties are read by reflection in the order
 * GetProperties returns them. DateTime values equal to MinValue are written as empty fields. An
 * existing file is overwritten on each export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Класс экспорта в заранее определенный текстовый формат
    /// </summary>
    public class TextExporter<T> : Exporter<T>
    {
        /// <summary>
        /// Default separator, replaced by whatever value the constructor receives.
        /// </summary>
        private string fDelimiter = ";";

        public TextExporter(string fileName, string delimiter)
            : base(fileName)
        {
            Delimiter = delimiter;
        }

        /// <summary>
        /// Разделитель полей
        /// </summary>
        public string Delimiter
        {
            get { return fDelimiter; }
            set { fDelimiter = value; }
        }

        /// <summary>
        /// Выполняет экспорт в текстовый файл
        /// </summary>
        public override void Export(List<T> dataRows)
        {
            // Passing false for append means an existing file is truncated, not extended.
            using (StreamWriter textWriter = new StreamWriter(FileName, false, Encoding.GetEncoding(1251)))
            {
                foreach (T row in dataRows)
                {
                    foreach (PropertyInfo member in typeof(T).GetProperties())
                    {
                        // если дата равна "пустой" датой, значит заменяем ее на пустую строку
                        if (member.PropertyType == typeof(System.DateTime))
                        {
                            System.DateTime d = (System.DateTime)(member.GetValue(row, null));
                            if (d == System.DateTime.MinValue)
                            {
                                textWriter.Write(Delimiter);
                            }
                            else
                            {
                                // The short date format follows the current culture, so the same
                                // date can be written differently on different machines.
                                textWriter.Write(d.ToShortDateString() + Delimiter);
                            }
                        }
                        else
                        {
                            // Every field, including the last, ends with the delimiter, so values
                            // A and 2 with ";" become "A;2;". A null value formats as an empty
                            // string.
                            textWriter.Write(string.Format("{0}", member.GetValue(row, null)) + Delimiter);
                        }
                    }
                    // Environment.NewLine gives CR LF on Windows.
                    textWriter.Write(Environment.NewLine);
                }
                textWriter.Flush();
                textWriter.Close();
            }
        }
    }
}
