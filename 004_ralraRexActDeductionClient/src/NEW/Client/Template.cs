using System;
using ralraRex.MetaData.Core;
 
namespace ralraRex.ActDeduction.Client.NEW.Client
{ 
    /// <summary>
    /// Шаблонный класс параметров документа.
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Документ, с которым идёт работа
        /// </summary>
        public Guid ID_DOCUMENT { get; set; }
        public Guid ID_LOT_GLOBAL { get; set; }
        public long ID_STORE { get; set; }
        /// <summary>
        /// Формируем строку параметров
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(System.Xml.XmlNode root)
        {
            // Unset values are left out of the parameter string, so an empty Guid or a zero store
            // never reaches the XML as a filter value.
            if (ID_LOT_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            }
            if (ID_STORE != default(long))
            {
                Utils.AddNode(root, "ID_STORE", ID_STORE);
            }
            if (ID_DOCUMENT != Guid.Empty)
            {
                Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT);
            }
        }
    }
}
