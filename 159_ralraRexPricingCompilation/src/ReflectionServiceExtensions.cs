/*
 * Convenience wrappers that fetch the getter from an IReflectionService and apply it to one
 * instance, rejecting a null instance before any getter is requested.
 */
namespace ralraRex.Pricing.Compilation
{
    using System;
    using System.Data.SqlTypes;

    public static class ReflectionServiceExtensions
    {
        public static long GetLongPropertyValue(this IReflectionService service, Type instanceType, string propertyName, object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            // The getter is requested on every call; with ReflectionService, this is a locked
            // cache lookup after the first build.
            Func<object, long> getter = service.GetLongGetter(instanceType, propertyName);

            return getter(instance);
        }

        public static string GetStringPropertyValue(this IReflectionService service, Type instanceType, string propertyName, object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            Func<object, string> getter = service.GetStringGetter(instanceType, propertyName);

            return getter(instance);
        }
    }
}
