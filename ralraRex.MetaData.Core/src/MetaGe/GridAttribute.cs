using System;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Колонка таблицы редактора для свойства строки: заголовок и запрет правки. Заголовок,
    /// заданный здесь (в том числе пустой), заменяет DisplayName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class GridAttribute : Attribute
    {
        private string caption;
        private bool readOnly = true;

        /// <summary>
        /// Заголовок колонки; null - по DisplayName или имени свойства.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Колонка только для чтения (по умолчанию).
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
    }
}
