using System.ComponentModel;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    /// <summary>
    /// Формат блока для текстового файла
    /// </summary>
    public class TextBlock : IBlockField
    {
        /// <summary>
        /// Raw separator text; "{13}{10}" style codes are decoded by the mapper, and for One-size
        /// blocks it is swapped out temporarily while processing.
        /// </summary>
        private string blockSeparator = string.Empty;
        /// <summary>
        /// -1 means unset; Process indexes the file rows with it directly, so it must be a valid
        /// 0-based row for One and Maximum blocks.
        /// </summary>
        private int dataRowIndex = -1;
        private TextBlockSize rowsCount;

        /// <summary>
        /// В качестве разделителя могут быть использованы ACSII коды символов в 10-ой с.с. заключенные в фигурные скобки. Например {13}{10} - 2 символf с кодами 13 и 10 (перевод строки)
        /// Пустое значение значит что разделителя для блока нет, 
        /// </summary>
        [Description("Разделитель блоков\r\nВ качестве разделителя могут быть использованы ACSII коды символов\r\nв 10-ой с.с. заключенные в фигурные скобки.\r\nНапример {13}{10} - 2 символf с кодами 13 и 10 (перевод строки)\r\nПустое значение значит что разделителя для блока нет, \r\n")]
        [DisplayName("Разделитель")]
        public string BlockSeparator
        {
            get
            {
                return blockSeparator;
            }
            set
            {
                blockSeparator = value;
            }
        }


        /// <summary>
        /// Номер строки где стартует блок. Номер строки всегда начинается с 0
        /// </summary>
        [DisplayName("Номер строки")]
        [Description("Номер строки с которой начинаются данные блока. \r\nНумерация ведется с 0")]
        public int DataRowIndex
        {
            get
            {
                return dataRowIndex;
            }
            set
            {
                dataRowIndex = value;
            }
        }

        /// <summary>
        /// Количество строк в которых располагается блок
        /// </summary>
        [DisplayName("Размер")]
        [Description("One - блок занимает одну строку и является единственным подобным блоком\r\nMaximum - блок занимает все строки начиная с \"Номер строки\". \r\nРазделителем блока нужно поставить \"\\r\\n\"\r\nInternal - блок входит в состав коллекции\r\n")]
        public TextBlockSize RowsCount
        {
            get
            {
                return rowsCount;
            }
            set
            {
                rowsCount = value;
            }
        }

        /// <summary>
        /// Выводит в виде строки
        /// </summary>
        /// <returns>Данные в виде строки</returns>
        public override string ToString()
        {
            return ToStringHelper.ToString(this);
        }

        #region Implementation of IOSBU

        public void Serialize(XmlNode node)
        {
            XmlNode fsNode = Utils.AddNode(node, "BLOCK_SPEC", "");
            Utils.AddNode(fsNode, "BLOCK_SEPARATOR", BlockSeparator);
            Utils.AddNode(fsNode, "DATA_ROW_INDEX", DataRowIndex);
            // Stored as the enum name so Deserialize can match it as a string.
            Utils.AddNode(fsNode, "ROWS_COUNT", RowsCount.ToString());
        }

        public void Deserialize(XmlNode node)
        {
            XmlNode fsNode = node.SelectSingleNode("BLOCK_SPEC");
            BlockSeparator = Utils.GetString(fsNode, "BLOCK_SEPARATOR");
            DataRowIndex = Utils.GetInt(fsNode, "DATA_ROW_INDEX");
            string temp = Utils.GetString(fsNode, "ROWS_COUNT");
            // Any unrecognised or missing value falls back to Internal, so a misspelt size quietly
            // turns a top-level block into a nested one.
            switch (temp)
            { 
                case "One":
                    RowsCount = TextBlockSize.One;
                    break;
                case "Maximum":
                    RowsCount = TextBlockSize.Maximum;
                    break;
                default:
                    RowsCount = TextBlockSize.Internal;
                    break;
            }
        }

        #endregion
    }

}
