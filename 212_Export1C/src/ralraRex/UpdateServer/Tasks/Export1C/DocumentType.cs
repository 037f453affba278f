/*
 * Defines a fixed catalogue of 1C document types, each pairing a numeric table-data id with a
 * Russian description. Instances can only be built inside the class, so GetListDocument is their
 * only source, and each call builds a fresh list of new objects.
 */
using System.Collections.Generic;

namespace ralraRex.UpdateServer.Tasks.Export1C {
    #region =Тип документа 1С=

    /// <summary>
    /// Тип документа 1С
    /// </summary>
    public class DocumentType {

        private int id_table_data;
        private string description;

        /// <summary>
        /// Private, so the id and description pairs listed in GetListDocument are the only
        /// instances that can exist.
        /// </summary>
        private DocumentType(int _idTableData, string _description) {
            id_table_data = _idTableData;
            description = _description;
        }

        public int IdTableData {
            get { return id_table_data; }
        }

        public string Description {
            get { return description; }
        }

        /// <summary>
        /// Returns the description, so formatting or listing an instance shows the Russian name
        /// rather than the id.
        /// </summary>
        public override string ToString() { return Description; }

        /// <summary>
        /// Hashes by id only; Equals is not overridden, so two instances with the same id from
        /// separate GetListDocument calls still compare unequal by reference.
        /// </summary>
        public override int GetHashCode() { return id_table_data; }

        public static List<DocumentType> GetListDocument() {
            // Entries keep this order, which is not sorted by id (19 comes before 7).
            return new List<DocumentType>() {
                new DocumentType(2, "Приходная накладная"),
                new DocumentType(3, "Акт возврата покупателю"),
                new DocumentType(6, "Разукомплектация"),
                new DocumentType(19, "Кассовая смена"),
                new DocumentType(7, "Чек"),
                new DocumentType(8, "Перемещение"),
                new DocumentType(12, "Акт возврата от покупателя"),
                new DocumentType(20, "Списание"),
                new DocumentType(13, "Переоценка"),
                new DocumentType(21, "Расходная накладная"),
                new DocumentType(22, "Счет"),
                new DocumentType(23, "Инвентаризация"),
                new DocumentType(24, "Сводная инвентаризация"),
                new DocumentType(30, "Ввод остатков"),
                new DocumentType(37, "Межаптечное перемещение"),
                new DocumentType(38, "Акт приемки по перемещению"),
                new DocumentType(39, "Акт отказа по перемещению")
            };
        }

    }
    #endregion
}
