/*
 * Describes a request document: its document type, target store and contractor, and goods lines.
 */
using System.Collections.Generic;

namespace ralraRex.Request.Client
{
    public interface IRequestDoc
    {
        RequestDocumentType RequestDocumentType { get; }
        long IdStoreTo { get; }
        long IdContractorTo { get; }
        IEnumerable<IRequestDocItem> Items { get; }
    }
}
