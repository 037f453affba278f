/*
 * Wraps an enum value for list controls. ToString gives its description, so a ComboBox shows that
 * text. Equals compares the wrapped value, so a new wrapper from Create matches the item already
 * in a list. T must be an enum type for the description cast and the Enum calls to work.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Значение перечисления с его описанием для списков выбора: показывается описанием
    /// (Description), сравнивается по значению.
    /// </summary>
    public class GenericEnumDescription<T> where T : struct
    {
        private readonly T type;

        private GenericEnumDescription(T type)
        {
            this.type = type;
        }

        public T Type
        {
            get { return type; }
        }

        public string Description
        {
            get { return Utils.GetEnumDescription((Enum)(object)type); }
        }

        /// <summary>
        /// Значение с описанием; значение вне перечисления - ArgumentException.
        /// </summary>
        public static GenericEnumDescription<T> Create(T type)
        {
            // A combination of flags that is not a declared member also fails this check.
            if (!Enum.IsDefined(typeof(T), type))
                throw new ArgumentException(string.Format("Значение {0} не входит в перечисление {1}", type, typeof(T).Name));
            return new GenericEnumDescription<T>(type);
        }

        /// <summary>
        /// Все значения перечисления в порядке объявления.
        /// </summary>
        public static List<GenericEnumDescription<T>> GetValues()
        {
            List<GenericEnumDescription<T>> values = new List<GenericEnumDescription<T>>();
            // Enum.GetValues orders the values by their underlying numbers; the check in Create is
            // skipped because every value comes from the enum itself.
            foreach (T value in Enum.GetValues(typeof(T)))
                values.Add(new GenericEnumDescription<T>(value));
            return values;
        }

        public override bool Equals(object obj)
        {
            GenericEnumDescription<T> other = obj as GenericEnumDescription<T>;
            return other != null && EqualityComparer<T>.Default.Equals(type, other.type);
        }

        public override int GetHashCode()
        {
            // Hashes the wrapped value, which keeps it consistent with Equals.
            return type.GetHashCode();
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
