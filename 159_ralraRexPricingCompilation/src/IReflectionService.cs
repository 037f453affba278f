/*
 * Builds delegates that read a named long or string property from objects of a given type.
 */
namespace ralraRex.Pricing.Compilation
{
    using System;

    public interface IReflectionService
    {
        Func<object, long> GetLongGetter(Type instanceType, string propertyName);

        Func<object, string> GetStringGetter(Type instanceType, string propertyName);
    }
}
