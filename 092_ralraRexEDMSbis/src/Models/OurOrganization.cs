/*
 * Identifies our own side as either a legal entity or an individual. It mirrors Contractor but has
 * no subdivision or identifier. Create nests only the party that is set, and Parse throws
 * NotSupportedException.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class OurOrganization : IDocflowObject
    {
        /// <summary>
        /// Each constructor sets one party and leaves the other null; private setters keep that
        /// choice fixed.
        /// </summary>
        public OurOrganization(LegalEntity legalEntity)
        {
            LegalEntity = legalEntity;
        }

        public OurOrganization(Individual individual)
        {
            Individual = individual;
        }

        public LegalEntity LegalEntity { get; private set; }

        public Individual Individual { get; private set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();
 
            // With a null argument passed to the constructor, neither section is written and the
            // result is empty.
            if (LegalEntity != null)
                result.WriteObject("СвЮЛ", LegalEntity.Create(docflow));

            if (Individual != null)
                result.WriteObject("СвФЛ", Individual.Create(docflow));
 
            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}
