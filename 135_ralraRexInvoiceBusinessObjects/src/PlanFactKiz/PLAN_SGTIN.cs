using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Invoice.BusinessObjects.PlanFactKiz {
    /// <summary>
    /// One planned marking code for a document line; ID_TABLE records which table it was found in
    /// and is read back through FromDbTable.
    /// </summary>
    public class PLAN_SGTIN : ITableEditorItem {
        /// <summary>
        /// id позиции документа
        /// </summary>
        public Guid ID_DOCUMENT_ITEM { get; set; }

        /// <summary>
        /// Идентификатор позиции
        /// </summary>
        public string SGTIN { get; set; }

        /// <summary>
        /// Таблица , в которой найден КИЗ
        /// </summary>
        public int ID_TABLE { get; set; }

        /// <summary>
        /// Таблица, в которой нашли КИЗ
        /// </summary>
        public SgtinDbTables FromDbTable => (SgtinDbTables) ID_TABLE;
    }
}
