/*
 * Plain holders that pair a KizItem with the global IDs of its document and document item, and
 * group such wrappers under one document ID.
 */
using System;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.SkladAPI.InternalEntities
{
    internal class KizDocumentWrapper
    {
        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        public System.Collections.Generic.List<KizItemWrapper> Items { get; set; }
    } // KizDocumentWrapper

    internal class KizItemWrapper
    {
        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        public Guid ID_DOCUMENT_ITEM_GLOBAL { get; set; }

        public KizItem KI { get; set; }
    } // KizItemWrapper
} // InternalEntities
