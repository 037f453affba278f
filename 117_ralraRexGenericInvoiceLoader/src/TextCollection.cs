using System.ComponentModel;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    /// <summary>
    /// Формат коллекции для текстового файла
    /// </summary>
    public class TextCollection : ICollectionField
    {
        /// <summary>
        /// Field separator as entered by the user, in the same "{code}" form as the block
        /// separator; the mapper decodes it each time it is used.
        /// </summary>
        private string fieldSeparator = string.Empty;
        /// <summary>
        /// When true, the mapper keeps one node per collection name and adds each block to it
        /// instead of creating a new collection node.
        /// </summary>
        private bool collapse;

        /// <summary>
        /// В качестве разделителя могут быть использованы ACSII коды символов в 10-ой с.с. заключенные в фигурные скобки. Например {9} - символ с кодом 9 (TAB)
        /// Пустое значение значит что разделителя для блока нет, 
        /// </summary>
        [Description("Разделитель полей в коллекции\r\nВ качестве разделителя могут быть использованы ACSII коды символов\r\nв 10-ой с.с. заключенные в фигурные скобки.\r\nНапример {9} - символ с кодом 9 (TAB)\r\nПустое значение значит что разделителя для блока нет, \r\n")]
        [DisplayName("Разделитель")]
        public string FieldSeparator
        {
            get { return fieldSeparator; }
            set
            {
                fieldSeparator = value;
            }
        }


        /// <summary>
        /// Если true, тогда одинаковые коллекции (без учета внутренних блоков) будут свернуты в одну, а блоков будет несколько.
        /// Т.н. нормализация.
        /// </summary>
        [DisplayName("Сворачивать")]
        [Description("Если true, тогда одинаковые коллекции (без учета внутренних блоков) \r\nбудут свернуты в одну, а блоков будет несколько.\r\nТ.н. нормализация.\r\n")]
        public bool Collapse
        {
            get { return collapse; }
            set
            {
                collapse = value;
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
            XmlNode csNode = Utils.AddNode(node, "COLLECTION_SPEC", "");
            Utils.AddNode(csNode, "FIELD_SEPARATOR", FieldSeparator);
            Utils.AddNode(csNode, "COLLAPSE", Collapse);
        }

        /// <summary>
        /// Unlike TextField.Deserialize, this one has no null check on node.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            XmlNode csNode = node.SelectSingleNode("COLLECTION_SPEC");
            FieldSeparator = Utils.GetString(csNode, "FIELD_SEPARATOR");
            Collapse = Utils.GetBool(csNode, "COLLAPSE");
        }

        #endregion
    }

}
