/*
 * Represents a counterparty as either a legal entity or an individual, optionally with a
 * subdivision. On the way out, Create nests each part that is set as a child object. On the way
 * in, the library-object constructor runs Parse, which reads only the identifier, so LegalEntity
 * and Individual stay null on contractors built that way.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class Contractor : IDocflowObject
    {
        /// <summary>
        /// Each of the first two constructors sets exactly one party; the other stays null, so
        /// Create writes only that party's section.
        /// </summary>
        public Contractor(LegalEntity legalEntity)
        {
            LegalEntity = legalEntity;
        }

        public Contractor(Individual individual)
        {
            Individual = individual;
        }

        public Contractor(DocflowAXLib.ISimpleObject simpleObject)
        {
            Parse(simpleObject);
        }

        /// <summary>
        /// Private setters keep the party kind fixed to what the constructor chose.
        /// </summary>
        public LegalEntity LegalEntity { get; private set; }
        public Individual Individual { get; private set; }
        public Subdivision Subdivision { get; set; }

        public string Id { get; set; }
 
        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            // A section is written only when its part is set; a contractor built from a library
            // object produces an empty result here.
            if (LegalEntity != null)
                result.WriteObject("СвЮЛ", LegalEntity.Create(docflow));

            if (Individual != null)
                result.WriteObject("СвФЛ", Individual.Create(docflow));

            if(Subdivision != null)
                result.WriteObject("Подразделение", Subdivision.Create(docflow));

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            if (simpleObject == null)
                throw new ArgumentNullException("simpleObject");

            Id = simpleObject.Read("Идентификатор");
        }
    }
}
