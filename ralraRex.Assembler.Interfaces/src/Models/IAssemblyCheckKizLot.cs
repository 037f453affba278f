using System;

namespace ralraRex.Assembler.Interfaces.Models
{
    /// <summary>
    /// Замена партии строки документа по отсканированному коду маркировки.
    /// </summary>
    public interface IAssemblyCheckKizLot
    {
        Guid IdDocItem { get; }
        Guid IdLotOld { get; }
        Guid IdLotNew { get; }
    }
}
