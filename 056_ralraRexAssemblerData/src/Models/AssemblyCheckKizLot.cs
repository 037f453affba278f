/*
 * Holds one result row of the KIZ lot check: a document item with its old and new lot ids, set
 * once through the constructor and only read afterwards.
 */
using System;
using ralraRex.Assembler.Interfaces.Models;

namespace ralraRex.Assembler.Data.Models
{
    public class AssemblyCheckKizLot : IAssemblyCheckKizLot
    {
        public Guid IdDocItem { get; private set; }
        public Guid IdLotOld { get; private set; }
        public Guid IdLotNew { get; private set; }

        public AssemblyCheckKizLot(Guid idDocItem, Guid idLotOld, Guid idLotNew)
        {
            IdDocItem = idDocItem;
            IdLotOld = idLotOld;
            IdLotNew = idLotNew;
        }
    }
}
