/*
 * Reads the entries under the document key of a library object into Document items.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class DocumentList : DocflowObjectList<Document>
    {
        /// <summary>
        /// The implicit base constructor runs first and creates List, so the loop below can add to
        /// it.
        /// </summary>
        public DocumentList(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            var documentList = simpleObject.ReadObjectList("Документ");

            // A missing key leaves the list empty instead of failing.
            if (documentList == null)
                return;

            for (int i = 0; i < documentList.count; i++)
                List.Add(new Document(documentList.At(i)));
        }
    }
}
