using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Отмечает свойство бизнес-объекта, которое хранится в колонке таблицы (по умолчанию
    /// колонка называется так же, как свойство) и показывается колонкой в таблице редактора.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class TableField : Attribute
    {
        private readonly string fieldName;

        public TableField()
        {
        }

        /// <summary>
        /// Колонка с именем, отличным от имени свойства.
        /// </summary>
        public TableField(string fieldName)
        {
            this.fieldName = fieldName;
        }

        /// <summary>
        /// Имя колонки; null - имя свойства.
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
        }
    }
}
