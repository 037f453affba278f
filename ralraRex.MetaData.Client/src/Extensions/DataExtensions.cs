/*
 * Independent static helpers for data code. One group maps DataTable rows onto new objects, with
 * ConvertTo adapting each cell to its property type. Another joins two queryables in memory as a
 * left outer join. The rest remove items from any IList, read a member name from a lambda, test
 * Base64 text, run an action per element and fetch an attribute from an enum member. The helpers
 * share no state, and only DataTableToList calls another member here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ralraRex.MetaData.Extensions
{
    /// <summary>
    /// Расширения для данных: строки таблицы в объекты, левое соединение, имена членов.
    /// </summary>
    public static class DataExtensions
    {
        /// <summary>
        /// Объекты T из строк таблицы: свойства получают значения колонок с тем же именем (без
        /// учёта регистра); DBNull - значение по умолчанию.
        /// </summary>
        public static List<T> DataTableToList<T>(this DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            // A null table gives an empty list rather than an exception.
            if (table == null)
                return list;
            // The property-to-column pairs are worked out once and then reused for every row.
            List<KeyValuePair<PropertyInfo, DataColumn>> map = new List<KeyValuePair<PropertyInfo, DataColumn>>();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Read-only properties and indexers are skipped because SetValue cannot assign
                // them without an index.
                if (!property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                // The name indexer returns null for an unknown column, so a property with no
                // column keeps its value from new T().
                DataColumn column = table.Columns[property.Name];
                if (column != null)
                    map.Add(new KeyValuePair<PropertyInfo, DataColumn>(property, column));
            }
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (KeyValuePair<PropertyInfo, DataColumn> pair in map)
                {
                    object value = row[pair.Value];
                    // On DBNull the property keeps whatever the parameterless constructor gave it,
                    // which may not be the type's default.
                    if (value == DBNull.Value)
                        continue;
                    pair.Key.SetValue(item, ConvertTo(value, pair.Key.PropertyType), null);
                }
                list.Add(item);
            }
            return list;
        }

        private static object ConvertTo(object value, Type type)
        {
            // Nullable wrappers are removed, so an int? property converts the cell to int; the
            // boxed int is accepted for int?.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            // A numeric cell is first brought to the enum's underlying type, e.g. a short 2 for an
            // int-based enum, then wrapped as the enum value.
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target)));
            if (target == typeof(Guid))
                return value is string ? new Guid((string)value) : value;
            return Convert.ChangeType(value, target);
        }

        /// <summary>
        /// Левое внешнее соединение: каждому элементу outer - результат с парным элементом inner
        /// или со значением по умолчанию, если пары нет.
        /// </summary>
        public static IQueryable<TResult> LeftOuterJoin<TOuter, TInner, TKey, TResult>(this IQueryable<TOuter> outer,
            IQueryable<TInner> inner, Expression<Func<TOuter, TKey>> outerKey, Expression<Func<TInner, TKey>> innerKey,
            Expression<Func<TOuter, TInner, TResult>> result)
        {
            // All keys and the result selector are compiled, and both sources are pulled into
            // memory; the returned queryable wraps that in-memory sequence.
            Func<TOuter, TInner, TResult> select = result.Compile();
            // An outer element with two matches yields two results, while one with no match yields
            // a single result paired with default(TInner).
            return outer.AsEnumerable()
                .GroupJoin(inner.AsEnumerable(), outerKey.Compile(), innerKey.Compile(), (o, matches) => new { o, matches })
                .SelectMany(x => x.matches.DefaultIfEmpty(), (x, i) => select(x.o, i))
                .AsQueryable();
        }

        /// <summary>
        /// Удаляет из списка элементы, отвечающие условию (как List.RemoveAll для любого IList);
        /// число удалённых.
        /// </summary>
        public static int RemoveAll<T>(this IList<T> list, Predicate<T> match)
        {
            int removed = 0;
            // Walking backwards keeps indexes that are not yet visited valid after RemoveAt shifts
            // later items down.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (match(list[i]))
                {
                    list.RemoveAt(i);
                    removed++;
                }
            }
            return removed;
        }

        /// <summary>Имя свойства или поля из выражения (x => x.NAME даёт "NAME").</summary>
        public static string GetMemberName<T, TMember>(this T item, Expression<Func<T, TMember>> member)
        {
            Expression body = member.Body;
            // Conversion nodes are unwrapped, as in x => x.ID where an int member is returned as
            // object.
            UnaryExpression unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            MemberExpression memberExpression = body as MemberExpression;
            if (memberExpression == null)
                throw new ArgumentException("Выражение должно указывать на свойство или поле", "member");
            return memberExpression.Member.Name;
        }

        /// <summary>Строка - данные в Base64.</summary>
        public static bool IsBase64(this string text)
        {
            // Text whose length is not a multiple of four, e.g. "abc", is rejected without
            // decoding.
            if (string.IsNullOrEmpty(text) || text.Length % 4 != 0)
                return false;
            try
            {
                Convert.FromBase64String(text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>Выполняет action для каждого элемента.</summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }

        /// <summary>Атрибут типа T элемента перечисления; null, если его нет.</summary>
        public static T GetAttributeOfType<T>(this Enum value) where T : Attribute
        {
            // A value with no single field name, such as combined flags, finds no field and
            // returns null.
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : (T)Attribute.GetCustomAttribute(field, typeof(T), false);
        }
    }
}
