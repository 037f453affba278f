/*
 * A plain settable record that pairs a store (global id, numeric id and name) with a contract type
 * (global id and name). TASK_PROGRAM serializes only the two global ids.
 */
using System;

using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Contracts.BusinessObjects
{
    public class StoreToGosContractType : ITableEditorItem
    {
        public Guid StoreIdGlobal { get; set; }

        public long StoreId { get; set; }
        
        public string StoreName { get; set; }

        public Guid GosContractTypeIdGlobal { get; set; }

        public string GosContractTypeName { get; set; }
    }
}
