using System;
using System.IO;
using System.Data;
using System.Text;
using System.Globalization;

namespace BrameRio
{
    /// <summary>
    /// Чтение dbf файла
    /// </summary>
    public class DBFReader
    {
        //размер блока описания файла
        private const int MAIN_HEADER_LEN = 32;
        //размер блока полей записи
        private const int FIELD_RECORD_LEN = 32;
        //размер метки удаления записи
        private const int DELETE_MARK_SIZE = 1;

        /// <summary>
        /// Количество записей
        /// </summary>
        private int RecordsCount;

        /// <summary>
        /// Длина записи
        /// </summary>
        private int RecordLen;

        /// <summary>
        /// Длина заголовка
        /// </summary>
        private int HeaderLen;

        /// <summary>
        /// Кол-во полей записи
        /// </summary>
        private int fieldsQuantity;

        /// <summary>
        /// Дата последнего обновления
        /// </summary>
        public DateTime ModificationDate { get { return modificationDate; } }
        private DateTime modificationDate;

        private System.Text.Encoding encoding;

        /// <summary>
        /// Набор данных DBF файла
        /// </summary>
        public DataSet DataSource
        {
            get { return DS; }
        }
        ///<summary> Набор данных DBF файла 
        ///</summary>
        private DataSet DS;

        /// <summary>Конструктор класса, читает файл, заполняет наборы данных
        ///</summary>
        ///<param name="FileName">Полный путь к файлу</param>
        public DBFReader(string FileName, System.Text.Encoding aEncoding)
        {
            // Checked before anything is allocated so a bad path fails with the file name in the
            // message.
            if (!File.Exists(FileName)) throw new Exception(string.Format("Не найден файл: [{0}]", FileName));

            encoding = aEncoding;
            DS = new DataSet();
            DataTable Table = new DataTable(Path.GetFileNameWithoutExtension(FileName));
            DS.Tables.Add(Table);

            using (FileStream stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                //чтение заголовка файла
                byte[] buffer = new byte[MAIN_HEADER_LEN];
                // Header layout: bytes 4-7 hold the record count little-endian, 8-9 the header
                // length, 10-11 the record length, 1-3 year, month and day.
                reader.Read(buffer, 0, MAIN_HEADER_LEN);
                //количество записей
                RecordsCount = ((((buffer[7] * 256) + buffer[6]) * 256) + buffer[5]) * 256 + buffer[4];
                //длина заголовка
                HeaderLen = buffer[9] * 256 + buffer[8];
                //длина каждой записи
                RecordLen = buffer[11] * 256 + buffer[10];
                //дата обнавления
                int year = buffer[1] % 100 + 2000;
                int month = buffer[2];
                int day = buffer[3];
                // An invalid month or day byte throws here and aborts the whole load.
                modificationDate = new DateTime(year, month, day);

                //количесво полей в записи
                fieldsQuantity = (HeaderLen - MAIN_HEADER_LEN) / FIELD_RECORD_LEN;

                //чтение схемы данных
                ReadDBFScheme(Table, stream, reader);
                //заполнение набора данных
                FillDataTable(Table, stream, reader);
            }
        }

        /// <summary>
        /// Описание поля записи
        /// </summary>
        private class DBFField
        {
            /// <summary>
            /// Тип данных
            /// </summary>
            public char Type;

            /// <summary>
            /// Длина
            /// </summary>
            public int Len;

            /// <summary>
            /// Точность
            /// </summary>
            public byte Precision;
        }

        /// <summary>
        /// Описание полей файла
        /// </summary>
        DBFField[] Fields;

        /// <summary>
        /// Получение структуры файла. Создание колонок таблицы
        /// </summary>
        private void ReadDBFScheme(DataTable Table, FileStream stream, BinaryReader reader)
        {
            byte[] buffer = new byte[FIELD_RECORD_LEN];
            Fields = new DBFField[fieldsQuantity];
            for (int i = 0; i < fieldsQuantity; i++)
            {
                //Установка указателя в начало описания поля
                stream.Seek(MAIN_HEADER_LEN + (i * FIELD_RECORD_LEN), SeekOrigin.Begin);
                reader.Read(buffer, 0, FIELD_RECORD_LEN);
                StringBuilder FieldName = new StringBuilder("");
                // Field names occupy at most 10 bytes and are padded with zero bytes, which are
                // skipped.
                for (int j = 0; j < 10; j++)
                {
                    char c = (char)buffer[j];
                    if (c != '\0')
                        FieldName.Append(c);
                }
                char type = (char)buffer[11];
                byte len = buffer[16];
                byte prec = buffer[17];

                Type fieldType;
                switch (type)
                {
                    case 'N':
                        // Numeric fields with decimals are declared decimal, matching the
                        // values FillDataTable stores into them.
                        if (prec == 0)
                            fieldType = typeof(long);
                        else
                            fieldType = typeof(decimal);
                        break;
                    case 'C': fieldType = typeof(string); break;
                    case 'D': fieldType = typeof(DateTime); break;
                    case 'L': fieldType = typeof(bool); break;
                    default:
                        throw new Exception(string.Format("Не указан соответствующий тип для при загрузке DBF [{0}]", type));
                }
                DataColumn Column = new DataColumn(FieldName.ToString(), fieldType);
                // Only character columns get a length limit; the DBF length is the byte width of
                // the field.
                if (type == 'C') Column.MaxLength = len;
                DBFField field = new DBFField();
                field.Type = type;
                field.Len = len;
                field.Precision = prec;
                Fields[i] = field;
                Table.Columns.Add(Column);
            }
        }

        /// <summary>
        /// Заполнение набора данных из файла
        /// </summary>
        /// <param name="Table">Таблица, которую следует заполнить данными</param>
        /// <param name="reader">Поток данных файла</param>
        private void FillDataTable(DataTable Table, FileStream stream, BinaryReader reader)
        {
            byte[] buffer = new byte[RecordLen];
            // Records start right after the header, at the offset stated in the header rather than
            // a computed one.
            stream.Seek(HeaderLen, SeekOrigin.Begin);
            for (int j = 0; j < RecordsCount; j++)
            {
                DataRow Row = Table.NewRow();
                reader.Read(buffer, 0, RecordLen);
                // The first byte of every record is the deletion flag and is skipped; rows marked
                // deleted are still loaded.
                int pos = DELETE_MARK_SIZE;
                for (int i = 0; i < fieldsQuantity; i++)
                {
                    // Each field is decoded from its fixed-width slice with the supplied encoding;
                    // the offset advances by the field length.
                    string val = encoding.GetString(buffer, pos, Fields[i].Len);
                    switch (Fields[i].Type)
                    {
                        case 'C':
                            // An empty separator array makes TrimEnd strip trailing whitespace,
                            // the padding of fixed-width text.
                            Row[i] = val.TrimEnd(new char[] { });
                            break;

                        case 'D':
                            int year, month, day;
                            // Two date layouts are accepted: YYYYMMDD, or DD.MM.YY when the third
                            // character is a dot; for example, "01.12.21" gives 2021-12-01.
                            if (val[2] != '.')
                            {
                                int.TryParse(val.Substring(0, 4), out year);
                                int.TryParse(val.Substring(4, 2), out month);
                                int.TryParse(val.Substring(6, 2), out day);
                            }
                            else
                            {
                                int.TryParse(val.Substring(6, 2), out year);
                                int.TryParse(val.Substring(3, 2), out month);
                                int.TryParse(val.Substring(0, 2), out day);
                                year += 2000;
                            }
                            // A blank or unparsable part leaves 0, which yields DateTime.MinValue
                            // instead of an exception.
                            Row[i] = year != 0 && month != 0 && day != 0 ? new DateTime(year, month, day) : DateTime.MinValue;
                            break;

                        case 'N':
                            if (Fields[i].Precision != 0)
                            {
                                // A comma is replaced by a dot and the text is parsed with the
                                // invariant culture, whatever the machine culture; unparsable
                                // text becomes 0.
                                val = val.Replace(',', '.');
                                decimal v;
                                decimal.TryParse(val, NumberStyles.Number, CultureInfo.InvariantCulture, out v);
                                Row[i] = v;
                            }
                            else
                            {
                                long l;
                                // Blank or invalid integers become 0 because the TryParse result
                                // is ignored.
                                long.TryParse(val, out l);
                                Row[i] = l;
                            }
                            break;

                        case 'L':
                            // Only an uppercase "T" counts as true; any other value is false.
                            Row[i] = val == "T";
                            break;

                        default:
                            throw new Exception(string.Format("Не реализована загрузка данных в поле с типом: [{0}]", Fields[i].Type));
                    }
                    pos += Fields[i].Len;
                }
                Table.Rows.Add(Row);
            }
        }
    }
}
