/*
 * Write-only reference to a subdivision by identifier: Create writes Id under one key, and Parse
 * throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Subdivision : IDocflowObject
    {
        public string Id { get; set; }
 
        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            // Id is written as stored, so an unset Id goes out as null.
            result.Write("Идентификатор", Id);

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
