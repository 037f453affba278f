/*
 * A named status that round-trips: Create writes Name under one key and Parse reads it back from
 * the same key, so a parsed State can be sent back unchanged.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class State : IDocflowObject
    {
        public State()
        {
        }

        /// <summary>
        /// Delegates to Parse, so a null library object throws ArgumentNullException.
        /// </summary>
        public State(DocflowAXLib.ISimpleObject simpleObject)
        {
            Parse(simpleObject);
        }

        public string Name { get; set; }
 
        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("Название", Name);

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            // Only the name is read; any other fields of the library object are ignored.
            Name = simpleObject.Read("Название");
        }
    }
}
