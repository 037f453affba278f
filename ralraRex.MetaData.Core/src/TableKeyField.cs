using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Отмечает свойство-ключ бизнес-объекта: колонку, по которой запись находится в таблице
    /// (по умолчанию колонка называется так же, как свойство).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class TableKeyField : Attribute
    {
        private readonly string fieldName;

        public TableKeyField()
        {
        }

        public TableKeyField(string fieldName)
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
