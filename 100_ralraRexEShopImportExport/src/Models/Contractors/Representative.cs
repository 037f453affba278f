using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
    /// <summary>
    /// Contact person attached to a contractor, with post, id and full name.
    /// </summary>
    public class Representative
    {
        /// <summary>
        /// Должность.
        /// </summary>
        [XmlElement("Отношение")]
        public string Post { get; set; }

        /// <summary>
        /// Общий индетификатор глобальный.
        /// </summary>
        [XmlElement("Ид")]
        public string Id { get; set; }

        /// <summary>
        /// ФИО.
        /// </summary>
        [XmlElement("Наименование")]
        public string FullName { get; set; }
    }
}
