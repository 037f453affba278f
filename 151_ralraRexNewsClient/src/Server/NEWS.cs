using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;

namespace ralraRex.News.Server
{
    /// <summary>
    /// Новость: заголовок, содержимое (файл MHT в Base64), дата и период актуальности; для каких
    /// аптек (все или перечисленные) и каких ролей пользователей (все или перечисленные) она.
    /// </summary>
    [Serializable]
    public class NEWS : IBusinessObject
    {
        private readonly List<long> contractors = new List<long>();
        private readonly List<string> roles = new List<string>();

        public NEWS()
        {
            DATE = DateTime.Today;
            DATE_FROM = DateTime.Today;
            DATE_TO = DateTime.Today;
            FOR_ALL_CONTRACTORS = true;
            FOR_ALL_ROLES = true;
        }

        [XmlProperty("ID_NEWS_GLOBAL")]
        [DataProperty("ID_NEWS_GLOBAL")]
        public Guid ID_NEWS_GLOBAL { get; set; }

        [XmlProperty("HEADER")]
        [DataProperty("HEADER")]
        public string HEADER { get; set; }

        /// <summary>Файл новости (MHT) в Base64.</summary>
        [XmlProperty("CONTENT")]
        [DataProperty("CONTENT")]
        public string CONTENT { get; set; }

        [XmlProperty("DATE")]
        [DataProperty("DATE")]
        public DateTime DATE { get; set; }

        [XmlProperty("DATE_FROM")]
        [DataProperty("DATE_FROM")]
        public DateTime DATE_FROM { get; set; }

        [XmlProperty("DATE_TO")]
        [DataProperty("DATE_TO")]
        public DateTime DATE_TO { get; set; }

        [XmlProperty("FOR_ALL_CONTRACTORS")]
        [DataProperty("FOR_ALL_CONTRACTORS")]
        public bool FOR_ALL_CONTRACTORS { get; set; }

        [XmlProperty("FOR_ALL_ROLES")]
        [DataProperty("FOR_ALL_ROLES")]
        public bool FOR_ALL_ROLES { get; set; }

        /// <summary>Аптеки (ID_CONTRACTOR), для сотрудников которых новость, если не для всех.</summary>
        [XmlProperty("ID_CONTRACTOR")]
        public List<long> Contractors
        {
            get { return contractors; }
        }

        /// <summary>Роли (коды), для которых новость, если не для всех.</summary>
        [XmlProperty("ID_ROLE")]
        public List<string> Roles
        {
            get { return roles; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return ID_NEWS_GLOBAL; }
        }

        public string RowText
        {
            get { return HEADER; }
        }
    }
}
