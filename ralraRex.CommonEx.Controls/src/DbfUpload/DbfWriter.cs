/*
 * Serializes a DataTable into the dBASE III binary layout. First it derives one field per column
 * (type, width, decimals) by scanning every row. Then it writes a 32-byte header, a 32-byte
 * descriptor per field, a terminator byte, fixed-width space-padded records and an end-of-file
 * byte. Sizing and writing both format values through Text, so each value's width at sizing time
 * matches what is written. Header and field names are ASCII, and record text is cp866.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace ralraRex.CommonEx.DbfUpload
{
    /// <summary>
    /// Запись таблицы в файл dBASE III (DBF) в кодировке cp866: строки - поля C, числа - N,
    /// даты - D, логические - L. Имена полей - имена колонок (до 10 символов, заглавными).
    /// </summary>
    public static class DbfWriter
    {
        /// <summary>
        /// Character fields are capped at this width. FormatValue then cuts longer text to fit.
        /// </summary>
        private const int MaxCharLength = 254;
        /// <summary>
        /// Written as the language driver byte at header offset 29.
        /// </summary>
        private const byte CodePage866 = 0x65;

        /// <summary>
        /// Length is the fixed byte width of the field's slot in every record. Decimals is the
        /// number of fractional digits written for N fields.
        /// </summary>
        private class Field
        {
            public string Name;
            public char Type;
            public int Length;
            public int Decimals;
            public DataColumn Column;
        }

        /// <summary>Кодировка текста записей (DOS, cp866).</summary>
        public static Encoding Cp866
        {
            // A new Encoding lookup is made on every access. FormatValue calls this once per
            // value.
            get { return Encoding.GetEncoding(866); }
        }

        public static void Write(DataTable table, Stream stream)
        {
            List<Field> fields = GetFields(table);
            // Starts at 1 for the deletion-flag byte that precedes every record.
            int recordLength = 1;
            foreach (Field field in fields)
                recordLength += field.Length;
            // For example, 3 fields give 32 + 96 + 1 = 129 bytes, counting the 0x0D terminator.
            int headerLength = 32 + 32 * fields.Count + 1;

            // The writer is flushed but not disposed, so the caller's stream stays open.
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
            DateTime today = DateTime.Today;
            // 0x03 marks a dBASE III file. The next three bytes hold the last-update date as year
            // minus 1900, month and day.
            writer.Write((byte)0x03);
            writer.Write((byte)(today.Year - 1900));
            writer.Write((byte)today.Month);
            writer.Write((byte)today.Day);
            // Four-byte little-endian record count at offset 4, followed by the two-byte header
            // and record lengths at offsets 8 and 10.
            writer.Write(table.Rows.Count);
            writer.Write((short)headerLength);
            writer.Write((short)recordLength);
            // Bytes 12–28 stay zero. The code page byte and two zero bytes then complete the
            // 32-byte header.
            writer.Write(new byte[17]);
            writer.Write(CodePage866);
            writer.Write(new byte[2]);

            foreach (Field field in fields)
            {
                // FieldName returns at most 10 ASCII characters, so the 11th byte always stays
                // zero as the terminator.
                byte[] name = new byte[11];
                Encoding.ASCII.GetBytes(field.Name, 0, field.Name.Length, name, 0);
                writer.Write(name);
                writer.Write((byte)field.Type);
                // Four zero address bytes, then the length and decimals bytes, then 14 reserved
                // bytes fill the 32-byte descriptor.
                writer.Write(new byte[4]);
                writer.Write((byte)field.Length);
                writer.Write((byte)field.Decimals);
                writer.Write(new byte[14]);
            }
            // Ends the descriptor array. It is the final byte counted in headerLength.
            writer.Write((byte)0x0D);

            foreach (DataRow row in table.Rows)
            {
                // A space flags the record as not deleted.
                writer.Write((byte)' ');
                foreach (Field field in fields)
                    writer.Write(FormatValue(field, row[field.Column]));
            }
            // 0x1A marks the end of the file. The stream is left positioned after it.
            writer.Write((byte)0x1A);
            writer.Flush();
        }

        /// <summary>
        /// Maps each column's CLR type to a DBF type. Widths come from the longest formatted value
        /// over all rows. The shared names set makes field names unique without regard to case.
        /// </summary>
        private static List<Field> GetFields(DataTable table)
        {
            List<Field> fields = new List<Field>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in table.Columns)
            {
                Field field = new Field { Column = column, Name = FieldName(column.ColumnName, names) };
                Type type = column.DataType;
                if (type == typeof(bool))
                {
                    field.Type = 'L';
                    field.Length = 1;
                }
                else if (type == typeof(DateTime))
                {
                    field.Type = 'D';
                    field.Length = 8;
                }
                else if (type == typeof(byte) || type == typeof(short) || type == typeof(int) || type == typeof(long)
                    || type == typeof(sbyte) || type == typeof(ushort) || type == typeof(uint) || type == typeof(ulong))
                {
                    field.Type = 'N';
                    // For example, values 7 and -120 give width 4, since the minus sign counts. An
                    // all-null column gets width 1.
                    field.Length = Math.Max(1, MaxTextLength(table, column, 0));
                }
                else if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                {
                    field.Type = 'N';
                    // For example, 1.5 and 12.25 give 2 decimals and the texts "1.50" and "12.25",
                    // so width 5. The minimum of decimals + 2 leaves room for "0." when no value
                    // is present.
                    field.Decimals = MaxScale(table, column);
                    field.Length = Math.Max(field.Decimals + 2, MaxTextLength(table, column, field.Decimals));
                }
                else
                {
                    field.Type = 'C';
                    // Width is kept between 1 and 254 characters.
                    field.Length = Math.Min(MaxCharLength, Math.Max(1, MaxTextLength(table, column, 0)));
                }
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// Upper-cases the name and turns every non-ASCII or non-alphanumeric character except '_'
        /// into '_'. An empty result becomes "F". The name is cut to 10 characters, and then a
        /// counter replaces its tail until the name is unused. Example: two columns
        /// "Quantity_Total" become "QUANTITY_T" and "QUANTITY_1".
        /// </summary>
        private static string FieldName(string columnName, HashSet<string> used)
        {
            string name = (columnName ?? string.Empty).ToUpperInvariant();
            StringBuilder ascii = new StringBuilder();
            foreach (char c in name)
                ascii.Append(c < 128 && (char.IsLetterOrDigit(c) || c == '_') ? c : '_');
            name = ascii.Length == 0 ? "F" : ascii.ToString();
            if (name.Length > 10)
                name = name.Substring(0, 10);
            string unique = name;
            // The counter grows until a free name is found. Its digits shorten the stem so the
            // result stays within 10 characters.
            for (int i = 1; used.Contains(unique); i++)
            {
                string suffix = i.ToString(CultureInfo.InvariantCulture);
                unique = name.Substring(0, Math.Min(name.Length, 10 - suffix.Length)) + suffix;
            }
            used.Add(unique);
            return unique;
        }

        /// <summary>
        /// Counts the significant fractional digits of each non-null value, up to 15. For example,
        /// 2.500m gives "2.500", trimmed to "2.5", so 1. And 10.00m trims to "10.", so 0.
        /// </summary>
        private static int MaxScale(DataTable table, DataColumn column)
        {
            int scale = 0;
            foreach (DataRow row in table.Rows)
            {
                object value = row[column];
                if (value == DBNull.Value)
                    continue;
                string text = Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                int point = text.IndexOf('.');
                if (point >= 0)
                    scale = Math.Max(scale, text.TrimEnd('0').Length - point - 1);
            }
            return Math.Min(scale, 15);
        }

        /// <summary>
        /// The probe carries only the column and decimals that Text needs. The result is 0 when
        /// every row is null.
        /// </summary>
        private static int MaxTextLength(DataTable table, DataColumn column, int decimals)
        {
            int length = 0;
            Field probe = new Field { Column = column, Decimals = decimals, Length = int.MaxValue };
            foreach (DataRow row in table.Rows)
            {
                object value = row[column];
                if (value != DBNull.Value)
                    length = Math.Max(length, Text(probe, value).Length);
            }
            return length;
        }

        /// <summary>
        /// Floating columns are rounded to field.Decimals with the "F" format. Other values use
        /// invariant formatting, so output never depends on the current culture.
        /// </summary>
        private static string Text(Field field, object value)
        {
            Type type = field.Column.DataType;
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("F" + field.Decimals, CultureInfo.InvariantCulture);
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds the fixed-width bytes for one value. L fields get T, F or ? for null. D fields
        /// get yyyyMMdd or blanks. N fields are right-aligned. Everything else is left-aligned. For
        /// example, an N field of width 5 with 2 decimals turns 1.5 into " 1.50".
        /// </summary>
        private static byte[] FormatValue(Field field, object value)
        {
            string text;
            bool empty = value == null || value == DBNull.Value;
            switch (field.Type)
            {
                case 'L':
                    text = empty ? "?" : (Convert.ToBoolean(value) ? "T" : "F");
                    break;
                case 'D':
                    text = empty ? string.Empty : Convert.ToDateTime(value).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    break;
                case 'N':
                    text = empty ? string.Empty : Text(field, value);
                    // A null N value pads to all spaces. Text longer than the width keeps its
                    // leading characters.
                    text = text.Length > field.Length ? text.Substring(0, field.Length) : text.PadLeft(field.Length);
                    break;
                default:
                    text = empty ? string.Empty : Text(field, value);
                    break;
            }
            // Pre-filling with spaces pads short values and nulls.
            byte[] bytes = new byte[field.Length];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)' ';
            byte[] encoded = Cp866.GetBytes(text);
            // Encoded bytes beyond the field width are dropped, so every record keeps exactly
            // recordLength bytes.
            Array.Copy(encoded, bytes, Math.Min(encoded.Length, bytes.Length));
            return bytes;
        }
    }
}
