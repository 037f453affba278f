/*
 * Loads a delimited text file into a DataTable. It reads every line, takes the column count from
 * the first line, and adds columns named Field0, Field1 and so on. Each non-empty line, including
 * the first, becomes a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ralraRex.Client.Core.TCD
{
    public class TextFileLoader : FileLoader
    {
        public TextFileLoader(string fileName, string delimiter) : base(fileName)
        {
            Delimiter = delimiter;
        }

        /// <summary>
        /// The ";" default is replaced by the constructor's argument.
        /// </summary>
        private string fDelimiter = ";";
        public string Delimiter
        {
            get => fDelimiter;
            set => fDelimiter = value;
        }

        public override DataTable GetData()
        {
            var original = new DataTable();
            using (var streamReader = new StreamReader(FileName))
            {
                var listRows = new List<string>();
                while (streamReader.Peek() >= 0)
                    listRows.Add(streamReader.ReadLine());
                // An empty file is rejected before any columns are built.
                if (0 == listRows.Count)
                    throw new Exception("Не удалось считать данные из файла");
                var first = listRows[0];
                var firstRow = first.Split(new[] { Delimiter }, StringSplitOptions.None);
                if (null == firstRow || 0 == firstRow.Length)
                    throw new Exception("Не удалось определить количество полей в файле данных");
                // The first line sets the width. For "a;b;c" with ";" the count is 3, so columns
                // Field0 to Field2 are added.
                var countColumn = firstRow.Length;
                if (0 != countColumn)
                    for (var i = 0; i < countColumn; i++)
                        original.Columns.Add($"Field{i}");
                try
                {
                    foreach (var row in listRows)
                    {
                        // Blank lines are skipped rather than added as empty rows.
                        if (string.IsNullOrEmpty(row)) continue;
                        var temp = row.Split(new[] { Delimiter }, StringSplitOptions.None);
                        var dataRow = original.NewRow();
                        // Only the first countColumn parts are copied. With 3 columns, "x;y;z;w"
                        // keeps x, y and z, while "x;y" runs past the end of temp. That error is
                        // wrapped in the exception below.
                        for (var i = 0; i < countColumn; i++)
                            dataRow[i] = temp[i];
                        original.Rows.Add(dataRow);
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("Ошибка при инициализации выходной таблице по данным файла", e);
                }
            }
            return original;
        }
    }
}
