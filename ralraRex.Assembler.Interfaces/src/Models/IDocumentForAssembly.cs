using System;
using ralraRex.Assembler.Interfaces.Enums;

namespace ralraRex.Assembler.Interfaces.Models
{
    /// <summary>
    /// Документ в сборке: строка ASSEMBLY и собираемый документ.
    /// </summary>
    public interface IDocumentForAssembly
    {
        Guid IdAssembly { get; set; }
        Guid IdDocument { get; set; }
        long IdDocumentAsLong { get; set; }
        AssemblyDocumentsType DocumentType { get; set; }
        Guid IdAssembler { get; set; }
        AssemblyStatus Status { get; set; }
    }
}
