using System.ComponentModel;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    /// <summary>
    /// Формат поля для текстового файла
    /// </summary>
    public class TextField : IField
    {
        /// <summary>
        /// -1 means "not set"; the mapper then writes an empty value for the field.
        /// </summary>
        private int fileFieldIndex = -1;
        /// <summary>
        /// Номер поля внутри коллекции. Значение неабсолютное. Исключение номер поля для блока который следует сразу за блоком с размером "One"\r\n
        /// В этом случае номер поля = количество полей в блоке + 1
        /// Номера полей для коллеций не задаются.
        /// </summary>
        [DisplayName("Номер поля")]
        [Description("Номер поля внутри коллекции. \r\nЗначение неабсолютное. \r\nИсключение номер поля для блока который следует сразу за блоком с размером \"One\"\r\nВ этом случае номер поля = количество полей в блоке + 1\r\nНомера полей для коллеций не задаются.\r\nЗначение -1 означает что номер не задан\r\nНумерация ведется с 0\r\n")]
        public int FileFieldIndex
        {
            get { return fileFieldIndex; }
            set
            {
                fileFieldIndex = value;
            }
        }

        /// <summary>
        /// 0 reads from the current collection; a negative value moves that many levels up.
        /// Positive values are ignored by the mapper.
        /// </summary>
        private int level;
        /// <summary>
        /// Уровень иерархии. 0 - для тгекущего порядка.
        /// </summary>
        [Description("Номер коллеции. \r\nЕсли 0,то текущая. \r\nПри отрицательном значении от текущего уровня отнимается значение\r\nи данные берутся по номеру поля из полученной коллеций\r\nВвод положительных значений не обрабатывается\r\n")]
        [DisplayName("Уровень")]
        public int Level
        {
            get { return level; }
            set
            {
                level = value;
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
            XmlNode fsNode = Utils.AddNode(node, "FIELD_SPEC", "");
            Utils.AddNode(fsNode, "FILE_FIELD_INDEX", FileFieldIndex);
            Utils.AddNode(fsNode, "LEVEL", Level);
        }

        /// <summary>
        /// A null node leaves both values as they are; the FIELD_SPEC lookup itself is not
        /// null-checked.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            if (node != null)
            {
                XmlNode fsNode = node.SelectSingleNode("FIELD_SPEC");
                FileFieldIndex = Utils.GetInt(fsNode, "FILE_FIELD_INDEX");
                Level = Utils.GetInt(fsNode, "LEVEL");
            }
        }

        #endregion

    }

}
