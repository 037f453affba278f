/*
 * Write-only reference to a set of regulations by name: Create writes Name under one key, and
 * Parse throws NotSupportedException.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Regulations : IDocflowObject
    {
        public string Name { get; set; }
 
        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            // Name is written as stored, so an unset name goes out as null.
            result.Write("Название", Name);

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
