/*
 * Builds and caches compiled property getters. Each public method delegates to a Getter for its
 * result type, which keys delegates by instance type and property name, so expression compilation
 * happens once per pair.
 */
namespace ralraRex.Pricing.Compilation
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    internal class ReflectionService : IReflectionService
    {
        private readonly Getter<long> _longGetter = new Getter<long>();

        private readonly Getter<string> _stringGetter = new Getter<string>();

        public Func<object, long> GetLongGetter(Type instanceType, string propertyName)
        {
            return _longGetter.BuildGetter(instanceType, propertyName);
        }

        public Func<object, string> GetStringGetter(Type instanceType, string propertyName)
        {
            return _stringGetter.BuildGetter(instanceType, propertyName);
        }

        private class Getter<T>
        {
            /// <summary>
            /// Tuple keys compare by value, so equal type and name pairs hit the same entry. The
            /// Dictionary itself is not thread-safe, so every access happens under a lock on it.
            /// </summary>
            private readonly Dictionary<Tuple<Type, string>, Func<object, T>> _getters = new Dictionary<Tuple<Type, string>, Func<object, T>>();

            public Func<object, T> BuildGetter(Type instanceType, string propertyName)
            {
                // Validation happens before any cache lookup; an empty name is also reported as
                // ArgumentNullException.
                if (instanceType == null)
                {
                    throw new ArgumentNullException("instanceType");
                }

                if (string.IsNullOrEmpty(propertyName))
                {
                    throw new ArgumentNullException("propertyName");
                }

                Tuple<Type, string> cacheKey = Tuple.Create(instanceType, propertyName);
                Func<object, T> getter;

                // This read also takes the lock, since the lock below covers only the build and
                // insert.
                lock (_getters)
                {
                    if (_getters.TryGetValue(cacheKey, out getter))
                    {
                        return getter;
                    }
                }

                lock (_getters)
                {
                    // Checks again because another thread may have added the key between the two
                    // locks; without this check, Add would throw on the duplicate key.
                    if (!_getters.TryGetValue(cacheKey, out getter))
                    {
                        ParameterExpression arg = Expression.Parameter(typeof(object));
                        // Expression.Property throws if the type has no such property. TypeAs
                        // yields null for an instance of another type, so the compiled getter then
                        // fails when invoked. Lambda creation also fails unless the property type
                        // fits T, such as an int property requested as long.
                        MemberExpression propAccessor = Expression.Property(Expression.TypeAs(arg, instanceType), propertyName);
                        Expression<Func<object, T>> lambda = Expression.Lambda<Func<object, T>>(propAccessor, arg);
                        getter = lambda.Compile();
                        _getters.Add(cacheKey, getter);
                    }
                }

                return getter;
            }
        }
    }
}
