/*
 * Property attribute carrying a column width that CreateTable reads to size CHAR and NUMERIC
 * columns. Zero or negative values fall back to the defaults.
 */
using System;

namespace ralraRex.Export1c.BusinessObjects
{
    /// <summary>
    /// Атрибут, задающий длину поля таблицы
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TableFieldLength : Attribute
    {
        public TableFieldLength(int length)
        {
            len = length;
        }
        private int len;
        public int Length
        {
            get { return len; }
        }
    }
}
