using System;

namespace ralraRex.CommonEx.Widgets
{
    /// <summary>
    /// Название виджета для пользователя.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class WidgetNameAttribute : Attribute
    {
        public WidgetNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Название виджета типа type; без атрибута - имя типа.
        /// </summary>
        public static string GetWidgetNameFromType(Type type)
        {
            WidgetNameAttribute attribute = (WidgetNameAttribute)GetCustomAttribute(type, typeof(WidgetNameAttribute), false);
            return attribute != null && !string.IsNullOrEmpty(attribute.Name) ? attribute.Name : type.Name;
        }
    }
}
