/*
 * Maps a CrcExchangeSessionType value to a Russian description and an XML node name, starting from
 * either the enum value or its name as text. Both constructors set the type first and then call
 * GetDescription, whose switch fills the other two fields. Only the getters expose them, so an
 * instance does not change after construction.
 */
using System;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers.DbRevision
{
    /// <summary>
    /// Описание типов сессии
    /// </summary>
    public class CrcExchangeSessionTypeDescription
    {
        /// <summary>
        /// Both constructors overwrite this initial value, so it never reaches a caller.
        /// </summary>
        private CrcExchangeSessionType type = new CrcExchangeSessionType();
        /// <summary>
        /// Starts as an empty string so an unhandled type gives "" here, while nodeName stays null
        /// in that case.
        /// </summary>
        private string description = string.Empty;
        private string nodeName;

        /// <summary>
        /// Наименование узла в XML
        /// </summary>
        public string NodeName
        {
            get { return this.nodeName; }
        }

        /// <summary>
        /// Тип сессии
        /// </summary>
        public CrcExchangeSessionType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Описание типа сессии
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Description and NodeName are filled only for CHECKSUM_LIST, DOC_LIST and EXPORT_DOC_LIST; any other type
        /// leaves Description empty and NodeName null.
        /// </summary>
        public CrcExchangeSessionTypeDescription(CrcExchangeSessionType type)
        {
            this.type = type;
            GetDescription();
        }

        /// <summary>
        /// Reads this.type, so it must run after the type field has been assigned, as both
        /// constructors do.
        /// </summary>
        private void GetDescription()
        {
            switch (this.type)
            {
                case CrcExchangeSessionType.CHECKSUM_LIST:
                    {
                        this.description = "Список контрольных сумм по документам";
                        this.nodeName = "CHECKSUM_LIST";
                        break;
                    }
                case CrcExchangeSessionType.DOC_LIST:
                    {
                        this.description = "Список документов";
                        this.nodeName = "DOC_LIST";
                        break;
                    }
                case CrcExchangeSessionType.EXPORT_DOC_LIST:
                    {
                        this.description = "Список документов для экспорта";
                        this.nodeName = "EXPORT_DOC_LIST";
                        break;
                    }
                // Any other value, UNK included, keeps the empty description and null node name.
                default:
                    break;
            }
        }

        /// <summary>
        /// Matches typeString against the enum names ignoring case, so "doc_list" gives DOC_LIST
        /// with its description. With no match the type stays UNK, the description stays "" and
        /// NodeName stays null. A null typeString throws a NullReferenceException at ToLower.
        /// </summary>
        public CrcExchangeSessionTypeDescription(string typeString)
        {
            this.type = CrcExchangeSessionType.UNK;
            var types = Enum.GetNames(typeof(CrcExchangeSessionType));
            foreach (var type in types)
            {
                if (type.ToLower() == typeString.ToLower())
                {
                    // Parses the matched enum name rather than typeString, so the value always
                    // comes from a real enum member.
                    this.type = (CrcExchangeSessionType)Enum.Parse(typeof(CrcExchangeSessionType), type, true);
                    GetDescription();
                }
            }
        }
    }
}
