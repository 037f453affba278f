/*
 * Reads property values through compiled delegates cached per PropertyInfo in a thread-safe
 * dictionary, so reflection and expression compilation happen once per property.
 */
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Быстрое чтение свойства по PropertyInfo: чтение компилируется один раз на свойство и
    /// дальше вызывается как делегат.
    /// </summary>
    public static class PropertyInfoExtensions
    {
        private static readonly ConcurrentDictionary<PropertyInfo, Func<object, object>> getters =
            new ConcurrentDictionary<PropertyInfo, Func<object, object>>();

        /// <summary>Значение свойства property объекта target (для статического - null).</summary>
        public static object GetValueFast(this PropertyInfo property, object target)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            // Threads racing on a new property may each run CreateGetter, but only one delegate is
            // kept; if CreateGetter fails, nothing is cached and the exception reaches the caller.
            return getters.GetOrAdd(property, CreateGetter)(target);
        }

        private static Func<object, object> CreateGetter(PropertyInfo property)
        {
            // The true argument also finds non-public getters; a property with no getter throws
            // ArgumentException.
            MethodInfo getter = property.GetGetMethod(true);
            if (getter == null)
                throw new ArgumentException(string.Format("Свойство {0} нельзя прочитать", property.Name), "property");
            ParameterExpression target = Expression.Parameter(typeof(object), "target");
            // A static getter ignores target; otherwise target is cast to the declaring type, so a
            // wrong type or a null target fails when the delegate runs.
            Expression instance = getter.IsStatic ? null : Expression.Convert(target, property.DeclaringType);
            Expression body = Expression.Convert(Expression.Property(instance, property), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, target).Compile();
        }
    }
}
