using System;

namespace ralraRex.MetaData.TabOrder
{
    /// <summary>
    /// Поле формы - элемент, порядок обхода которого настраивает пользователь; текст - как элемент
    /// называется в настройке. На классе элемента (фильтр, панель плагина) - имя элемента там, где
    /// он стоит на форме без своего поля.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
    public class ControlNameAttribute : Attribute
    {
        private readonly string name;
        private readonly bool tabStop;

        public ControlNameAttribute(string name)
            : this(name, true)
        {
        }

        /// <param name="tabStop">false - элемент назван, но сам в обход не входит (кнопки внутри поля).</param>
        public ControlNameAttribute(string name, bool tabStop)
        {
            this.name = name;
            this.tabStop = tabStop;
        }

        public string Name
        {
            get { return name; }
        }

        public bool TabStop
        {
            get { return tabStop; }
        }
    }
}
