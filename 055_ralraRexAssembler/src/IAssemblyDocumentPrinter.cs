using System;

namespace ralraRex.Assembler
{
    /// <summary>
    /// Печать собираемого документа отчётом с данным кодом.
    /// </summary>
    internal interface IAssemblyDocumentPrinter
    {
        void Print(Guid idDocument, long idDocumentAsLong, string reportCode);
    }
}
