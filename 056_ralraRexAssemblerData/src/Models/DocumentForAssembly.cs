/*
 * Carries one assembly document row. The public parameterless constructor and settable properties
 * let Dapper fill it by column name. A document can be identified either by the Guid IdDocument or
 * by IdDocumentAsLong.
 */
using System;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Assembler.Data.Models
{
    public class DocumentForAssembly : IDocumentForAssembly, ITableEditorItem
    {
        public Guid    IdAssembly      { get; set; }
        public Guid    IdDocument      { get; set; }
        public long    IdDocumentAsLong { get; set; }
        public AssemblyDocumentsType DocumentType { get; set; }
        public Guid    IdAssembler     { get; set; }
        public AssemblyStatus Status   { get; set; }

        public DocumentForAssembly(){}
    }
}
