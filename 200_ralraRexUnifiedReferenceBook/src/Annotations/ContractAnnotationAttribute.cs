/*
 * Method attribute, usable several times per method and inherited, that stores a contract string
 * and a ForceFullStates flag; the one-argument constructor delegates with the flag set to false.
 */
using System;

namespace ralraRex.UnifiedReferenceBook.Annotations
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        public ContractAnnotationAttribute([NotNull] string contract) : this(contract, false)
        { }

        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }

        public string Contract { get; private set; }
        public bool ForceFullStates { get; private set; }
    }
}
